/*
 * Keeps the menu and shop state for a Unity MonoBehaviour: textures, styles, flags and a set of
 * parallel per-item arrays that the GUI reads by index. SetArrayGameData refills those arrays from
 * one catalog of the GameData component, chosen by a key string, and records that key in
 * GameMarketName and GameMarker. LoadSaves must run first, because it finds the GameData component
 * that the other methods dereference, restores the three currency counts and the per-tournament
 * bonus flags from PlayerPrefs, then schedules BonuseNewSet. BonuseNewSet credits a tournament's
 * bonus into the static GameData counts, and MoneyDataSet and BonuseReset write counts and flags
 * back to PlayerPrefs.
 */
using System;
using PlayerIOClient;
using UnityEngine;

public partial class GameGUI : MonoBehaviour
{
	public Texture2D SplashBg;

	public Texture2D StartBg;

	public Texture2D StartLogoTop;

	public Texture2D StartLogoDown;
	
	private int pingTimer;
	
	private float lastMovePvP;
	
	private float offsetProfileYPvP;

	private float lastYPvP;
	
	private bool isPvPMode;

	public bool isInfoCloseTour;
	
	public Texture DeadTex;
	
	public Texture lightWheel;
	
	public Texture lightMoto;
	
	private bool isInfo;

	public Texture infoAfterFirstTraceRu;
	
	public Texture infoAfterFirstTraceEn;
	
	private float StartX = - 1f;
	
	private float LastX = - 1f;
	
	private float lastMove;
	
	private float offsetProfileY;

	private float lastY;

	public static int offsetGUI;
	
	public static int heightGUI;

	public Vector2 testVector;
	
	[Space(15f)]
	private GoogleAnalyticsV3 googleAnalytics;

	public AudioClip[] buttonSound;
	
	public AudioSource ButtonSound;
	
	public GameData _gameData;
	
	public Color Color_One;
	
	public Color Color_Two;
	
	public Color Color_Three;
	
	public Color Color_Four;

	public Font LightFont;
	
	public Font BolthFont;
	
	public Font BlackFont;

	public Texture bg;
	
	public GUISkin skin;
	
	public bool ActiveNavigate;

	public Texture Gold;
	
	public Texture Cristall;
	
	public Texture Company_ico;
	
	public Texture WorkShop_ico;
	
	public Texture Profile_ico;
	
	public Texture Trial_ico;
	
	public Texture Constract_ico;

	public Texture Conbg;
	
	public GUIStyle BackButton;
	
	public GUIStyle ButtonBottom;
	
	public GUIStyle ButtonSettings;
	
	public GUIStyle PageBg;
	
	public GUIStyle PopupBg;
	
	public GUIStyle TransparentPopupBg;
	
	public GUIStyle ClearText;

	public GUIStyle BuyButton;
	
	public GUIStyle Button;
	
	public string menuPosition;

	private bool settingActive;
	
	private bool ticketActive;
	
	private bool saleActive;
	
	private bool downloadActive;
	
	private bool realinapp;
	
	private bool questActive;
	
	private bool saleButton;
	
	private bool concretization;
	
	private int ItemPos;

	public Texture WorkBike;
	
	public Texture WorkWheel;
	
	public Texture BotCristal;
	
	public Texture BotMoto;
	
	public Texture BotSetting;
	
	public Texture BotPaks;

	public GUIStyle Close;
	
	private bool Audio;
	
	public float CaruFinish;
	
	private float pos;
	
	private bool swipe;
	
	public float koef;
	
	private int _GlobalItemPos;
	
	/// <summary>
	/// Number of entries the last main-catalog SetArrayGameData call copied; each _item array that
	/// call allocates has exactly this length, so loops over the current catalog should stop here.
	/// </summary>
	public int _DataLenght;
	
	private Texture[] _itemTexture;
	
	private string[] CodeName;
	
	private string[] _itemName;

	private string[] _itemDesc;

	private string[] _trackName;

	private float[] _itemCost;

	public int[] _itemSpeed;

	public int[] _itemStrength;

	public int[] _itemControl;

	public int[] _itemMotoN;

	public int[] _itemMotoNum;

	private float[] _itemCostGold;
	
	private float[] _itemCostCristal;
	
	private float[] _itemCostReal;
	
	private string[] _itemCostPurchase;
	
	private bool[] _itemIsMine;
	
	private bool[] _itemBought;

	private bool[] _itemInPack;
	
	private int[] _itemNumInPack;
	
	private int[] _itemWheelNum;
	
	private int[] _itemLevel;
	
	private int[] _itemMedal;
	
	private int[] _itemNum;
	
	private int[] _itemWheel;
	
	private int[] _itemFirstPos;
	
	private int[] _itemSecondPos;
	
	private int[] _itemTournament;
	
