/*
 * Drives the background music. It switches the source on or off from the Music preference and the
 * loaded level. When StartVol is set, it fades the volume up or down in FixedUpdate, with UPBool
 * choosing the direction.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	
	public AudioSource MainMusic;
	
	public float UpVolume;
	public bool UPBool;
	
	public bool StartVol;
	
	private bool isPlay;
	private bool isPlayed;
	
	public bool str;
	
	// Use this for initialization
	void Start () {

		isPlay = false;
		isPlayed = false;
		UPBool = true;
		UpVolume = 0.05f;
		MainMusic.volume = 0.0875f;

		// Levels not listed keep StartVol as set in the Inspector.
		switch (Application.loadedLevel) {
			case 1: 		
				StartVol = true;
				break;
		
			case 2:

				StartVol = false;
				break;

			case 4:
						
				StartVol = true;
				break;
			}
	}
	
	void FixedUpdate () {
		if (PlayerPrefs.GetInt ("Music") == 0) {
			MainMusic.enabled = false;
		} else if (Application.loadedLevel == 0) {
			MainMusic.enabled = true;
		} else if(!MainMusic.isPlaying){
			if ( Application.loadedLevel == 1 || Application.loadedLevel == 4) {
				MainMusic.enabled = isPlay;
				MainMusic.Play();
				isPlayed = true;
			}
		}
		if ( Application.loadedLevel == 1 || Application.loadedLevel == 4) {
			if (!isPlay && isPlayed){
				MainMusic.Stop();
				isPlayed = false;
			}
		}
		if (StartVol) {
			if (UPBool){
				// Rising from 0.05 by 0.002 per fixed step reaches 0.1 after about 25 steps. The
				// first step replaces the 0.0875 set in Start with 0.052.
				if (UpVolume<0.1f) {
					UpVolume += 0.002f;
					MainMusic.volume = UpVolume;
				}
			} else if (UpVolume>0.05f) {
				UpVolume -= 0.01f;
				MainMusic.volume = UpVolume;
			} else {
				MainMusic.volume = 0.05f;
			}
		}
	}
	
	public void SetIsPlay(bool isPlay) {
		this.isPlay = isPlay;
	}
}
