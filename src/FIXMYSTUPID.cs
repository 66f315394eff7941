/*
 * Editor-time tool that resets saved progress. Ticking fix or fixMoto in the inspector runs the
 * matching block once in Update. That block rewrites the tournament, track or bike entries in
 * GameData and saves matching arrays to PlayerPrefs through PlayerPrefsX. The enableall flag
 * decides whether entries are unlocked or locked, while the first tournament, first track and
 * first bike stay unlocked either way.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(GameData))]
public class FIXMYSTUPID : MonoBehaviour {
    public bool fix = false;
    public bool fixMoto = false;
    public bool enableall = false;

    void Start()
    {
        fix = false;
    }

    void Update()
    {
        if (fix)
        {
            // Clearing the flag first makes the inspector tick act like a one-shot button instead
            // of rerunning every frame.
            fix = false;
            GameData data = GetComponent<GameData>();
            bool[] _itemOpeneds = new bool[data._TurnamentData.Count];
            bool[] _itemBoughts = new bool[data._TurnamentData.Count];
            //for TurnAmentData
            for (int j = 0; j < data._TurnamentData.Count; j++)
            {
                bool unlocked = enableall;
                if (j == 0) unlocked = true;

                GameData.TurnamentData tur = data._TurnamentData[j];
                tur._itemOpened = unlocked;
                tur._itemBought = unlocked;

                _itemOpeneds[j] = unlocked;
                _itemBoughts[j] = unlocked;

                bool[] _LevelEnableds = new bool[tur.Tracks.Length];
                int[] _itemLevelPositions = new int[tur.Tracks.Length];

                int[] _Gs = new int[tur.Tracks.Length];
                int[] _Ss = new int[tur.Tracks.Length];
                int[] _Bs = new int[tur.Tracks.Length];

                //for track data
                for (int i = 1; i < tur.Tracks.Length; i++)
                {                   
                    GameData.TrackData td = tur.Tracks[i];
                    td._itemOpened = enableall;
                    tur.Tracks[i] = td;

                    _LevelEnableds[i] = enableall;

                    // Locking a track also sets its position to 4 and all three medal values to
                    // 100.
                    if (!enableall)
                    {
                        td._itemLevelPosition = 4;
                        td._GoldStatusData._Gold = 100;
                        td._SilverStatusData._Gold = 100;
                        td._BronzeStatusData._Gold = 100;
                    }

                    _Gs[i] = td._GoldStatusData._Gold;
                    _Ss[i] = td._SilverStatusData._Gold;
                    _Bs[i] = td._BronzeStatusData._Gold;

                    _itemLevelPositions[i] = td._itemLevelPosition;
                }
                // Example: with enableall false and three tracks, LevelOpened becomes [true,
                // false, false] and Position becomes [track 0's position, 4, 4].
                _LevelEnableds[0] = true;
                // The first track stays open and keeps its own position and medal values.
                _itemLevelPositions[0] = tur.Tracks[0]._itemLevelPosition;
                _Gs[0] = tur.Tracks[0]._GoldStatusData._Gold;
                _Ss[0] = tur.Tracks[0]._SilverStatusData._Gold;
                _Bs[0] = tur.Tracks[0]._BronzeStatusData._Gold;
                // Keys carry the tournament index, so tournament 2 is saved under LevelOpened2,
                // Position2 and the medal keys ending in 2.
                PlayerPrefsX.SetBoolArray("LevelOpened" + j, _LevelEnableds);
                PlayerPrefsX.SetIntArray("Position" + j, _itemLevelPositions);

                // Writing tur back into the list stores the changes even if the element type is a
                // value type.
                data._TurnamentData[j] = tur;

                PlayerPrefsX.SetIntArray("G_Gold" + j, _Gs);
                PlayerPrefsX.SetIntArray("S_Gold" + j, _Ss);
                PlayerPrefsX.SetIntArray("B_Gold" + j, _Bs);
            }

            // These per-tournament flags are saved once the loop has filled every entry.
            PlayerPrefsX.SetBoolArray("Tur_Data_itemOpened", _itemOpeneds);
            PlayerPrefsX.SetBoolArray("Tur_Data_itemBought", _itemBoughts);
        }

        if (fixMoto)
        {
            fixMoto = false;
            GameData data = GetComponent<GameData>();
            bool[] _enables = new bool[data._BikeData.Count];
            // Bike 0 is always marked bought; the loop starts at 1 so enableall never changes it.
            _enables[0] = true;   //for moto data
            for (int j = 1; j < data._BikeData.Count; j++)
            {
                GameData.BikeData bik = data._BikeData[j];
                bik._itemBought = enableall;
                _enables[j] = enableall;
                data._BikeData[j] = bik;
            }
            PlayerPrefsX.SetBoolArray("Data_itemBought",_enables);
        }
    }

}
