/*
 * Holds the game's inspector-filled catalogs of bikes, wheels, packs, coin offers and tournaments,
 * keeps the player's three currencies in static properties, and mirrors ownership and progress to
 * PlayerPrefs. Start keeps one surviving instance and starts the Soomla store. It then either
 * reloads saved arrays into the catalogs or, on a fresh or wiped save, writes the inspector
 * defaults out and records save format 2. The Set* methods share one pattern: build an array from
 * the in-memory list, change one entry, write it with PlayerPrefsX, then call the matching
 * SetData* or LoadTourData reader so the list structs are rebuilt from what was stored.
 * LoadDataCoins swaps coin-shop slots between _CoinsData and _CoinsUpData by today's time windows
 * and stored purchase flags, and GetRequiredOrderGold and GetRequiredOrderCrystall pick packs that
 * cover a currency shortfall.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Soomla.Store;

/// <summary>
/// One instance is kept across scenes: Start removes any extra copy and marks the survivor
/// DontDestroyOnLoad. The catalog lists below are filled in the inspector, and their list order is
/// the index used by every Set* method and by the PlayerPrefs arrays. Reordering entries therefore
/// changes which saved flag belongs to which item.
/// </summary>
public class GameData : MonoBehaviour {
    public bool передёрнуть;

    /// <summary>
    /// BIKE
    /// </summary>
    [SerializeField]
    public List<BikeData> _BikeData = new List<BikeData>();

    /// <summary>
    /// WHEEL
    /// </summary>
    [SerializeField]
    public List<WheelData> _WheelData = new List<WheelData>();

    /// <summary>
    /// PAKS
    /// </summary>
    [SerializeField]
    public List<PaksData> _PaksData = new List<PaksData>();

    /// <summary>
    /// COINS
    /// </summary>
    [SerializeField]
    public List<CoinsData> _CoinsData = new List<CoinsData>();

    /// <summary>
    /// COINS UP
    /// </summary>
    [SerializeField]
    public List<CoinsUpData> _CoinsUpData = new List<CoinsUpData>();

    /// <summary>
    /// TURNAMENT
    /// </summary>
    [SerializeField]
    public List<TurnamentData> _TurnamentData = new List<TurnamentData>();

    /// <summary>
    /// InAppInstal
    /// </summary>
    [SerializeField]
    public List<InAppData> _InAppData = new List<InAppData>();

    /// <summary>
    /// Indexed by coin-shop slot in LoadDataCoins, so it needs one entry per _CoinsData element.
    /// Each value is an index into _CoinsUpData naming the offer that slot falls back to. A shorter
    /// array makes LoadDataCoins throw when it reaches the first slot without an entry.
    /// </summary>
    public int[] _coinsStartItem;

    /// <summary>
    /// Деньги игрока
    /// </summary>
    static long _MyGold = 0 ^ 3692972933L;
    /// <summary>
    /// The value lives in _MyGold XORed with a fixed constant and is recovered by XORing again,
    /// since (v ^ K) ^ K == v. For example, setting 250 stores 250 ^ K and reading returns 250. The
    /// field starts as 0 ^ K, so the property reads 0 until something assigns it. Being static, it
    /// is shared by every GameData instance and outlives scene loads.
    /// </summary>
    public static int MyGold
    {
        // The int widens to long before the XOR, and the cast keeps only the low 32 bits, which
        // are exactly the bits the XOR changed. Negative values therefore round-trip too.
        get { return (int)(_MyGold ^ 3692972933L); }
        set { _MyGold = value ^ 3692972933L; }
    }

    /// <summary>
    /// Медали игрока
    /// </summary>
    static long _MyStar = 0 ^ 627647876L;
    /// <summary>
    /// Uses the same stored-XOR scheme as MyGold with a different constant, keeping the medal count
    /// in _MyStar.
    /// </summary>
    public static int MyMedal
    {
        get { return (int)(_MyStar ^ 627647876L); }
        // Here the XOR is done between two ints and only the result is widened. The getter still
        // recovers the value because its cast discards every bit above the low 32.
        set { _MyStar = value ^ 627647876; }
    }

    /// <summary>
    /// Кристаллы игрока
    /// </summary>
    static long _MyCrys = 0 ^ 3774562356L;
    /// <summary>
    /// Same scheme for brilliants, held in _MyCrys; GetRequiredOrderGold and
    /// GetRequiredOrderCrystall measure crystal shortfalls against this value.
    /// </summary>
    public static int MyBrilliant
    {
        get { return (int)(_MyCrys ^ 3774562356L); }
        set { _MyCrys = value ^ 3774562356L; }
    }

    /// <summary>
    /// Сохранение валюты
    /// </summary>
    public static void SaveCurrency()
    {
        // The decoded plain values are what reach PlayerPrefs, under the same keys LoadCurrency
        // reads. PlayerPrefs.Save is not called here, so the values reach disk at the next flush,
        // such as the Save call in SetMineBike.
        PlayerPrefs.SetInt("GoldCount", MyGold);
        PlayerPrefs.SetInt("MedalCount", MyMedal);
        PlayerPrefs.SetInt("BrilliantCount", MyBrilliant);
    }

    /// <summary>
    /// Загрузка валюты
    /// </summary>
    public static void LoadCurrency()
    {
        // A missing key falls back to the given default, so an empty store yields 9999 gold, 0
        // medals and 9999 brilliants. Each assignment goes through the property setter, so the
        // values are stored XORed like any other write.
        MyGold = PlayerPrefs.GetInt("GoldCount", 9999);
        MyMedal = PlayerPrefs.GetInt("MedalCount", 0);
        MyBrilliant = PlayerPrefs.GetInt("BrilliantCount", 9999);
    }

    #region bundle data

    /// <summary>
    /// Maps an article code and a bundle identifier to Russian and English display strings;
    /// getBundle matches on either code.
    /// </summary>
    [Serializable]
    public class BundleData
    {
        public string articul;
        public string bundle;

        public string rus;
        public string eng;
    }

    /// <summary>
    /// Linear search in list order, where the first entry whose articul or bundle string equals the
    /// argument wins; a duplicate code later in _BundleData is never returned. String == compares
    /// by value and accepts null on either side. Returns null when nothing matches, so callers must
    /// check the result.
    /// </summary>
    public BundleData getBundle(string articul)
    {
        foreach (BundleData bundleData in _BundleData)
        {
            if (bundleData.articul == articul || bundleData.bundle == articul)
            {
                return bundleData;
            }
        }
        return null;
    }

    #endregion

    /// <summary>
    /// UI
    /// </summary>
    public string[] raceTracks;
    /// <summary>
    /// Static, so it is shared across instances and keeps its value between scenes; nothing in this
    /// class writes it.
    /// </summary>
    public static string _menuPosition;
    public LoaderGUI LoadGUI;
    /// <summary>
    /// Filled in Start with GetComponent&lt;GameData&gt;() on the same GameObject; only the
    /// surviving instance reaches that assignment.
    /// </summary>
    GameData _gameData;
    /// <summary>
    /// Cleared to false as the last step of Start.
    /// </summary>
    public bool Loader;
    public int PromoFb;
    public bool ActiveIn_App = false;

    #region in-app

    /// <summary>
    /// Inspector data for an in-app offer, held in _InAppData; this class reads none of its fields.
    /// </summary>
    [Serializable]
    public struct InAppData
    {
        public string Name;
        public Texture _itemTexture;
        public string _itemImageNameRu;
        public string _itemImageNameEn;

        [Header("Стоимость")]
        public int _firstGoto;
        public int _secondGoto;
        public int _itemCost;
    }

    #endregion

    public List<LanguageData> _LanguageData = new List<LanguageData>();

    public List<BundleData> _BundleData = new List<BundleData>();

    /// <summary>
    /// Holds a bike index between SetBuyBike and the next SetDataBike(true), with -1 meaning none.
    /// When SetDataBike(true) reaches that index, it sets the bike's _itemTourOpen to the stored
    /// Tournament pref plus one and resets this field to -1, so the hand-off is used once. The
    /// bought check that runs after it in the same loop then sets _itemTourOpen to 1 for any bought
    /// bike.
    /// </summary>
    public int БайкКупленныйНаТрассеДолженБытьДоступен = -1;

    #region Акции

    /// <summary>
    /// Describes a timed sale in the inspector: its start conditions, its duration in Days, Hours
    /// and Minuts, and up to three discounted positions. The Range attributes only bound the
    /// inspector sliders and do not clamp values set from code.
    /// </summary>
    [Serializable]
    public class StockData
    {
        public string Name;
        [TextArea]
        public string Text;

        public bool regular;
        public bool already;

        [Header("Условия начала акции")]
        public int AfterTour;
        public int AfterNotPlayHours;
        [Range(0, 7)]
        public int DayOfWheek;

        [Range(0, 24)]
        public int StartHour;
        [Range(0, 24)]
        public int EndHour;

        [Header("Длительность акции")]
        public float Days;
        public float Hours;
        public float Minuts;
        [Header("Товары акции")]
        public StockPositionData First;
        public StockPositionData Second;
        public StockPositionData Third;
    }

    [Serializable]
    public class StockPositionData
    {
        public string ShopPosition;
        public int ItemPosition;
        public int ItemCost;
        /// <summary>
        /// Range limits the inspector slider to 0–99, so a percent set through the editor never
        /// reaches 100.
        /// </summary>
        [Range(0, 99)]
        public int ItemPercent;
        public bool isCrystall;
    }
    public List<StockData> _StockData = new List<StockData>();

    #endregion

    static Dictionary<string, int> bq = new Dictionary<string, int>()
    {
        {"con", 1},
        {"both", 2},
        {"no", 3}
    };
    bool relod;

    #region Для версии до обновления
    int MyMedalOld;
    int MyGoldOld;
    int MyBrilliantOld;

    /// <summary>
    /// Refreshed every frame by Update for viewing on the component; assigning them has no effect
    /// on the currencies.
    /// </summary>
    public string MyGoldValue;
    public string MyMedalValue;
    public string MyBrilliantValue;
    #endregion
    void Start()
    {
        // FindObjectsOfType returns every active GameData, this one included, so a count above one
        // means an instance already exists. In that case this copy destroys its whole GameObject
        // and returns before any prefs are touched. Together with DontDestroyOnLoad below, this
        // keeps the first instance running when a scene holding another GameData is loaded again.
        UnityEngine.Object[] _instances = GameObject.FindObjectsOfType(GetType());
        if (_instances.Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        // The constructed object is not stored; only its constructor runs, before the store is
        // initialized.
        new ExampleEventHandler();

        // The Soomla store is initialized with the InAppAnd asset before its billing service is
        // started in the background. OnApplicationQuit stops that service.
        SoomlaStore.Initialize(new InAppAnd());
        SoomlaStore.StartIabServiceInBg();

        int _td = SetDataWeek(DateTime.Now.DayOfWeek.ToString());

        // Camera.main must exist here, because its component is read without a null check. The
        // LoaderGUI itself may be missing, and it is only enabled further down if found.
        LoadGUI = Camera.main.GetComponent<LoaderGUI>();

        DontDestroyOnLoad(gameObject);
        // GameDataSave selects the start path. A value of 2 means a save in the current layout, so
        // stored arrays are read back into the catalogs. A value of 1 wipes every pref, records -1
        // and asks the player to exit. Any other value, including 0 when the key was never
        // written, seeds fresh data. Example: a first launch reads 0, seeds and stores 2, so the
        // next launch takes the reload path.
        if (PlayerPrefs.GetInt("GameDataSave") == 2)
        {
            Debug.Log("Версия загрузки: " + PlayerPrefs.GetInt("GameDataSave"));
            // Each reader rebuilds the matching list structs from PlayerPrefs arrays; fields that
            // are not persisted keep their inspector values.
            SetDataBike(true);
            SetDataWheel(true);
            LoadTourData();
        }
        else if (PlayerPrefs.GetInt("GameDataSave") == 1)
        {
            Debug.Log("Версия загрузки: " + PlayerPrefs.GetInt("GameDataSave"));
            // After DeleteAll, only the -1 marker is written and flushed. The next launch
            // therefore falls into the seeding branch with its -1 case, which starts the player at
            // 500 brilliants.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("GameDataSave", -1);
            PlayerPrefs.Save();
            Debug.Log("Версия выгрузки: " + PlayerPrefs.GetInt("GameDataSave"));
            // GameGUI is looked up on the main camera, and the message shown is entry 11 of its
            // InfoLangText array, which must therefore have at least twelve entries.
            Camera.main.GetComponent<GameGUI>().CommingSoonText = Camera.main.GetComponent<GameGUI>().InfoLangText[11];
            Camera.main.GetComponent<GameGUI>().isAskExit = true;
        }
        else
        {
            if (PlayerPrefs.GetInt("GameDataSave") == 0)
            {
                // A version of 0 sets all three currencies to 0 in memory only. Unlike the -1
                // case, SaveCurrency is not called, so the stored counts change only when currency
                // is saved later.
                MyGold = 0;
                MyMedal = 0;
                MyBrilliant = 0;
            }
            if (PlayerPrefs.GetInt("GameDataSave") == -1)
            {
                // The -1 marker is only written by the wipe path above, so this start with 500
                // brilliants follows a reset and is saved right away.
                MyGold = 0;
                MyMedal = 0;
                MyBrilliant = 500;
                SaveCurrency();
            }
            Debug.Log("Версия загрузки: " + PlayerPrefs.GetInt("GameDataSave"));
            // Defaults for the remaining settings are written before the version marker. The
            // marker becomes 2 so that the next Start takes the reload path.
            PlayerPrefs.SetInt("NumTourPos", 0);
            PlayerPrefs.SetInt("NumTour", 780);
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Music", 1);

            PlayerPrefs.SetInt("GameDataSave", 2);

            PlayerPrefs.SetInt("Wheel", 0);

            // Order matters here. SetDataBike(false) and SetDataWheel(false) first write every
            // flag array from the inspector defaults, so the read-backs inside SetMineBike and
            // SetMineWheel find arrays of the right length. SetDataTour writes and then reloads
            // tournament progress. SetMineBike(0) and SetMineWheel(0) then equip the first bike
            // and first wheel and copy their tuning values to prefs.
            SetDataBike(false);
            SetDataWheel(false);
            SetDataTour();
            SetMineBike(0);
            SetMineWheel(0);

            // One flag per tournament in each of the three bonus arrays; new bool arrays start all
            // false.
            bool[] bonuseFirst = new bool[_TurnamentData.Count];
            bool[] bonuseSecond = new bool[_TurnamentData.Count];
            bool[] bonuseThird = new bool[_TurnamentData.Count];

            bool[] packDataSet = new bool[_PaksData.Count];
            bool[] packDataOpen = new bool[_PaksData.Count];
            PlayerPrefsX.SetBoolArray("BonuseTourFirst", bonuseFirst);
            PlayerPrefsX.SetBoolArray("BonuseTourSecond", bonuseSecond);
            PlayerPrefsX.SetBoolArray("BonuseTourThird", bonuseThird);
            // Pack flags: every PackDataSet entry stays false, while PackOpenSet is false at index
            // 0 and true from index 1 on. Example: with three packs, PackOpenSet is stored as
            // [false, true, true].
            for (int i = 0; i < packDataSet.Length; i++)
            {
                packDataSet[i] = false;
            }
            for (int i = 0; i < packDataOpen.Length; i++)
            {
                if (i > 0)
                {
                    packDataOpen[i] = true;
                }
                else
                {
                    packDataOpen[i] = false;
                }
            }
            PlayerPrefsX.SetBoolArray("PackDataSet", packDataSet);
            PlayerPrefsX.SetBoolArray("PackOpenSet", packDataOpen);
        }
        // All three branches fall through to here, so the loader UI is enabled after the reload,
        // seeding and wipe paths alike.
        if (LoadGUI != null)
        {
            LoadGUI.enabled = true;
        }
        PlayerPrefs.SetInt("Open", 0);
        _gameData = GetComponent<GameData>();
        // SetTime runs at once and then about every second for as long as this object lives. A
        // duplicate returns earlier, so only the surviving instance adds to GameTime.
        InvokeRepeating("SetTime", 0.0f, 1.0f);

        Loader = false;
    }

    void SaveGoldForVersion()
    {
        PlayerPrefs.SetInt("GoldCount", MyGoldOld);
        PlayerPrefs.SetInt("MedalCount", MyMedalOld);
        PlayerPrefs.SetInt("BrilliantCount", MyBrilliantOld);

        bool[] bonuseFirst = new bool[_TurnamentData.Count];
        bool[] bonuseSecond = new bool[_TurnamentData.Count];
        bool[] bonuseThird = new bool[_TurnamentData.Count];

        PlayerPrefsX.SetBoolArray("BonuseTourFirst", bonuseFirst);
        PlayerPrefsX.SetBoolArray("BonuseTourSecond", bonuseSecond);
        PlayerPrefsX.SetBoolArray("BonuseTourThird", bonuseThird);

        PlayerPrefs.SetInt("GameDataSave", 2);
    }

    void SetTime()
    {
        // Reads, adds one and writes back, so GameTime keeps accumulating seconds over every
        // session. GetFloat yields 0 for a missing key, so counting restarts from zero after a
        // wipe.
        PlayerPrefs.SetFloat("GameTime", PlayerPrefs.GetFloat("GameTime") + 1.0f);
    }

    void Update()
    {
        // Each frame these strings pair the raw stored field, in hexadecimal, with the decoded
        // value, so both can be watched on the component while the game runs.
        MyGoldValue = "[ " + _MyGold.ToString("X8") + " ] " + MyGold;
        MyMedalValue = "[ " + _MyStar.ToString("X8") + " ] " + MyMedal;
        MyBrilliantValue = "[ " + _MyCrys.ToString("X8") + " ] " + MyBrilliant;
        // Only inside the editor, Backspace erases every pref. The in-memory catalogs and
        // currencies keep their values until the next Start.
        if (Application.isEditor && Input.GetKeyDown(KeyCode.Backspace))
        {
            PlayerPrefs.DeleteAll();
        }
    }
    
    public void SetMineBike(int _set)
    {
        // Marks exactly one bike as equipped and copies its tuning values to the flat prefs keys.
        // The array built below is one-hot: index 2 of four bikes gives [false, false, true,
        // false].
        bool[] _misMine = new bool[_BikeData.Count];

        // Indices from 100 up are shifted down by 100, so 102 and 2 both select the third bike.
        // The shift runs once, and _BikeData[_set] is read below without a range check, so the
        // adjusted index must lie in 0..Count-1.
        if (_set >= 100)
        {
            _set -= 100;
        }
        for (int i = 0; i < _BikeData.Count; i++)
        {
            if (i == _set)
            {
                _misMine[i] = true;
            }
            else
            {
                _misMine[i] = false;
            }
        }
        PlayerPrefsX.SetBoolArray("Data_itemIsMine", _misMine);
        // These copy the bike's values as they are, whereas SetDataBike(false) adds the stored
        // WMaxSpeed and WWheelFriction to MaxSpeed and WheelFriction.
        PlayerPrefs.SetInt("MotoNum", _BikeData[_set]._itemMotoNum);

        PlayerPrefs.SetFloat("DamperSize", _BikeData[_set].DamperSize);
        PlayerPrefs.SetFloat("DamperStiffness", _BikeData[_set].DamperStiffness);
        PlayerPrefs.SetFloat("Acceleration", _BikeData[_set].Acceleration);
        PlayerPrefs.SetFloat("MaxSpeed", _BikeData[_set].MaxSpeed);
        PlayerPrefs.SetFloat("BrakingForce", _BikeData[_set].BrakingForce);
        PlayerPrefs.SetFloat("BackwardAccelerationFactor", _BikeData[_set].BackwardAccelerationFactor);
        PlayerPrefs.SetFloat("BackwardMaxSpeedFactor", _BikeData[_set].BackwardMaxSpeedFactor);
        PlayerPrefs.SetFloat("IsGoundedForceOnSpcae", _BikeData[_set].IsGoundedForceOnSpcae);
        PlayerPrefs.SetFloat("VelocityLimit", _BikeData[_set].VelocityLimit);
        PlayerPrefs.SetFloat("AngularVelocityForceForward", _BikeData[_set].AngularVelocityForceForward);
        PlayerPrefs.SetFloat("AngularVelocityForceBackward", _BikeData[_set].AngularVelocityForceBackward);
        PlayerPrefs.SetFloat("WheelFriction", _BikeData[_set].WheelFriction);
        PlayerPrefs.SetFloat("WheelBounce", _BikeData[_set].WheelBounce);
        PlayerPrefs.SetFloat("DestFrontWheel", _BikeData[_set].DestFrontWheel);
        PlayerPrefs.SetFloat("DestBackWheel", _BikeData[_set].DestBackWheel);
        Debug.Log("5: " + PlayerPrefs.GetInt("Wheel"));
        // Flushes prefs to disk. SetDataBike(true) then reloads the flag arrays, so _itemIsMine in
        // the list matches what was just stored.
        PlayerPrefs.Save();
        SetDataBike(true);
    }

    public void SetBuyBike(int _set)
    {
        bool[] _misBought = new bool[_BikeData.Count];

        if (_set >= 100)
        {
            _set -= 100;
        }
        for (int i = 0; i < _BikeData.Count; i++)
        {
            // The array starts from the in-memory bought flags, not from stored prefs, so it
            // reflects the last SetDataBike(true) read. An index outside the list leaves every
            // flag as it was, but it is still handed to the bike hand-off field below.
            _misBought[i] = _BikeData[i]._itemBought;
        }
        if (_set >= 0 && _set < _BikeData.Count)
        {
            _misBought[_set] = true;
        }
        // Index 0 always keeps its current in-memory bought flag, so a call for the first bike, 0
        // or 100, writes that flag unchanged. This line also needs a non-empty _BikeData.
        _misBought[0] = _BikeData[0]._itemBought;

        PlayerPrefsX.SetBoolArray("Data_itemBought", _misBought);
        // Handing the index over before SetDataBike(true) lets that reload treat the newly bought
        // bike specially in the same call.
        БайкКупленныйНаТрассеДолженБытьДоступен = _set;
        SetDataBike(true);
    }

    public void SetHideBike(int _set)
    {
        bool[] _misHide = new bool[_BikeData.Count];
        if (_set >= 100)
        {
            _set -= 100;
        }
        for (int i = 0; i < _BikeData.Count; i++)
        {
            // Same merge as SetBuyBike: current hide flags are copied, the chosen bike is set
            // hidden, and an out-of-range index changes nothing. No path through this method sets
            // a flag back to false.
            _misHide[i] = _BikeData[i]._itemHide;
        }
        if (_set >= 0 && _set < _BikeData.Count)
        {
            _misHide[_set] = true;
        }
        PlayerPrefsX.SetBoolArray("Data_itemHide", _misHide);
        SetDataBike(true);
    }

    public void SetNumWheelBike(int _set, int num)
    {
        int[] _misWheel = new int[_BikeData.Count];
        if (_set >= 100)
        {
            _set -= 100;
        }
        for (int i = 0; i < _BikeData.Count; i++)
        {
            // Only the chosen bike's wheel number changes in the copy, and out-of-range indices
            // leave the array as it was. The Number pref, however, always receives num, even when
            // the index was out of range.
            _misWheel[i] = _BikeData[i]._itemWheel;
        }
        if (_set >= 0 && _set < _BikeData.Count)
        {
            _misWheel[_set] = num;
        }
        PlayerPrefs.SetInt("Number", num);
        PlayerPrefsX.SetIntArray("Data_itemWheel", _misWheel);
        SetDataBike(true);
    }

    public void SetBuyWheel(int _set)
    {
        bool[] _misBought = new bool[_WheelData.Count];
        if (_set >= 100)
        {
            _set -= 100;
        }
        for (int i = 0; i < _WheelData.Count; i++)
        {
            // Wheel counterpart of SetBuyBike. Flags are merged from memory, index 0 keeps its
            // current flag, and the result is written under WheelData_itemBought and reloaded by
            // SetDataWheel(true).
            _misBought[i] = _WheelData[i]._itemBought;
        }
        if (_set >= 0 && _set < _WheelData.Count)
        {
            _misBought[_set] = true;
        }
        _misBought[0] = _WheelData[0]._itemBought;
        PlayerPrefsX.SetBoolArray("WheelData_itemBought", _misBought);
        SetDataWheel(true);
    }

    public void SetHideWheel(int _set, bool _setBool)
    {
        bool[] _misHide = new bool[_WheelData.Count];
        if (_set >= 100)
        {
            _set -= 100;
        }
        for (int i = 0; i < _WheelData.Count; i++)
        {
            // Merged from the in-memory hide flags, then the chosen wheel is set hidden.
            _misHide[i] = _WheelData[i]._itemHide;
        }
        if (_set >= 0 && _set < _WheelData.Count)
        {
            _misHide[_set] = true;
        }
        PlayerPrefsX.SetBoolArray("WheelData_itemHide", _misHide);
        SetDataWheel(true);
    }

    public void SetMineWheel(int _set)
    {
        bool[] _misMine = new bool[_WheelData.Count];

        // The raw index is stored as Wheel before anything else. Unlike the bike methods, values
        // of 100 and up are not shifted, so _set must already be a valid list index for the reads
        // below.
        PlayerPrefs.SetInt("Wheel", _set);
        for (int i = 0; i < _WheelData.Count; i++)
        {
            if (i == _set)
            {
                _misMine[i] = true;
            }
            else
            {
                _misMine[i] = false;
            }
            // A list indexer returns a copy of a struct, so the entry is copied out, changed and
            // written back; assigning the field on _WheelData[i] directly would not compile.
            WheelData cv = _WheelData[i];
            cv._itemIsMine = _misMine[i];
            _WheelData[i] = cv;
        }
        PlayerPrefsX.SetBoolArray("WheelData_itemIsMine", _misMine);
        // The chosen wheel's three tuning values go to their own W-prefixed keys. When seeding,
        // SetDataBike(false) and SetDataWheel(false) add WWheelFriction to the first bike's base
        // friction.
        PlayerPrefs.SetFloat("WAcceleration", _WheelData[_set].Acceleration);
        PlayerPrefs.SetFloat("WDest", _WheelData[_set].Dest);
        PlayerPrefs.SetFloat("WWheelFriction", _WheelData[_set].WheelFriction);
        // The loop already set the in-memory _itemIsMine flags; this reload also brings bought and
        // hidden flags back from prefs.
        SetDataWheel(true);
    }

    public void SetDataBike(bool _set)
    {
        // With false, the inspector values are the source, and all four per-bike arrays are
        // written from the list. With true, prefs are the source: the arrays are read back and
        // copied into each BikeData struct.
        if (!_set)
        {
            bool[] _misMine = new bool[_BikeData.Count];
            bool[] _misBought = new bool[_BikeData.Count];
            bool[] _misHide = new bool[_BikeData.Count];
            int[] _misWheel = new int[_BikeData.Count];
            for (int i = 0; i < _BikeData.Count; i++)
            {
                _misMine[i] = _BikeData[i]._itemIsMine;
                _misBought[i] = _BikeData[i]._itemBought;
                _misHide[i] = _BikeData[i]._itemHide;
                _misWheel[i] = _BikeData[i]._itemWheel;
            }

            PlayerPrefsX.SetBoolArray("Data_itemIsMine", _misMine);
            PlayerPrefsX.SetBoolArray("Data_itemBought", _misBought);
            PlayerPrefsX.SetBoolArray("Data_itemHide", _misHide);
            PlayerPrefsX.SetIntArray("Data_itemWheel", _misWheel);
            // The MotoData string acts as a run-once guard across launches. Base tuning from the
            // first bike is written only while the flag is not "true", and the flag is set at the
            // end. Example: a MaxSpeed of 20 with no WMaxSpeed stored gives 20, because GetFloat
            // returns 0 for a missing key.
            if (PlayerPrefs.GetString("MotoData") != "true")
            {
                PlayerPrefs.SetFloat("DamperSize", _BikeData[0].DamperSize);
                PlayerPrefs.SetFloat("DamperStiffness", _BikeData[0].DamperStiffness);
                PlayerPrefs.SetFloat("Acceleration", _BikeData[0].Acceleration);
                PlayerPrefs.SetFloat("MaxSpeed", _BikeData[0].MaxSpeed + PlayerPrefs.GetFloat("WMaxSpeed"));
                PlayerPrefs.SetFloat("BrakingForce", _BikeData[0].BrakingForce);
                PlayerPrefs.SetFloat("BackwardAccelerationFactor", _BikeData[0].BackwardAccelerationFactor);
                PlayerPrefs.SetFloat("BackwardMaxSpeedFactor", _BikeData[0].BackwardMaxSpeedFactor);
                PlayerPrefs.SetFloat("IsGoundedForceOnSpcae", _BikeData[0].IsGoundedForceOnSpcae);
                PlayerPrefs.SetFloat("VelocityLimit", _BikeData[0].VelocityLimit);
                PlayerPrefs.SetFloat("AngularVelocityForceForward", _BikeData[0].AngularVelocityForceForward);
                PlayerPrefs.SetFloat("AngularVelocityForceBackward", _BikeData[0].AngularVelocityForceBackward);
                PlayerPrefs.SetFloat("WheelFriction", _BikeData[0].WheelFriction + PlayerPrefs.GetFloat("WWheelFriction"));
                PlayerPrefs.SetFloat("WheelBounce", _BikeData[0].WheelBounce);
                PlayerPrefs.SetFloat("DestFrontWheel", _BikeData[0].DestFrontWheel);
                PlayerPrefs.SetFloat("DestBackWheel", _BikeData[0].DestBackWheel);
                PlayerPrefs.SetFloat("MaxSpeed", _BikeData[0].MaxSpeed + PlayerPrefs.GetFloat("WMaxSpeed"));
                PlayerPrefs.SetFloat("WheelFriction", _BikeData[0].WheelFriction + PlayerPrefs.GetFloat("WWheelFriction"));
                PlayerPrefs.SetString("MotoData", "true");
            }
        }
        else
        {
            // Each array is requested with _BikeData.Count entries, and the loop indexes all four
            // by i up to that count.
            bool[] _misMine = PlayerPrefsX.GetBoolArray("Data_itemIsMine", false, _BikeData.Count);
            bool[] _misBought = PlayerPrefsX.GetBoolArray("Data_itemBought", false, _BikeData.Count);
            bool[] _misHide = PlayerPrefsX.GetBoolArray("Data_itemHide", false, _BikeData.Count);
            int[] _misWheel = PlayerPrefsX.GetIntArray("Data_itemWheel", 0, _BikeData.Count);

            for (int i = 0; i < _BikeData.Count; i++)
            {
                BikeData cv = _BikeData[i];
                // Consumes the one-shot index from SetBuyBike and opens the bike from the next
                // tournament: with Tournament stored as 3, the value becomes 4.
                if (БайкКупленныйНаТрассеДолженБытьДоступен == i)
                {
                    cv._itemTourOpen = PlayerPrefs.GetInt("Tournament") + 1;
                    БайкКупленныйНаТрассеДолженБытьДоступен = -1;
                }
                cv._itemIsMine = _misMine[i];
                cv._itemBought = _misBought[i];
                cv._itemHide = _misHide[i];
                cv._itemWheel = _misWheel[i];

                // Any bought bike ends with _itemTourOpen 1, whatever was set above or in the
                // inspector.
                if (_misBought[i]) {
                    cv._itemTourOpen = 1;
                }

                // Written back because the loop worked on a copy of the struct.
                _BikeData[i] = cv;
            }
        }
    }

    public void SetDataWheel(bool _set)
    {
        // Same two directions as SetDataBike, for the three wheel flag arrays.
        if (!_set)
        {
            bool[] _misMine = new bool[_WheelData.Count];
            bool[] _misBought = new bool[_WheelData.Count];
            bool[] _misHide = new bool[_WheelData.Count];
            for (int i = 0; i < _WheelData.Count; i++)
            {
                _misMine[i] = _WheelData[i]._itemIsMine;
                _misBought[i] = _WheelData[i]._itemBought;
                _misHide[i] = _WheelData[i]._itemHide;
            }

            PlayerPrefsX.SetBoolArray("WheelData_itemIsMine", _misMine);
            PlayerPrefsX.SetBoolArray("WheelData_itemBought", _misBought);
            PlayerPrefsX.SetBoolArray("WheelData_itemHide", _misHide);
            // Uses its own run-once flag and writes the same speed and friction sums from the
            // first bike as SetDataBike(false). On a fresh save both guards are clear, so both
            // methods write these values.
            if (PlayerPrefs.GetString("WheelData") != "true")
            {
                PlayerPrefs.SetFloat("MaxSpeed", _BikeData[0].MaxSpeed + PlayerPrefs.GetFloat("WMaxSpeed"));
                PlayerPrefs.SetFloat("WheelFriction", _BikeData[0].WheelFriction + PlayerPrefs.GetFloat("WWheelFriction"));
                PlayerPrefs.SetString("WheelData", "true");
            }
        }
        else
        {
            bool[] _misMine = PlayerPrefsX.GetBoolArray("WheelData_itemIsMine", false, _WheelData.Count);
            bool[] _misBought = PlayerPrefsX.GetBoolArray("WheelData_itemBought", false, _WheelData.Count);
            bool[] _misHide = PlayerPrefsX.GetBoolArray("WheelData_itemHide", false, _WheelData.Count);

            for (int i = 0; i < _WheelData.Count; i++)
            {
                WheelData cv = _WheelData[i];
                cv._itemIsMine = _misMine[i];
                cv._itemBought = _misBought[i];
                cv._itemHide = _misHide[i];

                // Bought wheels get _itemTourOpen 1, mirroring the bike reload.
                if (_misBought[i])
                {
                    cv._itemTourOpen = 1;
                }
                _WheelData[i] = cv;
            }
        }
    }

    public void SetDataTour()
    {
        // Writes every tournament's progress from the in-memory list. Per-track values go into
        // arrays whose keys end in the tournament index: tournament 2 uses CurSalto2,
        // LevelOpened2, Position2, PositionTime2 and the G_, S_ and B_ Gold and Medal keys ending
        // in 2. Each Tracks array must be non-null, since its Length sizes these arrays.
        bool[] _misOpen = new bool[_TurnamentData.Count];
        bool[] _misBought = new bool[_TurnamentData.Count];
        for (int i = 0; i < _TurnamentData.Count; i++)
        {
            _misOpen[i] = _TurnamentData[i]._itemOpened;
            _misBought[i] = _TurnamentData[i]._itemBought;

            int[] _arrayCurSaltoCountTrack = new int[_TurnamentData[i].Tracks.Length];
            bool[] _arrayOpenLavel = new bool[_TurnamentData[i].Tracks.Length];
            int[] _arrayTrackPosition = new int[_TurnamentData[i].Tracks.Length];
            float[] _arrayPositionTime = new float[_TurnamentData[i].Tracks.Length];
            int[] _arrayGToSzGold = new int[_TurnamentData[i].Tracks.Length];
            int[] _arrayGToSzMedal = new int[_TurnamentData[i].Tracks.Length];
            int[] _arrayGToSarGold = new int[_TurnamentData[i].Tracks.Length];
            int[] _arrayGToSarMedal = new int[_TurnamentData[i].Tracks.Length];
            int[] _arrayGToBronGold = new int[_TurnamentData[i].Tracks.Length];
            int[] _arrayGToBronMedal = new int[_TurnamentData[i].Tracks.Length];
            // The three reward tiers each contribute a gold and a medal array, so a tournament
            // with five tracks stores six five-entry reward arrays beside its four progress
            // arrays.
            for (int j = 0; j < _TurnamentData[i].Tracks.Length; j++)
            {
                _arrayOpenLavel[j] = _TurnamentData[i].Tracks[j]._itemOpened;
                _arrayTrackPosition[j] = _TurnamentData[i].Tracks[j]._itemLevelPosition;
                _arrayPositionTime[j] = _TurnamentData[i].Tracks[j]._itemPositionTime;
                _arrayCurSaltoCountTrack[j] = _TurnamentData[i].Tracks[j]._itemCurSalto;
                _arrayGToSzGold[j] = _TurnamentData[i].Tracks[j]._GoldStatusData._Gold;
                _arrayGToSzMedal[j] = _TurnamentData[i].Tracks[j]._GoldStatusData._Medal;
                _arrayGToSarGold[j] = _TurnamentData[i].Tracks[j]._SilverStatusData._Gold;
                _arrayGToSarMedal[j] = _TurnamentData[i].Tracks[j]._SilverStatusData._Medal;
                _arrayGToBronGold[j] = _TurnamentData[i].Tracks[j]._BronzeStatusData._Gold;
                _arrayGToBronMedal[j] = _TurnamentData[i].Tracks[j]._BronzeStatusData._Medal;
            }

            PlayerPrefsX.SetIntArray("CurSalto" + i, _arrayCurSaltoCountTrack);
            PlayerPrefsX.SetBoolArray("LevelOpened" + i, _arrayOpenLavel);
            PlayerPrefsX.SetIntArray("Position" + i, _arrayTrackPosition);
            PlayerPrefsX.SetFloatArray("PositionTime" + i, _arrayPositionTime);
            PlayerPrefsX.SetIntArray("G_Gold" + i, _arrayGToSzGold);
            PlayerPrefsX.SetIntArray("G_Medal" + i, _arrayGToSzMedal);
            PlayerPrefsX.SetIntArray("S_Gold" + i, _arrayGToSarGold);
            PlayerPrefsX.SetIntArray("S_Medal" + i, _arrayGToSarMedal);
            PlayerPrefsX.SetIntArray("B_Gold" + i, _arrayGToBronGold);
            PlayerPrefsX.SetIntArray("B_Medal" + i, _arrayGToBronMedal);
        }
        PlayerPrefsX.SetBoolArray("Tur_Data_itemOpened", _misOpen);
        PlayerPrefsX.SetBoolArray("Tur_Data_itemBought", _misBought);
        // Reloading right after writing rebuilds each TurnamentData and TrackData from the values
        // just stored, so the list and prefs agree when this returns.
        LoadTourData();
    }

    public void SetGameBought(int _num)
    {
        // Marks tournament _num as opened and bought and opens its first track. The struct is
        // rebuilt field by field, so a field added to TurnamentData must also be added here, in
        // LoadTourData and in SetGameData; otherwise it is reset to its default on every rebuild.
        TurnamentData tur;
        tur = new TurnamentData();
        tur.Name = _TurnamentData[_num].Name;
        tur._itemTextureRu = _TurnamentData[_num]._itemTextureRu;
        tur._itemTexture = _TurnamentData[_num]._itemTexture;
        tur._itemNameRu = _TurnamentData[_num]._itemNameRu;
        tur._itemNameEn = _TurnamentData[_num]._itemNameEn;
        tur._itemID = _TurnamentData[_num]._itemID;
        tur._itemDesc = _TurnamentData[_num]._itemDesc;
        tur._itemOpened = _TurnamentData[_num]._itemOpened;
        tur._itemBought = _TurnamentData[_num]._itemBought;
        tur._itemCost = _TurnamentData[_num]._itemCost;
        tur._itemLevel = _TurnamentData[_num]._itemLevel;
        tur._itemMedal = _TurnamentData[_num]._itemMedal;
        tur._itemLevelCount = _TurnamentData[_num]._itemLevelCount;

        tur._itemGoldBonuseCrystal = _TurnamentData[_num]._itemGoldBonuseCrystal;
        tur._itemSilverBonuseCrystal = _TurnamentData[_num]._itemSilverBonuseCrystal;
        tur._itemBronzeBonuseCrystal = _TurnamentData[_num]._itemBronzeBonuseCrystal;
        tur._itemGoldBonuseGold = _TurnamentData[_num]._itemGoldBonuseGold;
        tur._itemSilverlBonuse = _TurnamentData[_num]._itemSilverlBonuse;
        tur._itemBronseBonuse = _TurnamentData[_num]._itemBronseBonuse;

        tur.isOffer = _TurnamentData[_num].isOffer;
        tur.isWheel = _TurnamentData[_num].isWheel;
        tur.BuyIndex = _TurnamentData[_num].BuyIndex;
        tur.BonuseWheel = _TurnamentData[_num].BonuseWheel;
        tur.BonuseWheelIndex = _TurnamentData[_num].BonuseWheelIndex;
        tur.BonuseWheelTexture = _TurnamentData[_num].BonuseWheelTexture;
        tur.BonuseWheelText = _TurnamentData[_num].BonuseWheelText;
        tur.NoClose = _TurnamentData[_num].NoClose;
        tur.ShowShopPrice = _TurnamentData[_num].ShowShopPrice;
        tur.CostGold = _TurnamentData[_num].CostGold;
        tur.CostCrystall = _TurnamentData[_num].CostCrystall;
        tur.CostReal = _TurnamentData[_num].CostReal;
        tur.AlreadyShowed = _TurnamentData[_num].AlreadyShowed;
        tur.Text1 = _TurnamentData[_num].Text1;
        tur.Text2 = _TurnamentData[_num].Text2;
        tur.Text3 = _TurnamentData[_num].Text3;
        tur.Text4 = _TurnamentData[_num].Text4;
        tur.BtnYes = _TurnamentData[_num].BtnYes;
        tur.BtnNo = _TurnamentData[_num].BtnNo;
        tur.BtnDone = _TurnamentData[_num].BtnDone;

        // This assignment sticks even though _TurnamentData[_num] returns a struct copy. The
        // copy's Tracks field refers to the same array, so the element is changed in place. Tracks
        // needs at least one entry.
        _TurnamentData[_num].Tracks[0]._itemOpened = true;

        // tur shares that same array rather than a copy, so the opened first track is what
        // SetDataTour writes.
        tur.Tracks = _TurnamentData[_num].Tracks;
        tur._soon = _TurnamentData[_num]._soon;

        tur._itemOpened = true;
        tur._itemBought = true;

        _TurnamentData[_num] = tur;
        // Persists the change to PlayerPrefs and reloads the whole list through LoadTourData.
        SetDataTour();
    }

    

    public void LoadTourData()
    {
        // Rebuilds each tournament and its tracks from PlayerPrefs and keeps inspector-only fields
        // as they are. A tournament counts as opened when its stored opened flag or its stored
        // bought flag is set.
        bool[] _misOpen = new bool[_TurnamentData.Count];
        bool[] _misBought = new bool[_TurnamentData.Count];
        _misOpen = PlayerPrefsX.GetBoolArray("Tur_Data_itemOpened", false, _TurnamentData.Count);
        _misBought = PlayerPrefsX.GetBoolArray("Tur_Data_itemBought", false, _TurnamentData.Count);

        for (int i = 0; i < _TurnamentData.Count; i++)
        {
            int[] _arrayCurCountTrack = new int[_TurnamentData[i].Tracks.Length];
            bool[] _arrayOpen = new bool[_TurnamentData[i].Tracks.Length];
            int[] _arrayPosition = new int[_TurnamentData[i].Tracks.Length];
            float[] _arrayPositionTime = new float[_TurnamentData[i].Tracks.Length];
            // Progress arrays are read with the track count and with the defaults 3, false, 4 and
            // 0 passed to PlayerPrefsX.
            _arrayCurCountTrack = PlayerPrefsX.GetIntArray("CurSalto" + i, 3, _TurnamentData[i].Tracks.Length);
            _arrayOpen = PlayerPrefsX.GetBoolArray("LevelOpened" + i, false, _TurnamentData[i].Tracks.Length);
            _arrayPosition = PlayerPrefsX.GetIntArray("Position" + i, 4, _TurnamentData[i].Tracks.Length);
            _arrayPositionTime = PlayerPrefsX.GetFloatArray("PositionTime" + i, 0, _TurnamentData[i].Tracks.Length);

            int[] _arrayGToSzGold = new int[_TurnamentData[i].Tracks.Length];
            int[] _arrayGToSzMedal = new int[_TurnamentData[i].Tracks.Length];
            int[] _arrayGToSarGold = new int[_TurnamentData[i].Tracks.Length];
            int[] _arrayGToSarMedal = new int[_TurnamentData[i].Tracks.Length];
            int[] _arrayGToBronGold = new int[_TurnamentData[i].Tracks.Length];
            int[] _arrayGToBronMedal = new int[_TurnamentData[i].Tracks.Length];

            // The reward arrays are read without a length, so SetDataTour must have written them
            // with at least one entry per track; the loop below indexes them by track.
            _arrayGToSzGold = PlayerPrefsX.GetIntArray("G_Gold" + i);
            _arrayGToSzMedal = PlayerPrefsX.GetIntArray("G_Medal" + i);
            _arrayGToSarGold = PlayerPrefsX.GetIntArray("S_Gold" + i);
            _arrayGToSarMedal = PlayerPrefsX.GetIntArray("S_Medal" + i);
            _arrayGToBronGold = PlayerPrefsX.GetIntArray("B_Gold" + i);
            _arrayGToBronMedal = PlayerPrefsX.GetIntArray("B_Medal" + i);

            TurnamentData tur;
            tur = new TurnamentData();
            tur.Name = _TurnamentData[i].Name;
            tur._itemTexture = _TurnamentData[i]._itemTexture;
            tur._itemTextureRu = _TurnamentData[i]._itemTextureRu;
            tur._itemNameRu = _TurnamentData[i]._itemNameRu;
            tur._itemNameEn = _TurnamentData[i]._itemNameEn;
            tur._itemID = _TurnamentData[i]._itemID;
            tur._itemDesc = _TurnamentData[i]._itemDesc;
            // Either stored flag opens the tournament, so a tournament that is bought but not
            // opened still gets _itemOpened true.
            tur._itemOpened = _misOpen[i] || _misBought[i];
            tur._itemBought = _misBought[i];
            tur._itemCost = _TurnamentData[i]._itemCost;
            tur._itemLevel = _TurnamentData[i]._itemLevel;
            tur._itemMedal = _TurnamentData[i]._itemMedal;
            tur._itemLevelCount = _TurnamentData[i]._itemLevelCount;

            tur._itemGoldBonuseCrystal = _TurnamentData[i]._itemGoldBonuseCrystal;
            tur._itemSilverBonuseCrystal = _TurnamentData[i]._itemSilverBonuseCrystal;
            tur._itemBronzeBonuseCrystal = _TurnamentData[i]._itemBronzeBonuseCrystal;
            tur._itemGoldBonuseGold = _TurnamentData[i]._itemGoldBonuseGold;
            tur._itemSilverlBonuse = _TurnamentData[i]._itemSilverlBonuse;
            tur._itemBronseBonuse = _TurnamentData[i]._itemBronseBonuse;

            tur.isOffer = _TurnamentData[i].isOffer;
            tur.isWheel = _TurnamentData[i].isWheel;
            tur.BuyIndex = _TurnamentData[i].BuyIndex;
            tur.BonuseWheel = _TurnamentData[i].BonuseWheel;
            tur.BonuseWheelIndex = _TurnamentData[i].BonuseWheelIndex;
            tur.BonuseWheelTexture = _TurnamentData[i].BonuseWheelTexture;
            tur.BonuseWheelText = _TurnamentData[i].BonuseWheelText;
            tur.NoClose = _TurnamentData[i].NoClose;
            tur.ShowShopPrice = _TurnamentData[i].ShowShopPrice;
            tur.CostGold = _TurnamentData[i].CostGold;
            tur.CostCrystall = _TurnamentData[i].CostCrystall;
            tur.CostReal = _TurnamentData[i].CostReal;
            tur.AlreadyShowed = _TurnamentData[i].AlreadyShowed;
            tur.Text1 = _TurnamentData[i].Text1;
            tur.Text2 = _TurnamentData[i].Text2;
            tur.Text3 = _TurnamentData[i].Text3;
            tur.Text4 = _TurnamentData[i].Text4;
            tur.BtnYes = _TurnamentData[i].BtnYes;
            tur.BtnNo = _TurnamentData[i].BtnNo;
            tur.BtnDone = _TurnamentData[i].BtnDone;

            // tur keeps the list's existing Tracks array, and the loop below replaces its elements
            // in place. The rebuilt tracks are therefore visible through tur when it is written
            // back.
            tur.Tracks = _TurnamentData[i].Tracks;
            tur._soon = _TurnamentData[i]._soon;

            for (int j = 0; j < _TurnamentData[i].Tracks.Length; j++)
            {
                TrackData tau;
                tau = new TrackData();

                tau.Name = _TurnamentData[i].Tracks[j].Name;
                tau._itemTexture = _TurnamentData[i].Tracks[j]._itemTexture;
                tau._trackName = _TurnamentData[i].Tracks[j]._trackName;
                tau._itemNameRu = _TurnamentData[i].Tracks[j]._itemNameRu;
                tau._itemNameEn = _TurnamentData[i].Tracks[j]._itemNameEn;
                tau._itemDesc = _TurnamentData[i].Tracks[j]._itemDesc;
                // Opened state, finishing position, position time and current salto count come
                // from prefs. The remaining TrackData fields are copied from the inspector data,
                // so a field added to TrackData must be copied here too.
                tau._itemOpened = _arrayOpen[j];
                tau._itemCost = _TurnamentData[i].Tracks[j]._itemCost;
                tau._itemLevel = _TurnamentData[i].Tracks[j]._itemLevel;
                tau._itemMedal = _TurnamentData[i].Tracks[j]._itemMedal;
                tau._itemLevelCount = _TurnamentData[i].Tracks[j]._itemLevelCount;
                tau._itemLevelPosition = _arrayPosition[j];

                tau._itemPositionTime = _arrayPositionTime[j];

                tau._itemSalto = _TurnamentData[i].Tracks[j]._itemSalto;
                tau._itemCurSalto = _arrayCurCountTrack[j];
                tau._itemBronzeTime = _TurnamentData[i].Tracks[j]._itemBronzeTime;
                tau._itemSilverTime = _TurnamentData[i].Tracks[j]._itemSilverTime;
                tau._itemGoldTime = _TurnamentData[i].Tracks[j]._itemGoldTime;

                tau.isWheel = _TurnamentData[i].Tracks[j].isWheel;
                tau.BuyIndex = _TurnamentData[i].Tracks[j].BuyIndex;
                tau.BonuseWheel = _TurnamentData[i].Tracks[j].BonuseWheel;
                tau.BonuseWheelIndex = _TurnamentData[i].Tracks[j].BonuseWheelIndex;
                tau.BonuseWheelTexture = _TurnamentData[i].Tracks[j].BonuseWheelTexture;
                tau.BonuseWheelText = _TurnamentData[i].Tracks[j].BonuseWheelText;
                tau.NoClose = _TurnamentData[i].Tracks[j].NoClose;
                tau.ShowShopPrice = _TurnamentData[i].Tracks[j].ShowShopPrice;
                tau.LooseCount = _TurnamentData[i].Tracks[j].LooseCount;
                tau.CostGold = _TurnamentData[i].Tracks[j].CostGold;
                tau.CostCrystall = _TurnamentData[i].Tracks[j].CostCrystall;
                tau.CostReal = _TurnamentData[i].Tracks[j].CostReal;
                tau.AlreadyShowed = _TurnamentData[i].Tracks[j].AlreadyShowed;
                tau.Text1 = _TurnamentData[i].Tracks[j].Text1;
                tau.Text2 = _TurnamentData[i].Tracks[j].Text2;
                tau.Text3 = _TurnamentData[i].Tracks[j].Text3;
                tau.Text4 = _TurnamentData[i].Tracks[j].Text4;
                tau.BtnYes = _TurnamentData[i].Tracks[j].BtnYes;
                tau.BtnNo = _TurnamentData[i].Tracks[j].BtnNo;
                tau.BtnDone = _TurnamentData[i].Tracks[j].BtnDone;

                tau.respEnabled = _TurnamentData[i].Tracks[j].respEnabled;
                tau.respPosition = _TurnamentData[i].Tracks[j].respPosition;
                tau.respFirstPrice = _TurnamentData[i].Tracks[j].respFirstPrice;
                tau.respPriseSteps = _TurnamentData[i].Tracks[j].respPriseSteps;
                tau.respFirstTime = _TurnamentData[i].Tracks[j].respFirstTime;
                tau.respTimeSteps = _TurnamentData[i].Tracks[j].respTimeSteps;

                // Each reward struct keeps its inspector Name but takes its gold and medal amounts
                // from the stored arrays.
                tau._GoldStatusData = new GoldStatusData()
                {
                    Name = _TurnamentData[i].Tracks[j]._GoldStatusData.Name,
                    _Gold = _arrayGToSzGold[j],
                    _Medal = _arrayGToSzMedal[j],
                };
                tau._SilverStatusData = new SilverStatusData()
                {
                    Name = _TurnamentData[i].Tracks[j]._SilverStatusData.Name,
                    _Gold = _arrayGToSarGold[j],
                    _Medal = _arrayGToSarMedal[j],
                };
                tau._BronzeStatusData = new BronzeStatusData()
                {
                    Name = _TurnamentData[i].Tracks[j]._BronzeStatusData.Name,
                    _Gold = _arrayGToBronGold[j],
                    _Medal = _arrayGToBronMedal[j],
                };
                // Writing into the array element replaces the track struct directly, because
                // arrays, unlike lists, expose their elements as variables.
                _TurnamentData[i].Tracks[j] = tau;
            }
            _TurnamentData[i] = tur;
        }
    }

    /// <summary>
    /// This copies tournament _num into a fresh struct and saves all tournament data.
    /// </summary>
    public void SetGameData(int _num)
    {
        // Every TurnamentData field is copied unchanged, so the struct written back equals the one
        // read. The net effect is saving the current list, including track edits that callers made
        // through the shared Tracks array.
        TurnamentData tur;
        tur = new TurnamentData();
        tur.Name = _TurnamentData[_num].Name;
        tur._itemTextureRu = _TurnamentData[_num]._itemTextureRu;
        tur._itemTexture = _TurnamentData[_num]._itemTexture;
        tur._itemNameRu = _TurnamentData[_num]._itemNameRu;
        tur._itemNameEn = _TurnamentData[_num]._itemNameEn;
        tur._itemID = _TurnamentData[_num]._itemID;
        tur._itemDesc = _TurnamentData[_num]._itemDesc;
        tur._itemOpened = _TurnamentData[_num]._itemOpened;
        tur._itemBought = _TurnamentData[_num]._itemBought;
        tur._itemCost = _TurnamentData[_num]._itemCost;
        tur._itemLevel = _TurnamentData[_num]._itemLevel;
        tur._itemMedal = _TurnamentData[_num]._itemMedal;
        tur._itemLevelCount = _TurnamentData[_num]._itemLevelCount;

        tur._itemGoldBonuseCrystal = _TurnamentData[_num]._itemGoldBonuseCrystal;
        tur._itemSilverBonuseCrystal = _TurnamentData[_num]._itemSilverBonuseCrystal;
        tur._itemBronzeBonuseCrystal = _TurnamentData[_num]._itemBronzeBonuseCrystal;
        tur._itemGoldBonuseGold = _TurnamentData[_num]._itemGoldBonuseGold;
        tur._itemSilverlBonuse = _TurnamentData[_num]._itemSilverlBonuse;
        tur._itemBronseBonuse = _TurnamentData[_num]._itemBronseBonuse;

        tur.isOffer = _TurnamentData[_num].isOffer;
        tur.isWheel = _TurnamentData[_num].isWheel;
        tur.BuyIndex = _TurnamentData[_num].BuyIndex;
        tur.BonuseWheel = _TurnamentData[_num].BonuseWheel;
        tur.BonuseWheelIndex = _TurnamentData[_num].BonuseWheelIndex;
        tur.BonuseWheelTexture = _TurnamentData[_num].BonuseWheelTexture;
        tur.BonuseWheelText = _TurnamentData[_num].BonuseWheelText;
        tur.NoClose = _TurnamentData[_num].NoClose;
        tur.ShowShopPrice = _TurnamentData[_num].ShowShopPrice;
        tur.CostGold = _TurnamentData[_num].CostGold;
        tur.CostCrystall = _TurnamentData[_num].CostCrystall;
        tur.CostReal = _TurnamentData[_num].CostReal;
        tur.AlreadyShowed = _TurnamentData[_num].AlreadyShowed;
        tur.Text1 = _TurnamentData[_num].Text1;
        tur.Text2 = _TurnamentData[_num].Text2;
        tur.Text3 = _TurnamentData[_num].Text3;
        tur.Text4 = _TurnamentData[_num].Text4;
        tur.BtnYes = _TurnamentData[_num].BtnYes;
        tur.BtnNo = _TurnamentData[_num].BtnNo;
        tur.BtnDone = _TurnamentData[_num].BtnDone;

        tur.Tracks = _TurnamentData[_num].Tracks;
        tur._soon = _TurnamentData[_num]._soon;

        _TurnamentData[_num] = tur;
        SetDataTour();
    }

    int SetDataWeek(string day)
    {
        // Maps English DayOfWeek names to 1 for Monday up to 7 for Sunday; any other string gives
        // 0. DayOfWeek.ToString returns the enum name, so the mapping does not depend on device
        // culture. Example: Sunday becomes 7, whereas the enum's own value for Sunday is 0.
        int _day = 0;
        switch (day)
        {
            case "Monday":
                _day = 1;
                break;
            case "Tuesday":
                _day = 2;
                break;
            case "Wednesday":
                _day = 3;
                break;
            case "Thursday":
                _day = 4;
                break;
            case "Friday":
                _day = 5;
                break;
            case "Saturday":
                _day = 6;
                break;
            case "Sunday":
                _day = 7;
                break;
        }
        return _day;
    }

    public void LoadDataCoins()
    {
        // Reads the clock once so that every slot is compared against the same moment.
        DateTime _curTimer = DateTime.Now;

        // Each slot goes through up to five steps, each of which may replace its struct: refresh a
        // non-sale slot, swap a sale slot to the offer it points at, swap to the slot's starting
        // offer, follow a bought offer to its successor, and reset a bought offer marked
        // _itemReplace. Later steps check _CoinsData[i] after earlier steps may have replaced it,
        // so they see those results.
        for (int i = 0; i < _CoinsData.Count; i++)
        {
            CoinsData cd;
            cd = new CoinsData();

            // Set only when a bought offer's successor was placed in the slot; otherwise step four
            // falls back to the starting offer.
            bool SetCoinsIn = false;

            int thisDay = SetDataWeek(DateTime.Now.DayOfWeek.ToString());
            // TimeDataCreate ignores its day arguments, so every window starts today at the stored
            // hour and minute. Example: a start of 10:30 with 2 hours 15 minutes gives 10:30 to
            // 12:45 today. A window running past midnight ends tomorrow but still starts today, so
            // shortly after midnight the current time is before its start.
            DateTime _startTime = TimeDataCreate(thisDay, _CoinsData[i]._itemStartDay, _CoinsData[i]._itemStartHour, _CoinsData[i]._itemStartMinute);
            DateTime _endTime = TimeDataEndV2(_startTime, _CoinsData[i]._itemHours, _CoinsData[i]._itemMinute);
            // Captured before any replacement, so the sale swap below uses the index the slot had
            // on entry.
            int numInCoinsThis = _CoinsData[i]._numInCoinsThis;
            if (_curTimer >= _startTime && _curTimer <= _endTime)
            {
                // A slot without _itemSales is refreshed from its own data.
                if (!_CoinsData[i]._itemSales)
                {
                    // Every CoinsData field is copied, so the struct written back equals the
                    // original.
                    cd.Name = _CoinsData[i].Name;
                    cd._itemTexture = _CoinsData[i]._itemTexture;
                    cd._itemTextureVertical = _CoinsData[i]._itemTextureVertical;
                    cd._itemNameRu = _CoinsData[i]._itemNameRu;
                    cd._itemNameEn = _CoinsData[i]._itemNameEn;
                    cd._itemID = _CoinsData[i]._itemID;
                    cd._itemCostGold = _CoinsData[i]._itemCostGold;
                    cd._itemCostCrystal = _CoinsData[i]._itemCostCrystal;
                    cd._itemCostReal = _CoinsData[i]._itemCostReal;
                    cd._itemCost = _CoinsData[i]._itemCost;
                    cd._itemLevel = _CoinsData[i]._itemLevel;
                    cd._itemPurchase = _CoinsData[i]._itemPurchase;
                    cd._ifBonuse = _CoinsData[i]._ifBonuse;
                    cd._BonuseProcent = _CoinsData[i]._BonuseProcent;
                    cd._ifMedal = _CoinsData[i]._ifMedal;
                    cd._ifGold = _CoinsData[i]._ifGold;
                    cd._itemSales = _CoinsData[i]._itemSales;
                    cd._itemIsSalers = _CoinsData[i]._itemIsSalers;
                    cd._itemBuy = _CoinsData[i]._itemBuy;
                    cd._itemDelete = _CoinsData[i]._itemDelete;
                    cd._itemStartDay = _CoinsData[i]._itemStartDay;
                    cd._itemStartHour = _CoinsData[i]._itemStartHour;
                    cd._itemStartMinute = _CoinsData[i]._itemStartMinute;
                    cd._numOfNextSales = _CoinsData[i]._numOfNextSales;
                    cd._itemHours = _CoinsData[i]._itemHours;
                    cd._itemMinute = _CoinsData[i]._itemMinute;
                    cd._itemRearm = _CoinsData[i]._itemRearm;
                    cd._numInCoinsThis = _CoinsData[i]._numInCoinsThis;
                    _CoinsData[i] = cd;
                }
            }
            if (_curTimer >= _startTime && _curTimer <= _endTime)
            {
                if (_CoinsData[i]._itemSales)
                {
                    // The fields that CoinsUpData lacks or that are not copied here keep the
                    // defaults of a fresh struct: the vertical texture stays null, _ifGold and
                    // _itemBuy stay false, and _itemMinute stays 0.
                    cd.Name = _CoinsUpData[numInCoinsThis].Name;
                    cd._itemTexture = _CoinsUpData[numInCoinsThis]._itemTexture;
                    cd._itemNameRu = _CoinsUpData[numInCoinsThis]._itemNameRu;
                    cd._itemNameEn = _CoinsUpData[numInCoinsThis]._itemNameEn;
                    cd._itemID = _CoinsUpData[numInCoinsThis]._itemID;
                    cd._itemCostGold = _CoinsUpData[numInCoinsThis]._itemCostGold;
                    cd._itemCostCrystal = _CoinsUpData[numInCoinsThis]._itemCostCrystal;
                    cd._itemCostReal = _CoinsUpData[numInCoinsThis]._itemCostReal;
                    cd._itemCost = _CoinsUpData[numInCoinsThis]._itemCost;
                    cd._itemLevel = _CoinsUpData[numInCoinsThis]._itemLevel;
                    cd._itemPurchase = _CoinsUpData[numInCoinsThis]._itemPurchase;
                    cd._ifBonuse = _CoinsUpData[numInCoinsThis]._ifBonuse;
                    cd._BonuseProcent = _CoinsUpData[numInCoinsThis]._BonuseProcent;
                    cd._ifMedal = _CoinsUpData[numInCoinsThis]._ifMedal;
                    cd._itemSales = _CoinsUpData[numInCoinsThis]._itemSales;
                    cd._itemIsSalers = _CoinsUpData[numInCoinsThis]._itemIsSalers;
                    cd._itemDelete = _CoinsUpData[numInCoinsThis]._itemDelete;
                    cd._itemStartDay = _CoinsUpData[numInCoinsThis]._itemStartDay;
                    cd._itemStartHour = _CoinsUpData[numInCoinsThis]._itemStartHour;
                    cd._itemStartMinute = _CoinsUpData[numInCoinsThis]._itemStartMinute;
                    cd._numOfNextSales = _CoinsUpData[numInCoinsThis]._numOfNextSales;
                    cd._itemHours = _CoinsUpData[numInCoinsThis]._itemHours;
                    cd._itemRearm = _CoinsUpData[numInCoinsThis]._itemRearm;
                    cd._numInCoinsThis = _CoinsUpData[numInCoinsThis]._numInCoinsThis;
                    _CoinsData[i] = cd;
                }
            }
            // Step three: the slot's starting offer from _coinsStartItem defines a second window.
            // When the slot is still a sale and that window covers now, the starting offer
            // replaces whatever step two placed.
            int numss = _coinsStartItem[i];
            _startTime = TimeDataCreate(thisDay, _CoinsUpData[numss]._itemStartDay, _CoinsUpData[numss]._itemStartHour, _CoinsUpData[numss]._itemStartMinute);
            _endTime = TimeDataEndV2(_startTime, _CoinsUpData[numss]._itemHours, _CoinsUpData[numss]._itemMinute);
            if (_curTimer >= _startTime && _curTimer <= _endTime)
            {
                if (_CoinsData[i]._itemSales)
                {
                    cd.Name = _CoinsUpData[numss].Name;
                    cd._itemTexture = _CoinsUpData[numss]._itemTexture;
                    cd._itemNameRu = _CoinsUpData[numss]._itemNameRu;
                    cd._itemNameEn = _CoinsUpData[numss]._itemNameEn;
                    cd._itemID = _CoinsUpData[numss]._itemID;
                    cd._itemCostGold = _CoinsUpData[numss]._itemCostGold;
                    cd._itemCostCrystal = _CoinsUpData[numss]._itemCostCrystal;
                    cd._itemCostReal = _CoinsUpData[numss]._itemCostReal;
                    cd._itemCost = _CoinsUpData[numss]._itemCost;
                    cd._itemLevel = _CoinsUpData[numss]._itemLevel;
                    cd._itemPurchase = _CoinsUpData[numss]._itemPurchase;
                    cd._ifBonuse = _CoinsUpData[numss]._ifBonuse;
                    cd._BonuseProcent = _CoinsUpData[numss]._BonuseProcent;
                    cd._ifMedal = _CoinsUpData[numss]._ifMedal;
                    cd._itemSales = _CoinsUpData[numss]._itemSales;
                    cd._itemIsSalers = _CoinsUpData[numss]._itemIsSalers;
                    cd._itemDelete = _CoinsUpData[numss]._itemDelete;
                    cd._itemStartDay = _CoinsUpData[numss]._itemStartDay;
                    cd._itemStartHour = _CoinsUpData[numss]._itemStartHour;
                    cd._itemStartMinute = _CoinsUpData[numss]._itemStartMinute;
                    cd._numOfNextSales = _CoinsUpData[numss]._numOfNextSales;
                    cd._itemHours = _CoinsUpData[numss]._itemHours;
                    cd._itemRearm = _CoinsUpData[numss]._itemRearm;
                    cd._numInCoinsThis = _CoinsUpData[numss]._numInCoinsThis;

                    _CoinsData[i] = cd;
                }
            }

            // Step four: SetDataCoinsBuy stores "buy" under the offer's _itemID as text, so an
            // offer bought earlier moves the slot to its _numOfNextSales successor. The window
            // starts today at the stored purchase hour and minute and lasts as long as the
            // successor offer. Example: a purchase at 14:03 is stored as 14:01; with a one-hour
            // successor the window is 14:01 to 15:01, so at 14:30 the slot shows the successor.
            if (PlayerPrefs.GetString(_CoinsUpData[numss]._itemID.ToString()) == "buy")
            {
                int day = thisDay;
                int dayStart = PlayerPrefs.GetInt(_CoinsUpData[numss]._itemID.ToString() + "Day");
                int hours = PlayerPrefs.GetInt(_CoinsUpData[numss]._itemID.ToString() + "Hours");
                int min = PlayerPrefs.GetInt(_CoinsUpData[numss]._itemID.ToString() + "Minute");
                _startTime = TimeDataCreate(day, dayStart, hours, min);

                // numss now indexes the successor, so the print and the checks below read the
                // successor's fields and purchase flag.
                numss = _CoinsUpData[numss]._numOfNextSales;
                _endTime = TimeDataEndV2(_startTime, _CoinsUpData[numss]._itemHours, _CoinsUpData[numss]._itemMinute);

                print(_startTime + "__" + _endTime + "_" + PlayerPrefs.GetInt(_CoinsUpData[numss]._itemID.ToString() + "Day") + "_" +
                    _CoinsUpData[numss]._itemHours + " " + _CoinsUpData[numss]._itemMinute);
                if (_curTimer >= _startTime && _curTimer <= _endTime)
                {
                    if (_CoinsData[i]._itemSales)
                    {
                        print("Unik:(" + numss + ")" + PlayerPrefs.GetString(_CoinsUpData[numss]._itemID.ToString()) + "_" + _CoinsUpData[numss]._itemID.ToString());
                        cd.Name = _CoinsUpData[numss].Name;
                        cd._itemTexture = _CoinsUpData[numss]._itemTexture;
                        cd._itemNameRu = _CoinsUpData[numss]._itemNameRu;
                        cd._itemNameEn = _CoinsUpData[numss]._itemNameEn;
                        cd._itemID = _CoinsUpData[numss]._itemID;
                        cd._itemCostGold = _CoinsUpData[numss]._itemCostGold;
                        cd._itemCostCrystal = _CoinsUpData[numss]._itemCostCrystal;
                        cd._itemCostReal = _CoinsUpData[numss]._itemCostReal;
                        cd._itemCost = _CoinsUpData[numss]._itemCost;
                        cd._itemLevel = _CoinsUpData[numss]._itemLevel;
                        cd._itemPurchase = _CoinsUpData[numss]._itemPurchase;
                        cd._ifBonuse = _CoinsUpData[numss]._ifBonuse;
                        cd._BonuseProcent = _CoinsUpData[numss]._BonuseProcent;
                        cd._ifMedal = _CoinsUpData[numss]._ifMedal;
                        cd._itemSales = _CoinsUpData[numss]._itemSales;
                        cd._itemIsSalers = _CoinsUpData[numss]._itemIsSalers;
                        cd._itemDelete = _CoinsUpData[numss]._itemDelete;
                        cd._itemStartDay = _CoinsUpData[numss]._itemStartDay;
                        cd._itemStartHour = _CoinsUpData[numss]._itemStartHour;
                        cd._itemStartMinute = _CoinsUpData[numss]._itemStartMinute;
                        cd._numOfNextSales = _CoinsUpData[numss]._numOfNextSales;
                        cd._itemHours = _CoinsUpData[numss]._itemHours;
                        cd._itemRearm = _CoinsUpData[numss]._itemRearm;
                        cd._numInCoinsThis = _CoinsUpData[numss]._numInCoinsThis;
                        _CoinsData[i] = cd;

                        SetCoinsIn = true;
                    }
                }
                // Outside the successor's window, numss returns to the starting offer, so step
                // five tests that offer's purchase flag.
                if (!SetCoinsIn)
                {
                    numss = _coinsStartItem[i];
                }
            }

            // Step five: a bought offer with _itemReplace clears its own flag and that of the
            // entry just before it in _CoinsUpData to "false", so numss must be at least 1 here.
            // The slot then returns to the starting offer if now lies inside the window last
            // computed above.
            if (PlayerPrefs.GetString(_CoinsUpData[numss]._itemID.ToString()) == "buy")
            {
                if (_CoinsUpData[numss]._itemReplace)
                {
                    PlayerPrefs.SetString(_CoinsUpData[numss]._itemID.ToString(), "false");
                    PlayerPrefs.SetString(_CoinsUpData[numss - 1]._itemID.ToString(), "false");
                    numss = _coinsStartItem[i];

                    if (_curTimer >= _startTime && _curTimer <= _endTime)
                    {
                        if (_CoinsData[i]._itemSales)
                        {
                            cd.Name = _CoinsUpData[numss].Name;
                            cd._itemTexture = _CoinsUpData[numss]._itemTexture;
                            cd._itemNameRu = _CoinsUpData[numss]._itemNameRu;
                            cd._itemNameEn = _CoinsUpData[numss]._itemNameEn;
                            cd._itemID = _CoinsUpData[numss]._itemID;
                            cd._itemCostGold = _CoinsUpData[numss]._itemCostGold;
                            cd._itemCostCrystal = _CoinsUpData[numss]._itemCostCrystal;
                            cd._itemCostReal = _CoinsUpData[numss]._itemCostReal;
                            cd._itemCost = _CoinsUpData[numss]._itemCost;
                            cd._itemLevel = _CoinsUpData[numss]._itemLevel;
                            cd._itemPurchase = _CoinsUpData[numss]._itemPurchase;
                            cd._ifBonuse = _CoinsUpData[numss]._ifBonuse;
                            cd._BonuseProcent = _CoinsUpData[numss]._BonuseProcent;
                            cd._ifMedal = _CoinsUpData[numss]._ifMedal;
                            cd._itemSales = _CoinsUpData[numss]._itemSales;
                            cd._itemIsSalers = _CoinsUpData[numss]._itemIsSalers;
                            cd._itemDelete = _CoinsUpData[numss]._itemDelete;
                            cd._itemStartDay = _CoinsUpData[numss]._itemStartDay;
                            cd._itemStartHour = _CoinsUpData[numss]._itemStartHour;
                            cd._itemStartMinute = _CoinsUpData[numss]._itemStartMinute;
                            cd._numOfNextSales = _CoinsUpData[numss]._numOfNextSales;
                            cd._itemHours = _CoinsUpData[numss]._itemHours;
                            cd._itemRearm = _CoinsUpData[numss]._itemRearm;
                            cd._numInCoinsThis = _CoinsUpData[numss]._numInCoinsThis;
                            _CoinsData[i] = cd;
                        }
                    }
                }
            }
        }
    }

    public void SetDataCoinsBuy(int _num)
    {
        // Records a purchase under _num as text. LoadDataCoins looks the flag up by the offer's
        // _itemID, so callers pass that ID. The stored time is two minutes before now, so the
        // window LoadDataCoins builds from it starts before the moment of purchase. Example: a
        // purchase at 10:05 stores hour 10 and minute 3.
        DateTime buyTime = DateTime.Now.AddMinutes(-2);
        PlayerPrefs.SetString(_num.ToString(), "buy");
        // The day is stored too, but TimeDataCreate ignores it when LoadDataCoins rebuilds the
        // window.
        PlayerPrefs.SetInt(_num.ToString() + "Day", buyTime.Day);
        PlayerPrefs.SetInt(_num.ToString() + "Hours", buyTime.Hour);
        PlayerPrefs.SetInt(_num.ToString() + "Minute", buyTime.Minute);

        print(DateTime.Now.Minute);
    }

    DateTime TimeDataCreate(int day, int dayStart, int hour, int minute)
    {
        DateTime timerSales = new DateTime();
        timerSales = DateTime.Now;
        // The day and dayStart arguments are not used; the result is today's date at hour:minute
        // with zero seconds. The DateTime constructor throws ArgumentOutOfRangeException unless
        // hour is 0–23 and minute is 0–59.
        timerSales = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, 0);
        return timerSales;
    }

    DateTime TimeDataEnd(int day, int dayEnd, int hour, int minute)
    {
        DateTime timerSales = new DateTime();
        timerSales = DateTime.Now;
        if (dayEnd - day > 0)
        {
            timerSales = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day + (dayEnd - day), hour, minute, 0);
        }
        else if (dayEnd - day < 0)
        {
            timerSales = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day - (day - dayEnd), hour, minute, 0);
        }
        else if (dayEnd - day == 0)
        {
            timerSales = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, 0);
        }
        return timerSales;
    }

    DateTime TimeDataEndV2(DateTime dt, int hour, int minute)
    {
        DateTime timerSales = new DateTime();
        timerSales = dt;
        // Adds the duration in two steps. AddHours and AddMinutes return new values and carry into
        // the next day, so 23:30 plus 1 hour 45 minutes gives 01:15 the next day. Negative values
        // move the time earlier.
        timerSales = timerSales.AddHours(hour);
        timerSales = timerSales.AddMinutes(minute);

        return timerSales;
    }

    public List<CoinsData> GetRequiredOrderGold(int RequiredGold)
    {
        // Returns null for a negative request or when the player already holds enough gold.
        // Otherwise DiffMoney is the shortfall: needing 1000 while holding 100 gives 900.
        if (RequiredGold < 0)
        {
            return null;
        }
        int DiffMoney = RequiredGold - MyGold;
        if (DiffMoney <= 0)
        {
            return null;
        }

        List<CoinsData> ret = new List<CoinsData>();
        CoinsData needed, closest;

        closest = new CoinsData();

        // closest becomes the gold pack with the highest _itemCost. Only entries that are not
        // medal packs and whose _itemPurchase equals the empty string count; a null _itemPurchase
        // is not equal to string.Empty and is skipped. closest is used whenever no single pack
        // covers the rest.
        foreach (CoinsData shopOption in _CoinsData)
        {
            if (!shopOption._ifMedal && shopOption._itemPurchase == string.Empty && closest._itemCost < shopOption._itemCost)
            {
                closest = shopOption;
            }
        }

        float combinedShopGetMoney = 0;
        // Each pass adds the first eligible pack, in list order, whose _itemCost covers the
        // remaining gap, or closest when none does, then re-sums the whole list. Example: a gap of
        // 900 and packs worth 200 and 500 in that order. Pass one finds no match and adds 500;
        // pass two needs 400 and adds 500 again; the sum of 1000 ends the loop. The loop ends only
        // once the sum reaches the gap, so it relies on eligible packs with a positive cost.
        do
        {
            needed = new CoinsData();

            foreach (CoinsData shopOption in _CoinsData)
            {
                if (shopOption._ifMedal || shopOption._itemPurchase != string.Empty)
                {
                    continue;
                }
                if (shopOption._itemCost >= DiffMoney - combinedShopGetMoney)
                {
                    needed = shopOption;
                    break;
                }
            }

            // An _itemCost of 0 means the search found nothing, since any match costs at least the
            // positive remaining gap.
            if (needed._itemCost == 0)
            {
                needed = closest;
            }

            ret.Add(needed);
            combinedShopGetMoney = 0;
            foreach (CoinsData cd in ret)
            {
                combinedShopGetMoney += cd._itemCost;
            }
        }
        while (combinedShopGetMoney < DiffMoney);


        // Adds up the crystal prices of the chosen gold packs. When they exceed the current
        // brilliants, crystal packs covering that difference are appended, so the returned list
        // can mix both kinds.
        float combinedShopPrice = 0;

        foreach (CoinsData cd in ret)
        {
            combinedShopPrice += cd._itemCostCrystal;
        }

        if (combinedShopPrice > MyBrilliant)
        {
            List<CoinsData> retInner = GetRequiredOrderCrystall((int)combinedShopPrice);
            if (retInner != null)
            {
                ret.AddRange(retInner);
            }
        }
        return ret;
    }

    public List<CoinsData> GetRequiredOrderCrystall(int RequiredCryss)
    {
        if (RequiredCryss < 0)
        {
            return null;
        }
        // Same greedy selection as the gold version, measured against MyBrilliant, with
        // eligibility reversed. Only entries whose _itemPurchase differs from the empty string
        // count, medal entries and nulls included, and their _itemCost is what fills the gap. Null
        // is returned for a negative request or when there is no shortfall.
        int DiffMoney = RequiredCryss - MyBrilliant;
        if (DiffMoney <= 0)
        {
            return null;
        }

        List<CoinsData> ret = new List<CoinsData>();
        CoinsData needed, closest;

        closest = new CoinsData();

        foreach (CoinsData shopOption in _CoinsData)
        {
            if (shopOption._itemPurchase != string.Empty && closest._itemCost < shopOption._itemCost)
            {
                closest = shopOption;
            }
        }

        float combinedShopGetMoney = 0;

        do
        {
            needed = new CoinsData();

            foreach (CoinsData shopOption in _CoinsData)
            {
                if (shopOption._itemPurchase == string.Empty)
                {
                    continue;
                }
                if (shopOption._itemCost >= DiffMoney - combinedShopGetMoney)
                {
                    needed = shopOption;
                    break;
                }
            }

            if (needed._itemCost == 0)
            {
                needed = closest;
            }

            ret.Add(needed);
            combinedShopGetMoney = 0;
            foreach (CoinsData cd in ret)
            {
                combinedShopGetMoney += cd._itemCost;
            }
        }
        while (combinedShopGetMoney < DiffMoney);

        return ret;
    }

    private void OnApplicationQuit()
    {
        // Stops the background billing service that Start began after initializing the store.
        SoomlaStore.StopIabServiceInBg();
    }

    #region LanguageData

    [Serializable]
    public struct LanguageData
    {
        /// <summary>
        /// Each array groups localized strings for one screen or purpose, and every LangData pairs
        /// a Russian and an English string.
        /// </summary>
        public LangData[] Main;
        public LangData[] Profile;
        public LangData[] Workshop;
        public LangData[] HelpText;
        public LangData[] InfoText;
        public LangData[] HelpButtonText;
        public LangData[] OpenText;
        public LangData[] ValuteData;
    }
    [Serializable]
    public struct LangData
    {
        public string _itemNameRu;
        public string _itemNameEn;
    }
    #endregion

    /// <summary>
    /// TrackData
    /// </summary>
    
    #region TrackData
    [Serializable]
    public struct TrackData
    {
        /// <summary>
        /// SetDataTour and LoadTourData persist only _itemOpened, _itemLevelPosition,
        /// _itemPositionTime, _itemCurSalto and the gold and medal amounts of the three reward
        /// structs. Everything else comes from the inspector on each load.
        /// </summary>
        public string Name;
        // TEXTURE
        public Texture _itemTexture;
        public string _trackName;
        public string _itemNameRu;
        public string _itemNameEn;
        public string _itemDesc;
        public bool _itemOpened;
        public float _itemCost;
        public int _itemLevel;
        public int _itemMedal;
        public int _itemLevelCount;
        public int _itemLevelPosition;
        public float _itemPositionTime;

        [Header("Время трассы")]
        public int _itemSalto;
        public int _itemCurSalto;
        [Header("Время трассы")]
        public float _itemBronzeTime;
        public float _itemSilverTime;
        public float _itemGoldTime;

        [Header("Награда за трассу")]
        public GoldStatusData _GoldStatusData;
        public SilverStatusData _SilverStatusData;
        public BronzeStatusData _BronzeStatusData;

        [Header("Предлагаемый мотоцикл/колёса")]
        public bool isWheel;
        /// <summary>
        /// Range limits the inspector slider to 0–9; code can still assign other values.
        /// </summary>
        [Range(0, 9)]
        public int BuyIndex;

        [Header("Бонусные колёса")]
        public bool BonuseWheel;
        public int BonuseWheelIndex;
        public Texture BonuseWheelTexture;
        [TextArea]
        public string BonuseWheelText;

        [Header("Параметры покупки")]
        public bool NoClose;
        public bool ShowShopPrice;
        public int LooseCount;
        public int CostGold;
        public int CostCrystall;
        public string CostReal;
        public bool AlreadyShowed;
        public string Text1;
        public string Text2;
        public string Text3;
        [TextArea]
        public string Text4;
        public string BtnYes;
        public string BtnNo;
        public string BtnDone;
        [Header("Предлагаемый респаун")]        
        [Space(10)]
        public bool respEnabled;
        /// <summary>
        /// Range keeps the inspector value between 0 and 1.
        /// </summary>
        [Range(0, 1)]
        public float respPosition;
        [Header("Цена и шаг цены")]
        public int respFirstPrice;
        public int respPriseSteps;
        [Header("Бонус времени и шаг времени")]
        public float respFirstTime;
        public float respTimeSteps;
    }
    #endregion

    /// <summary>
    /// StatusData
    /// </summary>

    #region StatusData
    [Serializable]
    public struct GoldStatusData
    {
        /// <summary>
        /// Hidden from the inspector, yet LoadTourData carries it over when rebuilding a track.
        /// </summary>
        [HideInInspector]
        public string Name;
        [Header("Награда за трассу")]
        public int _Gold;
        public int _Medal;
    }

    [Serializable]
    public struct SilverStatusData
    {
        [HideInInspector]
        public string Name;
        [Header("Награда за трассу")]
        public int _Gold;
        public int _Medal;
    }

    [Serializable]
    public struct BronzeStatusData
    {
        [HideInInspector]
        public string Name;
        [Header("Награда за трассу")]
        public int _Gold;
        public int _Medal;
    }
    #endregion

    /// <summary>
    /// Data Wheel
    /// </summary>
    #region WheelData
    [Serializable]
    public struct WheelData
    {
        /// <summary>
        /// The three flags _itemIsMine, _itemBought and _itemHide are persisted under WheelData_
        /// keys, and on reload _itemTourOpen is set to 1 for bought wheels.
        /// </summary>
        public string Name;
        public Texture _itemTexture;
        public Texture _itemTextureVertical;
        public Texture _itemTextureName;
        public string _itemNameRu;
        public string _itemNameEn;
        public bool _itemIsMine;
        public bool _itemBought;
        public bool _itemHide;

        public int _itemWheelNum;
        public int _itemMoto;
        public int _itemWheel;
        public int _itemMedal;


        [Header("ID продукта (никогда не менять)")]
        public int _itemID;
        [Header("Валюты")]
        public float _itemCostGold;
        public float _itemCostCrystal;
        public float _itemCostReal;
        [Header("Характеристика")]
        public int _itemFriction;
        public int _itemSpeed;
        public int _itemLevel;
        [Header("Открывается")]
        public int _itemTourOpen;
        public int _itemLevelOpen;
        public int _itemNum;
        public bool _itemInPack;
        public int _itemNumInPack;

        [Header("Технические данные мотоцикла")]
        public float WheelFriction;
        public float Acceleration;
        public float Dest;

    }
    #endregion

    /// <summary>
    /// Data Pak
    /// </summary>
    #region PaksData
    [Serializable]
    public struct PaksData
    {
        /// <summary>
        /// This class uses only the list's length, to size the PackDataSet and PackOpenSet arrays
        /// written on a fresh save.
        /// </summary>
        public string Name;
        public Texture _itemTexture;
        public Texture _itemTextureVertical;
        public string _itemNameRu;
        public string _itemNameEn;
        public string _itemImageNameRu;
        public string _itemImageNameEn;
        [Header("ID продукта (никогда не менять)")]
        public int _itemID;
        public bool _itemBought;
        public bool _itemCyclical;
        public bool _itemHide;
        [Header("Валюты")]
        public float _itemCostGold;
        public float _itemCostCrystal;
        public float _itemCostReal;
        public float _itemCost;
        [Header("Содержимое")]
        public bool isWheelPack;
        public int _itemMoto;
        public int _itemWheel;
        public int _itemMedal;
        public int _itemGold;
        public int _itemCrystall;
        public int _itemLevel;
        public int _itemNum;
        [Header("Покупка")]
        public string _itemPurchase;
        [Header("Открывается")]
        public int _itemTourOpen;
        public int _itemLevelOpen;
    }
    #endregion

    /// <summary>
    /// Data Bike
    /// </summary>
    #region BikeData
    [Serializable]
    public struct BikeData
    {
        /// <summary>
        /// _itemIsMine, _itemBought, _itemHide and _itemWheel are persisted as Data_ arrays.
        /// SetMineBike copies _itemMotoNum and the tuning block to flat prefs keys.
        /// </summary>
        public string Name;
        public Texture _itemTexture;
        public Texture _itemTextureCustom;
        public Texture _itemTextureVertical;
        public Texture _itemTextureName;

        public string _itemNameRu;
        public string _itemNameEn;
        public bool _itemIsMine;
        public bool _itemBought;
        public bool _itemHide;
        public int _itemWheel;
        [Header("ID продукта (никогда не менять)")]
        public int _itemID;
        [Header("Цены")]
        public float _itemCostGold;
        public float _itemCostCrystal;
        public float _itemCostReal;
        [Header("Цены для инапа")]
        public int _itemOfferGold;

        [Header("Характеристика")]
        [Range(0, 5)]
        public float _itemSpeed;
        [Range(0, 5)]
        public float _itemStrength;
        [Range(0, 5)]
        public float _itemControl;
        [Header("Открывается")]
        public int _itemTourOpen;
        public int _itemLevelOpen;
        public int _itemMedal;
        public int _itemMotoNum;
        public bool _itemInPack;
        public int _itemNumInPack;

        [Header("Технические данные мотоцикла")]
        public float DamperSize;
        public float DamperStiffness;
        public float Acceleration;
        public float MaxSpeed;
        public float BrakingForce;
        public float BackwardAccelerationFactor;
        public float BackwardMaxSpeedFactor;
        public float IsGoundedForceOnSpcae;
        public float VelocityLimit;
        public float AngularVelocityForceForward;
        public float AngularVelocityForceBackward;
        public float WheelFriction;
        public float WheelBounce;
        public float DestFrontWheel;
        public float DestBackWheel;
    }
    #endregion

    /// <summary>
    /// Data Turnament
    /// </summary>
    #region TurnamentData
    [Serializable]
    public struct TurnamentData
    {
        /// <summary>
        /// Only _itemOpened, _itemBought and the per-track progress inside Tracks are persisted.
        /// The field-by-field copies in SetGameBought, LoadTourData and SetGameData carry
        /// everything else over.
        /// </summary>
        public string Name;
        public Texture _itemTexture;
        public Texture _itemTextureRu;
        public string _itemNameRu;
        public string _itemNameEn;
        [Header("ID продукта (никогда не менять)")]
        public int _itemID;
        public string _itemDesc;
        public bool _itemOpened;
        public bool _itemBought;
        public float _itemCost;

        public int _itemLevel;
        public int _itemMedal;
        public int _itemLevelCount;

        [Header("Скоро")]
        public bool _soon;

        [Header("Бонусы")]
        public int _itemGoldBonuseCrystal;
        public int _itemSilverBonuseCrystal;
        public int _itemBronzeBonuseCrystal;
        public int _itemGoldBonuseGold;
        public int _itemSilverlBonuse;
        public int _itemBronseBonuse;

        [Header("Трассы")]
        public TrackData[] Tracks;

        [Space(15)]
        [Header("Предлагаемый мотоцикл/колёса")]
        public bool isOffer;
        public bool isWheel;
        [Range(0, 9)]
        public int BuyIndex;

        [Header("Бонусные колёса")]
        public bool BonuseWheel;
        public int BonuseWheelIndex;
        public Texture BonuseWheelTexture;
        public string BonuseWheelText;

        [Header("Параметры покупки")]
        public bool NoClose;
        public bool ShowShopPrice;
        public int CostGold;
        public int CostCrystall;
        public string CostReal;
        public bool AlreadyShowed;
        public string Text1;
        public string Text2;
        public string Text3;
        [TextArea]
        public string Text4;
        public string BtnYes;
        public string BtnNo;
        public string BtnDone;
    }
    #endregion

    /// <summary>
    /// Data Coins
    /// </summary>
    #region CoinsData

    [Serializable]
    public struct CoinsData
    {
        /// <summary>
        /// Entries with an empty _itemPurchase and _ifMedal false are the gold packs that
        /// GetRequiredOrderGold picks from. Entries with a different _itemPurchase are the crystal
        /// packs for GetRequiredOrderCrystall. In both cases, _itemCost is the amount a pack
        /// contributes toward the shortfall.
        /// </summary>
        public string Name;
        public Texture _itemTexture;
        public Texture _itemTextureVertical;
        public string _itemNameRu;
        public string _itemNameEn;
        [Header("ID продукта (никогда не менять)")]
        public int _itemID;
        [Header("Валюты")]
        public float _itemCostGold;
        public float _itemCostCrystal;
        public float _itemCostReal;
        public float _itemCost;

        public int _itemLevel;
        [Header("Покупка")]
        public string _itemPurchase;
        public bool _ifBonuse;
        public int _BonuseProcent;
        [Header("Если Медаль")]
        public bool _ifMedal;
        [Header("Если Золото")]
        public bool _ifGold;
        [Header("Акция")]
        public bool _itemSales;
        public bool _itemIsSalers;
        public bool _itemBuy;
        public bool _itemDelete;
        [Header("Время Начала")]
        public int _itemStartDay;
        public int _itemStartHour;
        public int _itemStartMinute;
        [Header("Длительность")]
        public int _itemHours;
        public int _itemMinute;
        public bool _itemRearm;
        public int _numOfNextSales;
        /// <summary>
        /// Index into _CoinsUpData used for the sale swap in LoadDataCoins.
        /// </summary>
        public int _numInCoinsThis;
    }
    #endregion

    /// <summary>
    /// Data Coins Up
    /// </summary>
    #region CoinsUpData

    [Serializable]
    public struct CoinsUpData
    {
        /// <summary>
        /// Offers that LoadDataCoins copies into the sale slots of _CoinsData. The text of _itemID
        /// is the key of the purchase flag written by SetDataCoinsBuy.
        /// </summary>
        public string Name;
        public Texture _itemTexture;
        public string _itemNameRu;
        public string _itemNameEn;
        [Header("ID продукта (никогда не менять)")]
        public int _itemID;
        [Header("Валюты")]
        public float _itemCostGold;
        public float _itemCostCrystal;
        public float _itemCostReal;
        public float _itemCost;
        public int _itemLevel;
        public int _itemMedal;
        [Header("Покупка")]
        public string _itemPurchase;
        public bool _ifBonuse;
        public int _BonuseProcent;
        [Header("Если Медаль")]
        public bool _ifMedal;
        [Header("Акция")]
        public bool _itemSales;
        public bool _itemIsSalers;
        public bool _itemBuy;
        public bool _itemDelete;
        [Header("Время Начала")]
        public int _itemStartDay;
        public int _itemStartHour;
        public int _itemStartMinute;
        [Header("Длительность")]
        public int _itemHours;
        public int _itemMinute;
        public bool _itemRearm;
        /// <summary>
        /// When this offer is bought, LoadDataCoins clears its flag and the preceding entry's flag,
        /// returning the slot to its starting offer.
        /// </summary>
        public bool _itemReplace;
        /// <summary>
        /// Index of the successor offer that LoadDataCoins shows after this one is bought.
        /// </summary>
        public int _numOfNextSales;
        public int _numInCoinsThis;
    }
    #endregion
}
