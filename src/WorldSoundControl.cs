/*
 * Plays impact sounds when this object is hit. The volumes are set once from the Sound preference.
 */
using UnityEngine;

public class WorldSoundControl : MonoBehaviour {

	public AudioSource _hit;
	public AudioSource _hit2;
	public AudioSource _hitShlem;
	bool hit = false;
	bool hit2 = false;
	float time = 0; 
	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_hit.volume = 0f;
			_hit2.volume = 0f;
			_hitShlem.volume = 0f;
				} else {
						_hit.volume = 0.5f;
						_hit2.volume = 0.5f;
						_hitShlem.volume = 0.3f;
				}
	}

	void FixedUpdate () {
	}

		void OnCollisionEnter2D(Collision2D other){

		// Both impact sources are switched off and their flags cleared at the start of each
		// collision, so only the checks below decide which sources turn on.
		_hit.enabled = false;
		hit = false;
		_hit2.enabled = false;
		hit2 = false;
		float speed = 0;
		float weight = other.rigidbody.mass;
		for (int i=0; i<other.contacts.Length; i++){
			float normalSpeed = Vector3.Project (other.relativeVelocity, other.contacts[i].normal).magnitude;
			if (speed < normalSpeed) {
				speed = normalSpeed;
			}
		}
		// Impact strength is mass times the square of the largest normal speed: mass 2 and normal
		// speed 3 give 18, which is above the threshold of 15.
		speed = weight * speed * speed;
		if (other.collider.tag == "FrontWheel" && !hit && speed > 15) {
			_hit.enabled = true;
			hit = true;
		}
		if (other.collider.tag == "Fin" && !hit2 && speed > 15) {
			_hit2.enabled = true;
			hit2 = true;
		}
		if (other.collider.tag == "Shlem") {
			GameObject.FindGameObjectWithTag("Moto").GetComponent<MotoSoundController>().OutAllSound();
			_hitShlem.enabled = true;
		}
	}
}
