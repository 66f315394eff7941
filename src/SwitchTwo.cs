using UnityEngine;

/// <summary>
/// Loads scene index 1 as soon as this scene starts.
/// </summary>
public class SwitchTwo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel (1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
