using UnityEngine;

/// <summary>
/// Holds the point that R puts the bike back on (CamController, OldMotoStarter).
/// </summary>
public class TraceController : MonoBehaviour {

	public Transform spawnPoint;

}
