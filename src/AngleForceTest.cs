/*
 * Each frame this draws debug lines for a local-space direction and its world-space form, and
 * builds a vector perpendicular to it. Arrow keys then drive physics on the two referenced bodies.
 * Up adds torque to wL. Down stops both bodies spinning. Left and Right push wR along the
 * perpendicular vector.
 */
using UnityEngine;

public class AngleForceTest : MonoBehaviour {
	public GameObject wR;
	public GameObject wL;
	public int a;
	public int b;
	public Vector3 direction = Vector3.right; // local space direction
	public float rotationSpeed = 45.0f;

	void Start () {
	}
	
	/// <summary>
	/// Turns a 2D vector a quarter turn clockwise by swapping its components and negating one, so
	/// (1,0) becomes (0,-1).
	/// </summary>
	Vector2 RotateByRightAngle( Vector2 vector){
		return new Vector2 (vector.y, -vector.x);
	}

	// Update is called once per frame
	void Update () {
		// rotate direction from local to world space
		Vector3 worldDirection = transform.TransformDirection( direction );


		// focus point to visualize world space direction
		Vector3 position = transform.position;

		Debug.DrawLine (position, position + direction, Color.red);
		Debug.DrawLine (position, position + worldDirection, Color.green);

		// tV takes the x and y of the world point at the tip of the green line. With the object at
		// the origin and worldDirection (1,0,0), tV is (1,0) and pV is (0,-1).
		Vector2 tV = new Vector2( (position + worldDirection).x , (position + worldDirection).y );
		Vector2 pV = RotateByRightAngle (tV);
		Debug.DrawLine (position, position + new Vector3 (pV.x, pV.y, 0).normalized, Color.cyan);

		if (Input.GetKey (KeyCode.UpArrow)) {
			wL.GetComponent<Rigidbody2D> ().AddTorque (-40f);
		}
		if (Input.GetKey (KeyCode.DownArrow)) {
			wL.GetComponent<Rigidbody2D> ().angularVelocity = 0f;
			wR.GetComponent<Rigidbody2D> ().angularVelocity = 0f;
		}
		if (Input.GetKey (KeyCode.LeftArrow)) {
			// A force of 20 along the normalized perpendicular is added on every frame the key is
			// held.
			wR.GetComponent<Rigidbody2D> ().AddForce (-pV.normalized * 20f);
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			wR.GetComponent<Rigidbody2D> ().AddForce (pV.normalized * 20f);
		}

		Debug.Log(gameObject.transform.localRotation);

		Debug.DrawRay (gameObject.transform.position, new Vector3 (tV.x, tV.y, 0f), Color.red);
		Debug.DrawRay (wL.transform.position, new Vector3 (pV.x, pV.y, 0), Color.red);
	}
}
