/*
 * When a body part nested four or five levels under a Moto-tagged object hits Ground, this
 * disables the Controller2D on the object named Moto, calls Dead on the camera's MyTerrain, and
 * turns on the death sound.
 */
using UnityEngine;

public class BikerCollision : MonoBehaviour {

	public AudioSource Dead;
	public AudioSource Dead2;

	void OnCollisionEnter2D( Collision2D coll ) {
		if (gameObject.transform.parent.parent.parent.parent.tag == "Moto" || gameObject.transform.parent.parent.parent.parent.parent.tag == "Moto") {
			if (coll.gameObject.tag == "Ground") {
				// If any step inside throws, such as a Find that returns null, the exception is
				// swallowed and the remaining steps are skipped.
				try {
					Controller2D controller2D = GameObject.Find ("Moto").GetComponent <Controller2D>();
					controller2D.Enabled = false;
					MyTerrain MT = GameObject.Find ("Main Camera").GetComponent <MyTerrain>();
					MT.Dead ();
					Dead.enabled = true; 
					// The death sound is muted when the Sound preference is 0.
					if (PlayerPrefs.GetInt ("Sound") == 0) {
						Dead.volume = 0f;
						Dead2.volume = 0f;
					} else {
						Dead.volume = 0.3f;
						Dead2.volume = 0.3f;
					}
				} catch { }
			}
		}
	}

}
