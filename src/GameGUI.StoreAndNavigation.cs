/*
 * Runs the game menu's store and navigation: it scales the GUI to a 1920-wide virtual canvas,
 * wires in-app purchase callbacks that credit currency into GameData, and moves between the
 * tournament, track, workshop and PvP screens. The Open methods set menuPosition, _GlobalPos,
 * _GlobalItemPos and the carousel offsets koef and CaruFinish. OpenTracks fills the per-track
 * arrays (_trackName, _itemName and others) for one tournament. RunTrack then reads _trackName by
 * _GlobalItemPos and writes the race choice to PlayerPrefs for the loader scene. Purchase
 * callbacks clear LockPurchase and credit currency from the success, successcount and BuyPosition
 * fields, not from the product id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;

public partial class GameGUI : MonoBehaviour
{
	/// <summary>
	/// Sets GUI.matrix so code can draw on a 1920-wide canvas whose height follows the screen's
	/// aspect and is never below 1080. For a 1024x768 screen: height = 1920*768/1024 = 1440,
	/// topBottom = 360*1024/1920/2 = 96 screen pixels, scale = 0.533 on both axes. A 2560x1080
	/// screen gives height 810, which is raised to 1080, so the scale becomes 1.333 by 1.0 and the
	/// picture stretches sideways.
	/// </summary>
	public static void AutoResize()
	{
		int width = 1920;
		int height = 1920 * Screen.height / Screen.width;

		if( height < 1080 )
			height = 1080;

		// Integer arithmetic: the extra virtual height is turned into screen pixels and halved,
		// which centres the 1080-high design area vertically (96 screen pixels equals 180 virtual
		// units in the 4:3 case).
		float topBottom = (height - 1080) * Screen.width / width / 2;
		
		Vector2 ratio = new Vector2( (float)Screen.width / (float)width, (float)Screen.height / (float)height );

		// TRS scales first and then translates, so the vertical offset is in screen pixels, not
		// virtual units.
		GUI.matrix = Matrix4x4.TRS( new Vector3(0, topBottom, 1), Quaternion.identity, new Vector3(ratio.x, ratio.y, 1) );
	}
	
	//Работа с параметрами
	string TimeFormat(float timer)
	{
		TimeSpan time = TimeSpan.FromSeconds(timer);
		// The day count is not padded and the clock has two digits per field, e.g. 90061 seconds
		// gives "1 Days" then "01:01:01".
		return string.Format("{0:D1} Days\n{1:D2}:{2:D2}:{3:D2}", 
		                        time.Days, 
		                        time.Hours, 
		                        time.Minutes, 
		                        time.Seconds);
	}
	/// <summary>
	/// The format starts at index 1, so days are passed but never printed: 90061.5 seconds gives
	/// "01:01:01:500", with the day count dropped.
	/// </summary>
	string TimeFormatProfile(float timer)
	{//simple timeformat
		TimeSpan time = TimeSpan.FromSeconds(timer);
		return string.Format("{1:D2}:{2:D2}:{3:D2}:{4:D2}", 
		                        time.Days, 
		                        time.Hours, 
		                        time.Minutes, 
		                        time.Seconds, 
		                        time.Milliseconds);
	}
	
	//Работа с меню мышкой и кнопками
	void MouseSystem(string activePosition)
	{//set bottom menu
		//navigate
		if (activePosition=="SettingsOver")
		{
			ActiveNavigate=true;
		}
		else if (activePosition=="SettingsOut")
		{
			ActiveNavigate=false;
		}
		
		//buy
		if (activePosition=="UpOver")
		{
			// Hovering "Up" sets both flags and leaving it clears both, which also clears an
			// ActiveNavigate set by a Settings hover.
			ActiveNavigate=true;
			saleButton=true;
		}
		else if (activePosition=="UpOut")
		{
			ActiveNavigate=false;
			saleButton=false;
		}
	}
	
    void OnEnable ()
    {
        // Each enable starts a new delayed registration, and each registration adds the four
        // handlers again.
        StartCoroutine(SetupInAppIds());
    }
	

public void FreePurchase()
{
	// Clears the purchase lock that the callbacks below also clear, for use when no callback
	// arrives.
	if(LockPurchase){
		LockPurchase = false;
	}	
}

    IEnumerator SetupInAppIds ()
    {
        // The one-second wait gives the store controller time to come up before the product lists
        // are passed to it.
        yield return new WaitForSeconds(1f);
		string[] inappIds = _InApp;
		string[] names = _InAppName;
		// Any exception thrown during setup is swallowed, and the handlers after the failing call
		// are not attached.
		try
		{
	        KTInApp.SharedController().InitializeInApps(inappIds, names, true , true);
	        KTInApp.SharedController().KTPurchaseSuccessful += PurchaseSuccessful;
	        KTInApp.SharedController().KTPurchaseFailed += PurchaseFailed;
	        KTInApp.SharedController().KTRestorePurchaseSuccessful += RestoreSuccessful;
	        KTInApp.SharedController().KTRestorePurchaseFailed += RestoreFailed;
		}
		catch
		{
		}
    }


    void PurchaseSuccessful (string productId)
    {
		// Statistics are recorded from productId, but the currency granted below comes only from
		// the success, successcount and BuyPosition fields set before the purchase.
		AddPurchaseStatictics(productId);
		LockPurchase = false;
		switch(success){
			case "Medal":
				GameData.MyMedal+=successcount;
				MoneyDataSet();
			break;
			case "Crystal":
				GameData.MyBrilliant+=successcount;
				MoneyDataSet();
			break;
			// The "Mega" bundle grants fixed amounts and ignores successcount.
			case "Mega":
				GameData.MyMedal+=5;
				GameData.MyGold+=1500;
				GameData.MyBrilliant+=50;
				MoneyDataSet();
			break;
			
		}

		// A store item priced in real money credits its _itemCost, cast to int, to one currency,
		// in addition to any bundle credit above.
		if(UseBuyPosition){
			if(BuyPosition._ifMedal){
				GameData.MyMedal+=(int)BuyPosition._itemCost;
			}
			else if(BuyPosition._ifGold){
				GameData.MyGold+=(int)(BuyPosition._itemCost);
			}
			else{
				GameData.MyBrilliant+=(int)BuyPosition._itemCost;
			}
			MoneyDataSet();
		}
    }
	
	/// <summary>
	/// Runs the success path with TestSuccessBundle as the product id, without a store transaction.
	/// </summary>
	void TestSuccess(){
		 PurchaseSuccessful(TestSuccessBundle);
	}	
	
    void PurchaseFailed (string error)
    {
       LockPurchase = false;
    }

    void RestoreFailed (string error)
    {
       LockPurchase = false;
    }

    void RestoreSuccessful (string productId)
    {
        LockPurchase = false;
		print ("restore success of " + productId);
    }

	public void AddPurchaseStatictics(string purchase)
	{
		GameData.BundleData bundle = _gameData.getBundle(purchase);
		if(bundle == null)
			return;
		
		// Drops the last character of bundle.rus and parses the rest as the price. int.Parse
		// throws if what remains is not an integer, which stops the credit that follows in
		// PurchaseSuccessful.
		int price = int.Parse(bundle.rus.Substring(0, bundle.rus.Length-1));
		string key = "PurchaseStatictics.UsedMoney";
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key,0)+price);
		// Purchase counts are kept per bundle position in _BundleData, so reordering that list
		// changes which key a bundle adds to.
		key = "PurchaseStatictics.Bundle_"+_gameData._BundleData.IndexOf(bundle);
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key,0)+1);
	}
	
	//Загрузка и поиск
	public void ChangeBike(int index)
	{//setup itemBikeData
		
		// The wheel choice is reset to 0 whenever the bike changes.
		oldPos="Workshop";
		SetStatistic(""+_itemName[index],"СМЕНИТЬ","GameMenu");
		
		PlayerPrefs.SetInt("Wheel",0);
		Debug.Log ("1: "+PlayerPrefs.GetInt("Wheel"));
		print("change bike to _itemMotoNum["+index+"] "+_itemMotoNum[index]);
		PlayerPrefs.SetInt("MotoNum",_itemMotoNum[index]);//Moto_Number.
		PlayerPrefs.SetInt("CurrentMoto",index);
		// MotoNum is stored as it stands, but SetMineBike receives it minus one.
		_gameData.SetMineBike(_itemMotoNum[index]-1);
		SetArrayGameData("Bike");
		ButtonSound.clip = buttonSound[0];
		ButtonSound.enabled = true;
		ButtonSound.Play();
	}
	
	public void OpenTournaments()
	{//setup tournaments data
		SetStatistic("КОМПАНИЯ","Opened","GameMenu");
		
        _GlobalItemPos = PlayerPrefs.GetInt("NumTourPos");

		
		menuPosition="Company";
		SetArrayGameData("Turnament");
		
		_GlobalPos="Tour";
		_GlobalItemPos=0;
		// Counts the tournaments opened in an unbroken run from index 1, stopping at the first
		// closed one. If 0, 1 and 2 are open and 3 is closed, _GlobalItemPos ends at 2.
		for(int i = 1;i<_gameData._TurnamentData.Count;i++)
		{				
			if(_gameData._TurnamentData[i]._itemOpened )
			{
				_GlobalItemPos+=1;
			}
			else
			{
				break;
			}
		}
		
        // The carousel is offset by 750 units per position: position 2 gives (1 - 2) * 750 = -750.
        koef = (0 - _GlobalItemPos+1 ) * 750;
        CaruFinish = (0 - _GlobalItemPos+1 ) * 750;
	}
	
	public void OpenPvPRace()
	{
		_GlobalItemPos = PlayerPrefs.GetInt("PvPRace");
		menuPosition = "PvPRace";
        _GlobalPos = "PvPRace";
	}


	public void OpenWorkshop()
	{//setup bike data and open workshop window
		SetStatistic("МАСТЕРСКАЯ","Opened","GameMenu");
		
		menuPosition="Workshop";
		_GlobalItemPos=0;
        // The workshop carousel starts at the fixed 780 offset, the same base that OpenTracks uses
        // for its hidden tournament carousel.
        koef = 780;
        CaruFinish = 780;
		SetArrayGameData("Money");
	}
	
	public void OpenTracks(int index)
	{//opendata and setup car navigate
		// All six per-track arrays are sized to this tournament's track count, which RunTrack
		// relies on when it indexes _trackName by _GlobalItemPos.
		_DataLenght= _gameData._TurnamentData[index].Tracks.Length;
		_itemTexture = new Texture[_DataLenght];
		_trackName = new string[_DataLenght];
		_itemName = new string[_DataLenght];
		_itemCost = new float[_DataLenght];
		_itemLevel = new int[_DataLenght];
		_itemMedal = new int[_DataLenght];
		
		PlayerPrefs.SetInt("Tournament",index);
		PlayerPrefs.SetInt("LevelCount",_DataLenght);
		
		for (int i = 0; i <_DataLenght; i++){
			_itemTexture[i] = _gameData._TurnamentData[index]._itemTexture;
			_trackName[i] = _gameData._TurnamentData[index].Tracks[i]._trackName;
			// Only a system language of Russian picks the Russian track names; every other
			// language gets the English ones.
			if (Application.systemLanguage.ToString()== "Russian")
			{
				_itemName[i] = _gameData._TurnamentData[index].Tracks[i]._itemNameRu;
			}
			else
			{
				_itemName[i] = _gameData._TurnamentData[index].Tracks[i]._itemNameEn;
			}
			
			_itemCost[i] = _gameData._TurnamentData[index].Tracks[i]._itemCost;
			
			_itemLevel[i] = _gameData._TurnamentData[index].Tracks[i]._itemLevel;
			_itemMedal[i] = _gameData._TurnamentData[index].Tracks[i]._itemMedal;
			
			_TourNum=index;
		}
		
		int _trackNumb=0;
		
		// _GlobalItemPos still holds the tournament carousel position here, because it is only
		// reset further down. The count is of all opened tracks in that tournament, not only a
		// leading run.
		for (int i =0; i <_gameData._TurnamentData[_GlobalItemPos].Tracks.Length;i++)
		{				
			if(_gameData._TurnamentData[_GlobalItemPos].Tracks[i]._itemOpened )
			{
				_trackNumb+=1;
			}
		}
		
		// The two branches do the same thing, so _trackNumb always ends as the opened count minus
		// one.
		if(_trackNumb==_gameData._TurnamentData[_GlobalItemPos].Tracks.Length)
		{
			_trackNumb=_trackNumb-1;
		}
		else
		{
			_trackNumb=_trackNumb-1;
		}
		
		//hide
		_hide=false;
		_NameHide="Turnament";
		_hideGlobalPos="Track";
		_GlobalPos="Track";
		_oldColor = GUI.color;
		// Saves the tournament carousel state so it can be restored when the track view closes: 3
		// opened tracks give _trackNumb 2 and an offset of 780 - 2*750 = -720.
		_hideKoef = 780-_trackNumb*750;
		_hideCaruFinish = 780-_trackNumb*750;
		_hideGlobalItemPos = _trackNumb;
		_hidemenuPosition="Company";
		
		_GlobalItemPos=0;
		
		
		// Starts the track carousel at the last opened track in the leading run, using the same
		// rule as OpenTournaments.
		for (int i = 1;i<_gameData._TurnamentData[index].Tracks.Length;i++)
		{				
			if(_gameData._TurnamentData[index].Tracks[i]._itemOpened )
			{
				_GlobalItemPos+=1;
			}
			else
			{
				break;
			}
		}
		
         koef = (0 - _GlobalItemPos+1 ) * 750;
        CaruFinish = (0 - _GlobalItemPos+1 ) * 750;
		
		// Stores the offset and position for OpenTournaments, which reads NumTourPos back.
		PlayerPrefs.SetInt("NumTour",780-_GlobalItemPos*750);
		PlayerPrefs.SetInt("NumTourPos",_GlobalItemPos);
	}
	// запуск уровеней
	public void RunTrack()
	{
		RunTrack(false);
	}

	public void RunTrack(bool isCreateRoom)
	{
		if (!this.isPvPMode)
		{
		// LevelLoad is the scene index that LoaderGUI loads when its bar fills: 1 for single play
		// here, 4 for PvP below.
		PlayerPrefs.SetInt("LevelLoad",1);//emergency level and Multyplayer swich
        // The scene change is deferred to the end of the frame, so the PlayerPrefs written after
        // this call still reach the next scene.
        Application.LoadLevel(3);
        PlayerPrefs.SetInt("LevelInTournament",_GlobalItemPos);//index of the current race
        PlayerPrefs.SetString("LoadLevelName",_trackName[_GlobalItemPos]);//Level name in track
        PlayerPrefs.SetInt("NowLoadInt",_GlobalItemPos);//number of level in tournament(def:0-4)
		}
		else
		{
			PlayerPrefs.SetInt("LevelLoad", 4);
        	Application.LoadLevel(3);
			// Track data is written only by the room creator. A joiner who has not created a room
			// keeps whatever values are already stored, until RunTrack(party) writes the party's
			// values.
			if(isCreateRoom){
				
				PlayerPrefs.SetInt("LevelInTournament",_GlobalItemPos);//index of the current race
				PlayerPrefs.SetString("LoadLevelName",_gameData._TurnamentData[PlayerPrefs.GetInt("Tournament")].Tracks[_GlobalItemPos]._trackName);//Level name in track
				PlayerPrefs.SetInt("NowLoadInt",_GlobalItemPos);//number of level in tournament(def:0-4)
		
				ClientScript.SendCreateParty(nameRoom);
			}		
		}
        print("LevelInTournament: " + PlayerPrefs.GetInt("LevelInTournament"));
        print("LoadLevelName: " + PlayerPrefs.GetString("LoadLevelName"));
        print("NowLoadInt: " + PlayerPrefs.GetInt("NowLoadInt"));
		print("Tournament: " + PlayerPrefs.GetInt("Tournament"));
	}

	/// <summary>
	/// Starts a PvP race from a party received from the server, using its track name and position
	/// instead of local menu state.
	/// </summary>
	public void RunTrack(ClientScript.Party party)
	{
		PlayerPrefs.SetInt("LevelLoad", 4);//emergency level and Multyplayer swich
        Application.LoadLevel(3);
		PlayerPrefs.SetInt("LevelInTournament",party.itemPos);//index of the current race
        PlayerPrefs.SetString("LoadLevelName",party.trackName);//Level name in track
        PlayerPrefs.SetInt("NowLoadInt",party.itemPos);//number of level in tournament(def:0-4)
        print("LevelInTournament: " + PlayerPrefs.GetInt("LevelInTournament"));
        print("LoadLevelName: " + PlayerPrefs.GetString("LoadLevelName"));
        print("NowLoadInt: " + PlayerPrefs.GetInt("NowLoadInt"));
		print("Tournament: " + PlayerPrefs.GetInt("Tournament"));
	}

	public void BuyMotoOfferGUI()
	{
		// The offer shown belongs to the tournament last stored by OpenTracks.
		GameData.TurnamentData Offer = _gameData._TurnamentData[PlayerPrefs.GetInt("Tournament")];
		// The price is in gold whenever CostGold is non-zero; otherwise CostCrystall is shown and
		// charged.
		bool isGold = Offer.CostGold != 0;
		GUI.Box(new Rect(485, 110, 950, 860), "", PopupBg);
		ClearText.fontSize = 60;
		ClearText.fontStyle = FontStyle.Bold;
		ClearText.alignment = TextAnchor.MiddleCenter;
		GUI.Box(new Rect(360, 130, 1200, 80), Offer.Text1, ClearText);
		ClearText.fontSize = 40;
		GUI.Box(new Rect(360, 200, 1200, 60), Offer.Text2, ClearText);
		// BuyIndex points into the wheel list or the bike list, depending on isWheel.
		GUI.DrawTexture(new Rect(660, 260, 600, 316), Offer.isWheel ? _gameData._WheelData[Offer.BuyIndex]._itemTexture : _gameData._BikeData[Offer.BuyIndex]._itemTexture);
		GUI.Box(new Rect(360, 580, 1200, 60), Offer.Text3, ClearText);
		GUI.Box(new Rect(360, 630, 1200, 100), Offer.Text4, ClearText);
		GUI.Box(new Rect(360, 730, 1200, 60), "" + (isGold ? Offer.CostGold : Offer.CostCrystall), ClearText);
		GUI.DrawTexture(new Rect(1010, 730, 60, 60), isGold ? Gold : Cristall);
		// The button rectangles are centred on x = 730 and x = 1190 while _correct scales their
		// size.
		if(GUI.Button(new Rect(730 - 100 * _correct, 830, 200 * _correct, 60 * _correct), Offer.BtnNo, GreenBtn))
		{
			BuyMotoOffer = false;
			ButtonSound.clip = buttonSound[1]; ButtonSound.enabled = true; ButtonSound.Play();
		}
		if(GUI.Button(new Rect(1190 - 100 * _correct, 830, 200 * _correct, 60 * _correct), Offer.BtnYes, GreenBtn))
		{
			BuyMotoOffer = false;
			oldPos = menuPosition;
			menuPosition = "Concret";
			// Rather than buying at once, this fills in the "Concret" confirmation screen with the
			// item, currency and amount to deduct.
			_BuyPosition = Offer.isWheel ? "Detal" : "Bike";
			_TourNumber = Offer.BuyIndex;
			_DataType = isGold ? "Gold" : "Brilliant";
			_MinuseMoney = isGold ? Offer.CostGold : Offer.CostCrystall;
			_Concret = true;
			ButtonSound.clip = buttonSound[0]; ButtonSound.enabled = true; ButtonSound.Play();
		}
	}
	
	void Login()
	{
		
	}

	void SaleGUI()
	{
		// Draws the three stock offers, each with its own slot index and position argument.
		SaleGUIPosition(STOCK_DATA.First, 0, -1);
		SaleGUIPosition(STOCK_DATA.Second, 1, 0);
		SaleGUIPosition(STOCK_DATA.Third, 2, 1);
		if(GUI.Button(new Rect(1400, 30, 100 * _correct, 100 * _correct), "", Close))
		{
			Sale = false;
			menuPosition = "MainMenu";
			ButtonSound.clip = buttonSound[2]; ButtonSound.enabled = true; ButtonSound.Play();
		}
	}
	
	//Все окна
	void LoadGUI()
	{
	
	}
	
	void QuestGUI()
	{
		
	}
	
	void QuestAnswerGUI()
	{
		
	}
	
	void FriendGUI()
	{
		
	}
		
}
