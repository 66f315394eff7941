using UnityEngine;

/// <summary>
/// The wheel's behaviour: DeatractMoto switches it off on a crash and on again in Repair.
/// </summary>
public class Wheel2D : MonoBehaviour {

}
