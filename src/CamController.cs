using UnityEngine;


public class CamController : MonoBehaviour {
	public GameObject unit;
	public TraceController Trace;
	public float speed = 15;
	public float zpos = 15;
	private bool reset;
	
	// Use this for initialization
	void Start () {
		if (Trace == null)
			Trace = GameObject.FindObjectOfType<TraceController> ();
	}
	
	// A key press is seen in Update, which runs every frame, and acted on at the next physics step.
	void Update () {
		if (Input.GetKeyDown(KeyCode.R))
			reset = true;
	}

	void FixedUpdate () {
		transform.position = Vector3.Lerp(transform.position,new Vector3 (unit.transform.position.x,unit.transform.position.y,-zpos),Time.deltaTime*speed);
	
		if (reset)
		{
			reset = false;
			unit.transform.position = Trace.spawnPoint.position;
			unit.transform.rotation = Quaternion.identity;
			unit.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			unit.GetComponent<Rigidbody2D>().angularVelocity = 0;
		}
	}
}