	private int[] _itemLevelOpen;
	
	private int[] _itemGoldBonuseCrystal;
	
	private int[] _itemSilverBonuseCrystal;
	
	private int[] _itemBronseBonuseCrystal;
	
	private int[] _itemGoldBonuseGold;
	
	private int[] _itemSilverlBonuse;
	
	private int[] _itemBronseBonuse;
	
	private bool[] _itemSales;
	
	private bool[] _itemBuy;
	
	private bool[] _itemIsSalers;
	
	private bool[] _itemDelete;
	
	private int[] _itemDay;
	
	private int[] _itemHour;
	
	private int[] _itemMinute;
	
	private int[] _itemHours;
	
	private bool[] _itemRearm;
	
	private int[] _numInCoinsThis;
	
	private int[] _itemID;
	
	private int[] _itemMoto;
	
	private int _TourNum;
	
	/// <summary>
	/// Both markers are set to the catalog key by SetArrayGameData; the InApp case changes only
	/// GameMarker, so GameMarketName keeps naming the last main catalog while the in-app arrays are
	/// loaded.
	/// </summary>
	private string GameMarketName;
	
	private string GameMarker;
	
	private bool[] _ifBonuse;
	
	private bool[] _ifMedal;
	
	private int[] _BonuseProcent;
	
	/// <summary>
	/// Length of the _In_ arrays, kept apart from _DataLenght so that loading the in-app list
	/// leaves the main shop arrays and their count untouched.
	/// </summary>
	public int _In_DataLenght;
	
	private Texture[] _In_itemTexture;
	
	private string[] _In_itemName;

	private float[] _In_itemCost;
	
	private int[] _In_itemFirstPos;
	
	private int[] _In_itemSecondPos;
	
	public bool TourBonuseSet;
	
	/// <summary>
	/// Filled by LoadSaves from the "PackOpenSet" key in PlayerPrefs.
	/// </summary>
	private bool[] PackOpenSet;
	
	/// <summary>
	/// One flag per tournament index; BonuseNewSet pairs First with the bronze tier, Second with
	/// silver and Third with gold, and a true flag blocks that tier's bonus.
	/// </summary>
	public bool[] BonuseTourFirst;
	
	public bool[] BonuseTourSecond;
	
	public bool[] BonuseTourThird;
	
	private int NumMedal;
	
	private bool TournireBonusBronze;
	
	private bool TournireBonusSilver;
	
	private bool TournireBonusGolden;
	
	private int NumTournire;

	public string[] MainText;
	
	public string[] ProfileLang;
	
	public string[] WorkshopLang;
	
	public string[] HelpText;
	
	public string[] InfoLangText;
	
	public string[] HelpButtonText;
	
	public string[] OpenText;
	
	public string[] ValuteData;
	
	private DateTime dt;
	
	private int _nowWeekDay;
	
	public int _hideEtape;
	
	private bool _Concret;
	
	private bool CommingSoon;
	
	public bool isAskExit;
	
	/// <summary>
	/// Starts at -1, which is not a valid index into any item array.
	/// </summary>
	private int SaleItemBuyingIndex = - 1;
	
	private bool Promo;
	
	public bool BuyMotoOffer;
	
	public int BuyMotoOfferIndex;

	public GUIStyle GreenBtn;
	
	public GUIStyle BlueBtn;
	
	public Texture PazzleBonuce;
	
	public GUIStyle DayliButton;
	
	public Texture DayliBg;
	
	public Texture DayliOld;
	
	public Texture ActionNew;
	
	public GUIStyle ActionButton;
	
	private bool STOCK_WORK;
	
	private bool STOCK_SHOW;
	
	private GameData.StockData STOCK_DATA;
	
	public DateTime LastExit;
	
	private bool Sale;

	public Texture SaleCard;
	
	public Texture SaleTicket;
	
	private float CurrentLoadProgress;
	
	public float LoadProgress;
	
	public int LoadingProgress;

	public GUIStyle NewBlueBtn;
	
	public GUIStyle ConcretGUI_No_Btn;
	
	public GUIStyle ConcretGUI_Yes_Btn;

	
	private string _DataType;
	
	private string _BuyPosition;
	
	private int _TourNumber;
	
	private int _MinuseMoney;

	private float goldUpcount;

	private float medalUpcount;

	private int MotoData;

	private int WheelData;

	private int MedalData;

	private int BuyingPackIndex;

	public GUIStyle _in_app_bg;

	public GUIStyle _white;

	public Texture _clock;

	private int InAppView;

	private bool In_AppSet;
	
	public Texture InvateBg;
	
	public Texture topProfileBg;
	
	public Texture middleProfileBg;
	
	public Texture bottomProfileBg;
	
	public string[] MyFriends;
	
