/*
 * Attaches to an object, but its Start and Update do nothing.
 */
using UnityEngine;

public class WheelBuilder : MonoBehaviour {

    
	void Start () {
		
	}
	
	void Update () {
	
	}
}
