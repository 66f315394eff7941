using UnityEngine;


public class CamController : MonoBehaviour {
	public GameObject unit;
	public TraceController Trace;
	public float speed = 15;
	public float zpos = 15;
	
	// Use this for initialization
	void Start () {
		if (Trace == null)
			Trace = GameObject.FindObjectOfType<TraceController> ();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		transform.position = Vector3.Lerp(transform.position,new Vector3 (unit.transform.position.x,unit.transform.position.y,-zpos),Time.deltaTime*speed);
	
		if (Input.GetKeyDown(KeyCode.R))
		{
			unit.transform.position = Trace.spawnPoint.position;
			unit.transform.rotation = Quaternion.identity;
			unit.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			unit.GetComponent<Rigidbody2D>().angularVelocity = 0;
		}
	}
}