	private int FriendCount;
	
	private int EndFriendPos;
	
	private int FriendPos = 1;
	
	public Texture StyleFirst;
	
	public Texture StyleSecond;

	public GUIStyle SettingBtnOn;
	
	public GUIStyle SettingBtnOff;
	
	public GUIStyle SettingStileSet;
	
	public GUIStyle SettingStileSetBtn;
	
	public GUIStyle HelpBtn;
	
	public GUIStyle FacebookBtn;
	
	public bool MusicSet;
	
	public GUIStyle Ticket_bg;
	
	public Texture Ticket_loader;
	
	public Texture Ticket_bg_down;
	
	public GUIStyle FB_Bg;
	
	public Texture GameName;
	
	public string CommingSoonText;
	
	private bool tracePos;
	
	public string _GlobalPos;

	public Texture MedalBg;
	
	public GUIStyle MedalUp;
	
	public Texture Medal_Bg_Up_Gold;
	
	public Texture Medal_Bg_Up_Silver;
	
	public Texture Medal_Bg_Up_Bronze;

	private Color _hideColor;
	
	private Color _oldColor;
	
	private bool _hide;
	
	private string _hideGlobalPos;
	
	private float _hideKoef;
	
	private float _hideCaruFinish;
	
	private string _hidemenuPosition;
	
	private int _hideGlobalItemPos;
	
	private string _hideNameHide;
	
	public GUIStyle Selected_Btn;
	
	public GUIStyle Gray_Btn;
	
	public Texture _MotoBlockedTexture;

	public float _hidekoef = 1f;

	public float _hideSpeed = 0.05f;

	public float _correct = 1.69f;
	
	[Space(50f)]
	private string _NameHide;
	
	public Texture InAppClock;
	
	public GUIStyle InAppText;
	
	[Header("Идентиикаторы InApp Purchase")]
	public bool LockPurchase;
	
	public float LockPurchaseTime;
	
	public float In_App_Time_Start = 43500f;
	
	public float In_App_Time_End = 1500f;
	
	public string[] _InApp;
	
	public string[] _InAppName;
	
	private string success;
	
	private int successcount;
	
	private int NumPack;
	
	private GameData.CoinsData BuyPosition;
	
	private bool UseBuyPosition;
	
	private string TestSuccessBundle;
	
	private int logoStart = 400;
	
	private int splashEnd = 1000;
	
	private int pingInterval = 25;
	
	private int numTrack = - 1;

	private string nameRoom = "Race Name";

	/// <summary>
	/// Static, so this timer value is shared by every GameGUI instance rather than kept per
	/// component.
	/// </summary>
	private static int splashTimer = 0;
	
	public string lastTooltip = " ";
	
	private int[] _precent = new int[3];
	
