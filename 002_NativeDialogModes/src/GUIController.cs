using UnityEngine;

/// <summary>
/// On "Manager": records a finished race in GameData's tables. The finish gate (TriggerActiove)
/// calls PlayerPosition and resets the finish screen's fields.
/// </summary>
public class GUIController : MonoBehaviour {

	public bool resizeStart;
	public float resizeNext;
	public float fin_medal_duration_01;
	public float fin_medal_duration_02;
	public float fin_medal_duration_03;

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

		int place;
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

		if (place <= 3 && tracks [level]._BronzeStatusData._Gold != 0) {
			GameData.MyGold += tracks [level]._BronzeStatusData._Gold;
			GameData.MyMedal += tracks [level]._BronzeStatusData._Medal;
			PlayerPrefs.SetInt ("MyFullMedal", PlayerPrefs.GetInt ("MyFullMedal") + tracks [level]._BronzeStatusData._Medal);
			tracks [level]._BronzeStatusData._Gold = 0;
		}
		if (place <= 2 && tracks [level]._SilverStatusData._Gold != 0) {
			GameData.MyGold += tracks [level]._SilverStatusData._Gold;
			GameData.MyMedal += tracks [level]._SilverStatusData._Medal;
			PlayerPrefs.SetInt ("MyFullMedal", PlayerPrefs.GetInt ("MyFullMedal") + tracks [level]._SilverStatusData._Medal);
			tracks [level]._SilverStatusData._Gold = 0;
		}
		if (place == 1 && tracks [level]._GoldStatusData._Gold != 0) {
			GameData.MyGold += tracks [level]._GoldStatusData._Gold;
			GameData.MyMedal += tracks [level]._GoldStatusData._Medal;
			PlayerPrefs.SetInt ("MyFullMedal", PlayerPrefs.GetInt ("MyFullMedal") + tracks [level]._GoldStatusData._Medal);
			tracks [level]._GoldStatusData._Gold = 0;
		}

		if (place <= 3 && level + 1 < tracks.Length) {
			tracks [level + 1]._itemOpened = true;
		}

		_gameData.SetDataTour ();
		GameData.SaveCurrency ();
	}
}
