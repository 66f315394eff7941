/*
 * Keeps the level's run timer and places the start and finish markers. TimerStart anchors
 * startTime, and TimerLock and TimerFree pause and resume it through deltaTime. While the timer
 * runs, Update turns the elapsed time into currentTime and timerFormatted. TimerStop also flags
 * MainLogic as finished.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour {

	public GUIStyle TextInfo; 

	public GameObject Start_Pos;
	public GameObject Finish_Pos;
	
	public MyTerrain MainLogic;
	public float startTime;
	public float deltaTime;
	public float currentTime;
	public string timerFormatted;
	private bool _play = false;
	private bool _pause = false;
	
	public void TimerStart() {
		_play		= true;
		_pause		= false;
		startTime	= Time.time;
	}
	
	public void TimerLock() {
		_pause 		= true;
		// Stores the elapsed time at the pause, so that TimerFree and the paused branch of Update
		// can rebuild startTime from it.
		deltaTime	= Time.time - startTime;
	}
	
	public void TimerFree() {
		_pause 		= false;
		startTime	= Time.time - deltaTime;
	}
	
	public void TimerStop() {
		_play		= false;
		_pause		= false;
		MainLogic.Finish = true;
	}
	
	public void TimerDrop() {
		_play		= false;
		_pause		= true;
		startTime	= Time.time;
	}

	void Start () {  
		MainLogic = GameObject.Find ("Main Camera").GetComponent<MyTerrain>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.isEditor && Input.GetKeyDown(KeyCode.Space))
		{
			// In the editor, the space key moves startTime back, adding 30 seconds to the shown time.
			startTime -= 30.0f;
		}
		if (_play) {
			if (_pause) {
				// While paused, startTime is re-anchored every frame, so currentTime stays frozen
				// at deltaTime.
				startTime = Time.time - deltaTime;
			}
			currentTime 		= Time.time- startTime;
			System.TimeSpan t 	= System.TimeSpan.FromSeconds( currentTime );
			// Hours are dropped and milliseconds print with at least two digits, so 65.25 s gives
			// 01:05:250.
			timerFormatted 		= string.Format("{0:D2}:{1:D2}:{2:D2}", 
				                             t.Minutes, 
		                                     t.Seconds, 
		                                     t.Milliseconds);
		}
	}

	public void StartFinishActive(bool active){
		Start_Pos.GetComponent<BoxCollider2D> ().enabled = active;
		Start_Pos.SetActive (active);
		Finish_Pos.GetComponent<BoxCollider2D> ().enabled = active;
		Finish_Pos.SetActive (active);
	}

	public void StartPosition(Vector3 pos){
		Start_Pos.transform.position = pos;
	}

	public void FinishPosition(Vector3 pos){
		Finish_Pos.transform.position = pos;
	}
} 