	/// <summary>
	/// Rebuilds the shared per-item arrays for one catalog key: "Turnament", "Valute", "Bike",
	/// "Detal", "Packs", "Money" or "InApp"; any other name matches no case and changes nothing.
	/// Each case allocates only the arrays it fills, so arrays it leaves alone keep their length
	/// and contents from an earlier call, and code drawing the current catalog should read only the
	/// arrays that case writes. Names are localized by taking the Ru field on a Russian system
	/// language and the En field otherwise.
	/// </summary>
	void SetArrayGameData(string name)
	{
		// i serves as the loop counter in some cases and, in the filtering cases, as the write
		// position in the compacted arrays.
		int i = 0;
		
		switch (name)
		{
			case "Turnament":
				// Tournaments are copied one to one with no _itemHide filter, so index i here is
				// also the tournament's index in _TurnamentData.
				_DataLenght = _gameData._TurnamentData.Count;
				_itemTexture = new Texture[_DataLenght];
				_itemName = new string[_DataLenght];
				_itemCost = new float[_DataLenght];
				_itemLevel = new int[_DataLenght];
				_itemMedal = new int[_DataLenght];
				_itemGoldBonuseCrystal = new int[_DataLenght];
				_itemSilverBonuseCrystal = new int[_DataLenght];
				_itemBronseBonuseCrystal = new int[_DataLenght];
				_itemGoldBonuseGold = new int[_DataLenght];
				_itemSilverlBonuse = new int[_DataLenght];
				_itemBronseBonuse = new int[_DataLenght];

				for(i = 0; i < _DataLenght; i ++)
				{

					_itemTexture[i] = _gameData._TurnamentData[i]._itemTexture;
					if(Application.systemLanguage.ToString() == "Russian")
					{
						_itemName[i] = _gameData._TurnamentData[i]._itemNameRu;
					}
					else
					{
						_itemName[i] = _gameData._TurnamentData[i]._itemNameEn;
					}
					_itemCost[i] = _gameData._TurnamentData[i]._itemCost;
					_itemLevel[i] = _gameData._TurnamentData[i]._itemLevel;
					_itemMedal[i] = _gameData._TurnamentData[i]._itemMedal;
					
					_itemGoldBonuseCrystal[i] = _gameData._TurnamentData[i]._itemGoldBonuseCrystal; 
					
					_itemSilverBonuseCrystal[i] = _gameData._TurnamentData[i]._itemSilverBonuseCrystal;
					
					_itemBronseBonuseCrystal[i] = _gameData._TurnamentData[i]._itemBronzeBonuseCrystal;
					
					_itemGoldBonuseGold[i] = _gameData._TurnamentData[i]._itemGoldBonuseGold;
					
					_itemSilverlBonuse[i] = _gameData._TurnamentData[i]._itemSilverlBonuse;
					
					_itemBronseBonuse[i] = _gameData._TurnamentData[i]._itemBronseBonuse;

				}

				// Only the last tournament gets a language-specific texture, overriding what the
				// loop stored. This needs at least one tournament: with an empty list _DataLenght
				// - 1 is -1 and the indexing throws.
				if(Application.systemLanguage.ToString() == "Russian")
				{
					_itemTexture[_DataLenght - 1] = _gameData._TurnamentData[_DataLenght - 1]._itemTextureRu;
				}
				else
				{
					_itemTexture[_DataLenght - 1] = _gameData._TurnamentData[_DataLenght - 1]._itemTexture;
				}

				GameMarketName = "Turnament";
				GameMarker = "Turnament";

				break;
			// No arrays are rebuilt for this key; only the two markers change, so the item arrays
			// still hold whichever catalog was loaded before.
			case "Valute":

				GameMarketName = "Valute";
				GameMarker = "Valute";

				break;
			case "Bike":
				// The first pass only counts bikes whose _itemHide is false so the arrays can be
				// sized exactly; the second pass fills them in order. Example: with five bikes
				// where entries 1 and 3 have _itemHide set, _DataLenght becomes 3 and slots 0, 1
				// and 2 take bikes 0, 2 and 4.
				i = 0;
				

				for(int q = 0; q <  _gameData._BikeData.Count; q ++)
				{
					if(!_gameData._BikeData[q]._itemHide)
					{
						i ++;
					}
					else
					{

					}
				}

				_DataLenght = i;
				_itemTexture = new Texture[_DataLenght];
				CodeName = new string[_DataLenght];
				_itemName = new string[_DataLenght];
				_itemCost = new float[_DataLenght];
				_itemSpeed = new int[_DataLenght];
				_itemStrength = new int[_DataLenght];
				_itemControl = new int[_DataLenght];
				_itemMedal = new int[_DataLenght];
				_itemCostGold = new float[_DataLenght];
				_itemCostCristal = new float[_DataLenght];
				_itemTournament = new int[_DataLenght];
				_itemLevelOpen = new int[_DataLenght];
				_itemMotoN = new int[_DataLenght];
				_itemMotoNum = new int[_DataLenght];
				_itemWheel = new int[_DataLenght];
				_itemIsMine = new bool[_DataLenght];
				_itemBought = new bool[_DataLenght];
				_itemInPack = new bool[_DataLenght];
				_itemNumInPack = new int[_DataLenght];

				i = 0;
				for(int q = 0; q <  _gameData._BikeData.Count; q ++)
				{


					if(!_gameData._BikeData[q]._itemHide)
					{
						_itemTexture[i] = _gameData._BikeData[q]._itemTexture;

						if(Application.systemLanguage.ToString() == "Russian")
						{
							_itemName[i] = _gameData._BikeData[q]._itemNameRu;
						}
						else
						{
							_itemName[i] = _gameData._BikeData[q]._itemNameEn;
						}
						CodeName[i] = _gameData._BikeData[q].Name;
						// For bikes _itemCost holds the gold price, the same value stored in
						// _itemCostGold below.
						_itemCost[i] = _gameData._BikeData[q]._itemCostGold;
						_itemMedal[i] = _gameData._BikeData[q]._itemMedal;
						// Stats are rescaled and truncated toward zero by the int cast: speed 3.7
						// becomes 7 (7.4), strength 5 becomes 9 (45 / 5), control 2.2 becomes 4
						// (4.4).
						_itemSpeed[i] = (int)(_gameData._BikeData[q]._itemSpeed * 2f);
						_itemStrength[i] = (int)((_gameData._BikeData[q]._itemStrength * 9f) / 5f);
						_itemControl[i] = (int)(_gameData._BikeData[q]._itemControl * 2f);
						 
						_itemCostGold[i] = _gameData._BikeData[q]._itemCostGold;
						_itemCostCristal[i] = _gameData._BikeData[q]._itemCostCrystal;
						_itemTournament[i] = _gameData._BikeData[q]._itemTourOpen;
						_itemLevelOpen[i] = _gameData._BikeData[q]._itemLevelOpen;
						_itemIsMine[i] = _gameData._BikeData[q]._itemIsMine;

						_itemBought[i] = _gameData._BikeData[q]._itemBought;

						_itemInPack[i] = _gameData._BikeData[q]._itemInPack;
						// Records the bike's position q in the full _BikeData list, since the
						// compacted index i differs from it once any earlier bike is skipped; in
						// the example above _itemMotoN becomes {0, 2, 4}.
						_itemMotoN[i] = q;
						_itemMotoNum[i] = _gameData._BikeData[q]._itemMotoNum;
						_itemNumInPack[i] = _gameData._BikeData[q]._itemNumInPack;
						_itemWheel[i] = _gameData._BikeData[q]._itemWheel;

						i ++;
					}
				}

				GameMarketName = "Bike";
				GameMarker = "Bike";

				break;
			case "Detal":
				// Wheels use the same count-then-fill passes over _WheelData, skipping entries
				// whose _itemHide is set.
				i = 0;
				

				for(int q = 0; q <  _gameData._WheelData.Count; q ++)
				{
					if(!_gameData._WheelData[q]._itemHide)
					{
						i ++;
					}
					else
					{

					}
				}
				_DataLenght = i;
				
				_itemTexture = new Texture[_DataLenght];
				_itemName = new string[_DataLenght];
				_itemCost = new float[_DataLenght];
				_itemSpeed = new int[_DataLenght];
				_itemStrength = new int[_DataLenght];
				_itemLevel = new int[_DataLenght];
				_itemNum = new int[_DataLenght];
				_itemCostGold = new float[_DataLenght];
				_itemCostCristal = new float[_DataLenght];
				_itemTournament = new int[_DataLenght];
				_itemLevelOpen = new int[_DataLenght];
				_itemIsMine = new bool[_DataLenght];
				_itemBought = new bool[_DataLenght];
				_itemInPack = new bool[_DataLenght];
				_itemNumInPack = new int[_DataLenght];
				_itemWheelNum = new int[_DataLenght];

				i = 0;
				for(int q = 0; q < _gameData._WheelData.Count; q ++)
				{

					if(!_gameData._WheelData[q]._itemHide)
					{
						_itemTexture[i] = _gameData._WheelData[q]._itemTexture;
						if(Application.systemLanguage.ToString() == "Russian")
						{
							_itemName[i] = _gameData._WheelData[q]._itemNameRu;
						}
						else
						{
							_itemName[i] = _gameData._WheelData[q]._itemNameEn;
						}
						_itemCost[i] = _gameData._WheelData[q]._itemCostGold;
						// Wheel stats are copied unscaled, and _itemStrength receives the wheel's
						// friction value, so the same array means strength for bikes and friction
						// for wheels.
						_itemSpeed[i] = _gameData._WheelData[q]._itemSpeed;
						_itemStrength[i] = _gameData._WheelData[q]._itemFriction;
						_itemLevel[i] = _gameData._WheelData[q]._itemLevel;
						_itemNum[i] = _gameData._WheelData[q]._itemNum;
						_itemCostGold[i] = _gameData._WheelData[q]._itemCostGold;
						_itemCostCristal[i] = _gameData._WheelData[q]._itemCostCrystal;
						_itemTournament[i] = _gameData._WheelData[q]._itemTourOpen;
						_itemLevelOpen[i] = _gameData._WheelData[q]._itemLevelOpen;
						_itemIsMine[i] = _gameData._WheelData[q]._itemIsMine;
						_itemBought[i] = _gameData._WheelData[q]._itemBought;
						_itemInPack[i] = _gameData._WheelData[q]._itemInPack;
						_itemNumInPack[i] = _gameData._WheelData[q]._itemNumInPack;
						_itemWheelNum[i] = _gameData._WheelData[q]._itemWheelNum;

						i ++;
					}
				}

				GameMarketName = "Detal";
				GameMarker = "Detal";

				break;
			case "Packs":
				// Packs also skip _itemHide entries with a counting pass first; _itemMoto and
				// _itemWheel are filled from the pack data, and _itemCostPurchase takes the pack's
				// purchase string.
				i = 0;
				

				for(int q = 0; q <  _gameData._PaksData.Count; q ++)
				{
					if(!_gameData._PaksData[q]._itemHide)
					{
						i ++;
					}
					else
					{

					}
				}

				_DataLenght = i;

				_itemTexture = new Texture[_DataLenght];
				_itemName = new string[_DataLenght];
				_itemCost = new float[_DataLenght];
				_itemMoto = new int[_DataLenght];
				_itemWheel = new int[_DataLenght];
				_itemMedal = new int[_DataLenght];
				_itemCostPurchase = new string[_DataLenght];
				_itemLevel = new int[_DataLenght];
				_itemNum = new int[_DataLenght];
				_itemTournament = new int[_DataLenght];
				_itemLevelOpen = new int[_DataLenght];
				
				_itemCostGold = new float[_DataLenght];
				_itemCostCristal = new float[_DataLenght];

				i = 0;
				for(int q = 0; q < _gameData._PaksData.Count; q ++)
				{

					if(!_gameData._PaksData[q]._itemHide)
					{
						_itemTexture[i] = _gameData._PaksData[q]._itemTexture;
						if(Application.systemLanguage.ToString() == "Russian")
						{
							_itemName[i] = _gameData._PaksData[q]._itemNameRu;
						}
						else
						{
							_itemName[i] = _gameData._PaksData[q]._itemNameEn;
						}
						_itemCost[i] = _gameData._PaksData[q]._itemCost;
						_itemMoto[i] = _gameData._PaksData[q]._itemMoto;
						_itemWheel[i] = _gameData._PaksData[q]._itemWheel;
						_itemMedal[i] = _gameData._PaksData[q]._itemMedal;
						_itemNum[i] = _gameData._PaksData[q]._itemNum;
						_itemCostPurchase[i] = _gameData._PaksData[q]._itemPurchase;
						_itemLevel[i] = _gameData._PaksData[q]._itemLevel;
						_itemTournament[i] = _gameData._PaksData[q]._itemTourOpen;
						_itemLevelOpen[i] = _gameData._PaksData[q]._itemLevelOpen;
						_itemCostGold[i] = _gameData._PaksData[q]._itemCostGold;
						_itemCostCristal[i] = _gameData._PaksData[q]._itemCostCrystal;

						i ++;
					}
				}

				GameMarketName = "Packs";
				GameMarker = "Packs";

				break;
			case "Money":
				
				// The coin list is reloaded before its Count is read, so the arrays are sized from
				// the refreshed data; entries are copied with no _itemHide filter.
				_gameData.LoadDataCoins();

				_DataLenght = _gameData._CoinsData.Count;
				_itemTexture = new Texture[_DataLenght];
				_itemName = new string[_DataLenght];
				_itemCost = new float[_DataLenght];
				_itemLevel = new int[_DataLenght];
				_itemMedal = new int[_DataLenght];
				_itemCostPurchase = new string[_DataLenght];
				_itemCostGold = new float[_DataLenght];
				_itemCostCristal = new float[_DataLenght];
				_itemCostReal = new float[_DataLenght];
				_ifBonuse = new bool[_DataLenght];
				_ifMedal = new bool[_DataLenght];
				_BonuseProcent = new int[_DataLenght];
				_itemID = new int[_DataLenght];
				_itemSales = new bool[_DataLenght];
				_itemBuy = new bool[_DataLenght];
				_itemIsSalers = new bool[_DataLenght];
				_itemDelete = new bool[_DataLenght];
				_numInCoinsThis = new int[_DataLenght];

				for(i = 0; i< _DataLenght; i ++)
				{
				
					_itemTexture[i] = _gameData._CoinsData[i]._itemTexture;
					if(Application.systemLanguage.ToString() == "Russian")
					{
						_itemName[i] = _gameData._CoinsData[i]._itemNameRu;
					}
					else
					{
						_itemName[i] = _gameData._CoinsData[i]._itemNameEn;
					}
				
					_ifBonuse[i] = _gameData._CoinsData[i]._ifBonuse;
					_ifMedal[i] = _gameData._CoinsData[i]._ifMedal;
					_BonuseProcent[i] = _gameData._CoinsData[i]._BonuseProcent;
					_itemCost[i] = _gameData._CoinsData[i]._itemCost;
					_itemLevel[i] = _gameData._CoinsData[i]._itemLevel;
					_itemCostPurchase[i] = _gameData._CoinsData[i]._itemPurchase;
					_itemID[i] = _gameData._CoinsData[i]._itemID;
					_itemCostGold[i] = _gameData._CoinsData[i]._itemCostGold;
					_itemCostCristal[i] = _gameData._CoinsData[i]._itemCostCrystal;
					_itemCostReal[i] = _gameData._CoinsData[i]._itemCostReal;
					_itemSales[i] = _gameData._CoinsData[i]._itemSales;
					_itemBuy[i] = _gameData._CoinsData[i]._itemBuy;
					_itemIsSalers[i] = _gameData._CoinsData[i]._itemIsSalers;
					_itemDelete[i] = _gameData._CoinsData[i]._itemDelete;
					_numInCoinsThis[i] = _gameData._CoinsData[i]._numInCoinsThis;
				
				}

				GameMarketName = "Money";
				GameMarker = "Money";

				break;

			case "InApp":

				// The in-app list fills its own _In_ arrays and count, leaving the main arrays as
				// they were; names come from the entry's Name field with no language choice.
				_In_DataLenght = _gameData._InAppData.Count;
				_In_itemTexture = new Texture[_In_DataLenght];
				_In_itemName = new string[_In_DataLenght];
				_In_itemCost = new float[_In_DataLenght];
				_In_itemFirstPos = new int[_In_DataLenght];
				_In_itemSecondPos = new int[_In_DataLenght];

				for(i = 0; i < _In_DataLenght; i ++)
				{

					_In_itemTexture[i] = _gameData._InAppData[i]._itemTexture;
					_In_itemName[i] = _gameData._InAppData[i].Name;
					_In_itemCost[i] = _gameData._InAppData[i]._itemCost;
					_In_itemFirstPos[i] = _gameData._InAppData[i]._firstGoto;
					_In_itemSecondPos[i] = _gameData._InAppData[i]._secondGoto;
												
				}

				GameMarker = "InApp";

				break;
		}
	}
	
