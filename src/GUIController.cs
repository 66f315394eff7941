using UnityEngine;

/// <summary>
/// On "Manager": the race's screen, and the record of a finished race in GameData's tables. The
/// finish gate (TriggerActiove) calls PlayerPosition and resets the finish screen's fields.
/// </summary>
public class GUIController : MonoBehaviour {

	public bool resizeStart;
	public float resizeNext;
	public float fin_medal_duration_01;
	public float fin_medal_duration_02;
	public float fin_medal_duration_03;

	private GameInfo GI;
	private bool pause = false;
	// The place of this race, set by PlayerPosition; 4 is none.
	private int place = 4;

	void Start () {
		GI = GetComponent<GameInfo> ();
	}

	/// <summary>
	/// The finish page's animation: the medals of the place grow one after another (bronze for
	/// places 1 to 3, silver for 1 and 2, gold for 1), then the buttons.
	/// </summary>
	void Update () {
		if (!resizeStart)
			return;
		float step = Time.deltaTime * 2f;
		if (place <= 3 && fin_medal_duration_01 < 1f)
			fin_medal_duration_01 = Mathf.Min (1f, fin_medal_duration_01 + step);
		else if (place <= 2 && fin_medal_duration_02 < 1f)
			fin_medal_duration_02 = Mathf.Min (1f, fin_medal_duration_02 + step);
		else if (place == 1 && fin_medal_duration_03 < 1f)
			fin_medal_duration_03 = Mathf.Min (1f, fin_medal_duration_03 + step);
		else
			resizeNext = Mathf.Min (1f, resizeNext + step);
	}

	/// <summary>
	/// One page at a time on the menu's 1920x1080 layout: online the status the server set until
	/// the race runs, then the finish, the crash, the pause, or the time and the pause button.
	/// </summary>
	void OnGUI () {
		GameGUI.AutoResize ();
		if (ClientScript.isPvP && ClientScript.status != ClientScript.Status.GAME) {
			GUI.Box (new Rect (560, 200, 800, 150), ClientScript.status.ToString (), GI.TextInfo);
			if (ClientScript.status == ClientScript.Status.ANSWER_READY && GUI.Button (new Rect (760, 450, 400, 150), "Ready"))
				ClientScript.SendReady ();
			if ((ClientScript.status == ClientScript.Status.WIN || ClientScript.status == ClientScript.Status.LOOSE) && GUI.Button (new Rect (760, 450, 400, 150), "Again"))
				Restart ();
			BackButtons ();
		} else if (resizeStart) {
			GUI.Box (new Rect (660, 150, 600, 150), GI.timerFormatted, GI.TextInfo);
			Medal (510, fin_medal_duration_01, "Bronze");
			Medal (810, fin_medal_duration_02, "Silver");
			Medal (1110, fin_medal_duration_03, "Gold");
			if (resizeNext < 1f)
				return;
			int tour = PlayerPrefs.GetInt ("Tournament");
			int next = PlayerPrefs.GetInt ("LevelInTournament") + 1;
			GameData.TrackData[] tracks = GameObject.Find ("GameData").GetComponent<GameData> ()._TurnamentData [tour].Tracks;
			// The next track starts as the menu's track card starts one: its keys, then the loader.
			if (!ClientScript.isPvP && next < tracks.Length && tracks [next]._itemOpened && GUI.Button (new Rect (1160, 650, 400, 150), "Next")) {
				PlayerPrefs.SetInt ("LevelLoad", 1);
				Application.LoadLevel (3);
				PlayerPrefs.SetInt ("LevelInTournament", next);
				PlayerPrefs.SetString ("LoadLevelName", tracks [next]._trackName);
				PlayerPrefs.SetInt ("NowLoadInt", next);
			}
			RestartButton ();
		} else if (GI.MainLogic.DeadTime) {
			GUI.Box (new Rect (660, 200, 600, 150), "Crash", GI.TextInfo);
			RestartButton ();
		} else if (pause) {
			GUI.Box (new Rect (660, 200, 600, 150), "Pause", GI.TextInfo);
			if (GUI.Button (new Rect (1160, 650, 400, 150), "Resume")) {
				pause = false;
				GI.TimerFree ();
				Time.timeScale = 1f;
			}
			RestartButton ();
		} else {
			GUI.Box (new Rect (760, 20, 400, 100), GI.timerFormatted, GI.TextInfo);
			if (GUI.Button (new Rect (1750, 40, 150, 100), "Pause")) {
				pause = true;
				GI.TimerLock ();
				Time.timeScale = 0f;
			}
		}
	}

