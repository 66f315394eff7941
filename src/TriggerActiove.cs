/*
 * Reacts to 2D trigger entries on the objects named Start and Finish, using scene objects that
 * Start looks up by name.
 */
using UnityEngine;

public class TriggerActiove : MonoBehaviour {
	
	public SoundController Asound;
	public GameInfo GI;
	public GUIController cont;
	
	public bool Active = false;
	
	// Use this for initialization
	void Start () {

		Asound = GameObject.Find ("SoundControlle").GetComponent<SoundController>();
		GI = GameObject.Find ("Manager").GetComponent<GameInfo>();
		cont = GameObject.Find ("Manager").GetComponent<GUIController>();
	}

	void OnTriggerEnter2D(Collider2D other){
		if (this.gameObject.name == "Start") {
			GI.TimerStart();
			// Disabling its own collider makes the start fire once. Any entering collider counts
			// here, not just the bike.
			this.GetComponent<BoxCollider2D>().enabled = false;
		}
		if (this.gameObject.name == "Finish"){
			if (other.gameObject.tag == "Moto"){
				// Setting UPBool to false makes SoundController fade the music down.
				Asound.UPBool = false;
				GI.TimerStop();
				this.GetComponent<BoxCollider2D>().enabled = false;
				if (ClientScript.isPvP == false){
					cont.PlayerPosition(GI.currentTime);
				}
				// Resets the GUI finish animation values before the bike is destroyed and the win
				// is sent.
				cont.resizeStart = true;
				cont.resizeNext = 0;
				cont.fin_medal_duration_01 = 0;
				cont.fin_medal_duration_02 = 0;
				cont.fin_medal_duration_03 = 0;
				Destroy (GameObject.Find ("Moto").gameObject);
				ClientScript.SendWin ();
			}
		}
	}
}