	public void MoneyDataSet()
	{
		// This persists the in-memory currency counts under the same keys that LoadSaves reads back.
		PlayerPrefs.SetInt("GoldCount", GameData.MyGold);
		PlayerPrefs.SetInt("BrilliantCount", GameData.MyBrilliant);
		PlayerPrefs.SetInt("MedalCount", GameData.MyMedal);
	}
	
	public void SetStatistic(string screen, string action, string hit)
	{
	}
	
	/// <summary>
	/// Reads persisted state into memory; it has to run before SetArrayGameData, BonuseNewSet and
	/// BonuseReset, which use _gameData or the flag arrays it sets.
	/// </summary>
	void LoadSaves()
	{
		// The lookup is by exact object name; if the scene has no object called "GameData", Find
		// returns null and the GetComponent call throws.
		_gameData = GameObject.Find("GameData").GetComponent<GameData>();

		PackOpenSet = new bool[_gameData._PaksData.Count];
		
		PackOpenSet = PlayerPrefsX.GetBoolArray("PackOpenSet");

		SetStatistic("MainMenu", "Opened", "GameMenu");

		// PlayerPrefs.GetString returns an empty string for a missing key, so an empty "MoneySet"
		// marks a first run: all three counts start at zero both in PlayerPrefs and in memory, and
		// the marker is written so later runs take the else branch.
		if(PlayerPrefs.GetString("MoneySet") == null || PlayerPrefs.GetString("MoneySet") == string.Empty)
		{
			PlayerPrefs.SetInt("GoldCount", 0);
			PlayerPrefs.SetInt("BrilliantCount", 0);
			PlayerPrefs.SetInt("MedalCount", 0);
			GameData.MyGold = 0;
			GameData.MyMedal = 0;
			GameData.MyBrilliant = 0;
			PlayerPrefs.SetString("MoneySet", "Set");
		}
		else
		{
			// Later runs read the counts back from the same keys MoneyDataSet writes.
			GameData.MyGold = PlayerPrefs.GetInt("GoldCount");
			GameData.MyBrilliant = PlayerPrefs.GetInt("BrilliantCount");
			GameData.MyMedal = PlayerPrefs.GetInt("MedalCount");
		}
		
		BonuseTourFirst = new bool[_gameData._TurnamentData.Count];
		
		BonuseTourSecond = new bool[_gameData._TurnamentData.Count];
		
		BonuseTourThird = new bool[_gameData._TurnamentData.Count];
		
		// The loaded arrays replace the ones allocated just above. They hold one flag per
		// tournament, false where none was saved, since BonuseNewSet indexes them by tournament
		// number.
		BonuseTourFirst = PlayerPrefsX.GetBoolArray("BonuseTourFirst", false, _gameData._TurnamentData.Count);
		
		BonuseTourSecond = PlayerPrefsX.GetBoolArray("BonuseTourSecond", false, _gameData._TurnamentData.Count);
		
		BonuseTourThird = PlayerPrefsX.GetBoolArray("BonuseTourThird", false, _gameData._TurnamentData.Count);
		
		// This is delayed by 0.4 s rather than called directly, so LoadCurrentSale and the other
		// start-up code run before bonuses are checked.
		Invoke("BonuseNewSet", 0.4f);

		LoadCurrentSale();
	}
	