	void Medal (float x, float size, string text) {
		if (size > 0f)
			GUI.Box (new Rect (x + 150 * (1f - size), 400 + 150 * (1f - size), 300 * size, 300 * size), text);
	}

	void RestartButton () {
		if (GUI.Button (new Rect (360, 650, 400, 150), "Restart"))
			Restart ();
		BackButtons ();
	}

	/// <summary>
	/// Online the same race again (ClientScript.Restart only acts online); the race scene is loaded
	/// afresh.
	/// </summary>
	void Restart () {
		Time.timeScale = 1f;
		ClientScript.Restart ();
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// Back to the menu, on the page ReturnAfterTrack names: online the lobby (2) after leaving
	/// the game, else the track list (1), the tournaments (3), the main menu (4) or the workshop
	/// (-1).
	/// </summary>
	void BackButtons () {
		if (ClientScript.isPvP) {
			if (GUI.Button (new Rect (760, 850, 400, 150), "Leave")) {
				ClientScript.leftGame ();
				Back (2);
			}
			return;
		}
		if (GUI.Button (new Rect (160, 850, 400, 150), "Tracks"))
			Back (1);
		if (GUI.Button (new Rect (560, 850, 400, 150), "Tournaments"))
			Back (3);
		if (GUI.Button (new Rect (960, 850, 400, 150), "Main menu"))
			Back (4);
		if (GUI.Button (new Rect (1360, 850, 400, 150), "Workshop"))
			Back (-1);
	}

	void Back (int code) {
		Time.timeScale = 1f;
		// The menu opens on the page it was left at; the main menu is asked for by name.
		if (code == 4)
			PlayerPrefs.SetString ("MenuPos", "MainMenu");
		PlayerPrefs.SetInt ("ReturnAfterTrack", code);
		Application.LoadLevel (0);
	}

	/// <summary>
	/// The place is 1 within the gold time, 2 within the silver, 3 within the bronze, else 4. A better
	/// place, or the same place in a better time, is kept. Each tier reached pays its reward once and
	/// is marked by its _Gold set to 0; places 1 to 3 open the next track. Then all is saved.
	/// </summary>
	public void PlayerPosition (float time) {
		GameData _gameData = GameObject.Find ("GameData").GetComponent<GameData> ();
		int tour = PlayerPrefs.GetInt ("Tournament");
		int level = PlayerPrefs.GetInt ("LevelInTournament");
		// Tracks is an array of structs, so its elements are changed in place.
		GameData.TrackData[] tracks = _gameData._TurnamentData [tour].Tracks;

		if (time <= tracks [level]._itemGoldTime)
			place = 1;
		else if (time <= tracks [level]._itemSilverTime)
			place = 2;
		else if (time <= tracks [level]._itemBronzeTime)
			place = 3;
		else
			place = 4;

		if (place < tracks [level]._itemLevelPosition || (place == tracks [level]._itemLevelPosition && time < tracks [level]._itemPositionTime)) {
			tracks [level]._itemLevelPosition = place;
			tracks [level]._itemPositionTime = time;
		}

		if (place <= 3)
			Pay (ref tracks [level]._BronzeStatusData._Gold, tracks [level]._BronzeStatusData._Medal);
		if (place <= 2)
			Pay (ref tracks [level]._SilverStatusData._Gold, tracks [level]._SilverStatusData._Medal);
		if (place == 1)
			Pay (ref tracks [level]._GoldStatusData._Gold, tracks [level]._GoldStatusData._Medal);

		if (place <= 3 && level + 1 < tracks.Length) {
			tracks [level + 1]._itemOpened = true;
		}

		_gameData.SetDataTour ();
		GameData.SaveCurrency ();
	}

	// A tier not paid yet pays its gold and medals; its gold set to 0 marks it paid.
	static void Pay (ref int gold, int medal) {
		if (gold == 0)
			return;
		GameData.MyGold += gold;
		GameData.MyMedal += medal;
		PlayerPrefs.SetInt ("MyFullMedal", PlayerPrefs.GetInt ("MyFullMedal") + medal);
		gold = 0;
	}
}