	/// <summary>
	/// Scans tournaments in index order and pays the first one that has an earned, unclaimed tier,
	/// then stops, so at most one tournament is paid per call. A tier is earned when every track of
	/// the tournament has that tier's _Gold value equal to 0. The currency counts change only in
	/// memory here; MoneyDataSet is what saves them.
	/// </summary>
	public void BonuseNewSet()
	{
		// Bonuses are granted only outside PvP and while the client status is NONE.
		if(!ClientScript.isPvP && ClientScript.status == ClientScript.Status.NONE)
		{
			for(int q = 0; q < _gameData._TurnamentData.Count; q ++)
			{
				// Per-tier counts of tracks whose status _Gold is 0, reset for each tournament.
				// They are floats but hold small whole numbers, so the equality test against
				// Tracks.Length below is exact.
				float BronzeTrackCount = 0;
				
				float SilverTrackCount = 0;
				
				float GoldenTrackCount = 0;
				
				for(int c = 0; c < _gameData._TurnamentData[q].Tracks.Length; c ++)
				{
					if(_gameData._TurnamentData[q].Tracks[c]._BronzeStatusData._Gold == 0)
					{
						BronzeTrackCount += 1;
					}
					if(_gameData._TurnamentData[q].Tracks[c]._SilverStatusData._Gold == 0)
					{
						SilverTrackCount += 1;
					}
					if(_gameData._TurnamentData[q].Tracks[c]._GoldStatusData._Gold == 0)
					{
						GoldenTrackCount += 1;
					}
				}
				
				// Example: a tournament with 4 tracks whose four bronze entries are all 0 and
				// whose BonuseTourFirst flag is false sets TournireBonusBronze; if only 3 are 0,
				// the count 3 differs from 4 and bronze is not granted. A tournament with no
				// tracks has every count 0 equal to length 0, so each unflagged tier qualifies.
				TournireBonusBronze = BronzeTrackCount == _gameData._TurnamentData[q].Tracks.Length && !BonuseTourFirst[q];
				
				TournireBonusSilver = SilverTrackCount == _gameData._TurnamentData[q].Tracks.Length && !BonuseTourSecond[q];
				
				TournireBonusGolden = GoldenTrackCount == _gameData._TurnamentData[q].Tracks.Length && !BonuseTourThird[q];
				
				
				// This call does not look at the claim flags, so it runs on every BonuseNewSet for
				// each tournament the scan reaches whose silver entries are all 0, passing the
				// 1-based tournament number; any exception it throws is discarded so the scan
				// continues.
				try 
				{
					if (SilverTrackCount == _gameData._TurnamentData[q].Tracks.Length) 
					{
						_gameData.SetGameBought(q+1);
					}
				} 
				catch (Exception) 
				{

				}
				// Any combination of the three tiers can qualify at once, and their amounts are
				// summed into one payout.
				if(TournireBonusBronze || TournireBonusSilver || TournireBonusGolden)
				{
					TourBonuseSet = true;
					
					isInfo = true;
					
					int MoneySet = 0;
					
					int Coins = 0;
					
					// Example: bronze worth 100 gold and 5 crystals plus silver worth 200 gold and
					// 10 crystals, both qualifying, add 300 to MyGold and 15 to MyBrilliant.
					if(TournireBonusBronze)
					{
						MoneySet += _gameData._TurnamentData[q]._itemBronseBonuse;
						
						Coins += _gameData._TurnamentData[q]._itemBronzeBonuseCrystal;
					}
					
					if(TournireBonusSilver)
					{
						MoneySet += _gameData._TurnamentData[q]._itemSilverlBonuse;
						
						Coins += _gameData._TurnamentData[q]._itemSilverBonuseCrystal;
					}
					
					if(TournireBonusGolden)
					{
						MoneySet += _gameData._TurnamentData[q]._itemGoldBonuseGold;
						
						Coins += _gameData._TurnamentData[q]._itemGoldBonuseCrystal;
					}
					
					GameData.MyGold += MoneySet;
					
					GameData.MyBrilliant += Coins;
					
					// The running total under "MyFullGold" grows by the gold part only; crystals
					// are not added to it.
					PlayerPrefs.SetInt("MyFullGold", PlayerPrefs.GetInt("MyFullGold") + MoneySet);
					
					// NumTournire keeps the paid tournament's index; TourBonuseSet and isInfo stay
					// true after the method returns.
					NumTournire = q;
					
					// Stopping here leaves later tournaments for a later call; if no tournament
					// qualifies, the loop ends with all three Tournire flags false from the last
					// tournament checked.
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// This saves the three tier flag arrays under the same keys LoadSaves loads them from.
	/// </summary>
	void BonuseReset()
	{
		// The arrays are written exactly as held in memory; nothing in this method changes them,
		// so only changes already made to the flags are saved.
		PlayerPrefsX.SetBoolArray("BonuseTourFirst", BonuseTourFirst);
		
		PlayerPrefsX.SetBoolArray("BonuseTourSecond", BonuseTourSecond);
		
		PlayerPrefsX.SetBoolArray("BonuseTourThird", BonuseTourThird);
	}
}
