/*
 * Drives the main menu GUI. Start loads saves and schedules StartMenu, which picks the localized
 * strings, restores the menu state from PlayerPrefs and acts on a one-shot "ReturnAfterTrack" code
 * left by an earlier scene. Update advances per-frame state: the fade transition, carousel
 * scrolling by keys and drag, the loading counter and the friend page count, chosen by the
 * menuPosition string. OnGUI draws onto a 1920-wide virtual canvas, shows a splash counted in GUI
 * calls, then draws one screen, chosen by ClientScript.status in PvP mode or else by menuPosition,
 * with popup overlays on top. The online screens list tracks or parties in a window that scrolls
 * by dragging and keeps some momentum.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class GameGUI : MonoBehaviour {
	/// <summary>
	/// Sizes each localized string array from the first LanguageData entry, then fills it with the
	/// Russian text when the system language is Russian and with English otherwise. It must run
	/// before any GUI code indexes HelpText, HelpButtonText and the others; StartMenu calls it
	/// before code 5 reads HelpText[39].
	/// </summary>
	public void LanguageSet()
	{
		MainText = new string[_gameData._LanguageData[0].Main.Length];
		ProfileLang = new string[_gameData._LanguageData[0].Profile.Length];
		WorkshopLang = new string[_gameData._LanguageData[0].Workshop.Length];
		HelpText = new string[_gameData._LanguageData[0].HelpText.Length];
		InfoLangText = new string[_gameData._LanguageData[0].InfoText.Length];
		HelpButtonText = new string[_gameData._LanguageData[0].HelpButtonText.Length];
		OpenText = new string[_gameData._LanguageData[0].OpenText.Length];
		ValuteData = new string[_gameData._LanguageData[0].ValuteData.Length];
		// Every system language other than Russian falls back to English.
		if (Application.systemLanguage.ToString() == "Russian") {
			for (int i = 0; i < MainText.Length; i++) {
				MainText [i] = _gameData._LanguageData [0].Main [i]._itemNameRu;
			}
			for (int i = 0; i < ProfileLang.Length; i++) {
				ProfileLang [i] = _gameData._LanguageData [0].Profile [i]._itemNameRu;
			}
			for (int i = 0; i < WorkshopLang.Length; i++) {
				WorkshopLang [i] = _gameData._LanguageData [0].Workshop [i]._itemNameRu;
			}
			for (int i = 0; i < HelpText.Length; i++) {
				HelpText [i] = _gameData._LanguageData [0].HelpText [i]._itemNameRu;
			}
			for (int i = 0; i < InfoLangText.Length; i++) {
				InfoLangText [i] = _gameData._LanguageData [0].InfoText [i]._itemNameRu;
			}
			for (int i = 0; i < HelpButtonText.Length; i++) {
				HelpButtonText [i] = _gameData._LanguageData [0].HelpButtonText [i]._itemNameRu;
			}
			for (int i = 0; i < OpenText.Length; i++) {
				OpenText [i] = _gameData._LanguageData [0].OpenText [i]._itemNameRu;
			}
			for (int i = 0; i < ValuteData.Length; i++) {
				ValuteData [i] = _gameData._LanguageData [0].ValuteData [i]._itemNameRu;
			}
		} else {
			for (int i = 0; i < MainText.Length; i++) {
				MainText [i] = _gameData._LanguageData [0].Main [i]._itemNameEn;
			}
			for (int i = 0; i < ProfileLang.Length; i++) {
				ProfileLang [i] = _gameData._LanguageData [0].Profile [i]._itemNameEn;
			}
			for (int i = 0; i < WorkshopLang.Length; i++) {
				WorkshopLang [i] = _gameData._LanguageData [0].Workshop [i]._itemNameEn;
			}
			for (int i = 0; i < HelpText.Length; i++) {
				HelpText [i] = _gameData._LanguageData [0].HelpText [i]._itemNameEn;
			}
			for (int i = 0; i < InfoLangText.Length; i++) {
				InfoLangText [i] = _gameData._LanguageData [0].InfoText [i]._itemNameEn;
			}
			for (int i = 0; i < HelpButtonText.Length; i++) {
				HelpButtonText [i] = _gameData._LanguageData [0].HelpButtonText [i]._itemNameEn;
			}
			for (int i = 0; i < OpenText.Length; i++) {
				OpenText [i] = _gameData._LanguageData [0].OpenText [i]._itemNameEn;
			}
			for (int i = 0; i < ValuteData.Length; i++) {
				ValuteData [i] = _gameData._LanguageData [0].ValuteData [i]._itemNameEn;
			}
		}
	}
	private void Start()
	{
		LoadSaves ();
		// StartMenu runs a tenth of a second later, after LoadSaves and other objects have had a
		// frame to initialise.
		Invoke("StartMenu", 0.1f);
	}
	void StartMenu()
	{
		// Maps .NET DayOfWeek, where Sunday is 0, onto a Monday-first scale of 1 to 7, so Monday
		// gives 1 and Sunday gives 7.
		dt = System.DateTime.Now;

		switch (dt.DayOfWeek) {
		case System.DayOfWeek.Monday:
			_nowWeekDay = 1; break;
		case System.DayOfWeek.Tuesday:
			_nowWeekDay = 2; break;
		case System.DayOfWeek.Wednesday:
			_nowWeekDay = 3; break;
		case System.DayOfWeek.Thursday:
			_nowWeekDay = 4; break;
		case System.DayOfWeek.Friday:
			_nowWeekDay = 5; break;
		case System.DayOfWeek.Saturday:
			_nowWeekDay = 6; break;
		case System.DayOfWeek.Sunday:
			_nowWeekDay = 7; break;
		}

		// The language arrays are filled first, so the ReturnAfterTrack branches further down can
		// read HelpText.
		LanguageSet ();
		SetArrayGameData ("Bike");
		// Each entry of _precent gets a random int from 0 to 99, since the int overload of
		// Random.Range excludes its maximum.
		for (int i = 0; i < _precent.Length; i++) {
			_precent[i]=UnityEngine.Random.Range (0,100);
		}
		menuPosition = "MainMenu";
		Camera.main.transform.position = Vector3.zero;


		// At a fresh launch StartMenu runs about 0.1 seconds in, so the defaults above stand. Only
		// after more than 10 seconds of running, as when this scene is loaded again, are the saved
		// menu and global positions restored.
		if (Time.realtimeSinceStartup > 10f) {
			menuPosition = PlayerPrefs.GetString ("MenuPos");
			_GlobalPos = PlayerPrefs.GetString ("GlobalPos");
		}
		// A restored "Company" position resets the carousel to its first item (koef and CaruFinish
		// both 780) and loads the tournament list. Any other restored position is kept as is.
		switch (menuPosition) {
		case "Company":
			_GlobalItemPos=0;
			koef = 780f;
			CaruFinish = 780f;
			menuPosition = "Company";
			SetArrayGameData ("Turnament");
			_GlobalPos = "Tour";
			break;
		}
		// Resets timeScale to 1 so that menu motion driven by deltaTime runs even if an earlier
		// scene paused or slowed time.
		Time.timeScale=1f;
		// ReturnAfterTrack is a one-shot code, and each handled value is set back to 0 so a later
		// reload does not repeat it. Code 1 reopens the track list of the saved "Tournament", 2
		// reconnects online in PvP mode, 3 opens tournaments, 4 only clears, 5 shows the
		// coming-soon popup and -1 opens the workshop.
		if (PlayerPrefs.GetInt ("ReturnAfterTrack") == 1) {
			OpenTournaments();
			isPvPMode=false;
			int Tour=PlayerPrefs.GetInt("Tournament");
			OpenTracks(Tour);
			PlayerPrefs.SetInt ("ReturnAfterTrack",0);
		}
		// Once code 1 has been handled the key already reads 0, so none of the branches in this
		// chain runs after it.
		if (PlayerPrefs.GetInt ("ReturnAfterTrack") == 2) {
			ClientScript.Connect("Racer");
			isPvPMode=true;
			PlayerPrefs.SetInt (
				"ReturnAfterTrack",0);
			print ("InitMain");
		} else if (PlayerPrefs.GetInt ("ReturnAfterTrack") == 3) {
			OpenTournaments();
			PlayerPrefs.SetInt("ReturnAfterTrack",0);
		} else if (PlayerPrefs.GetInt ("ReturnAfterTrack") == 4) {
			PlayerPrefs.SetInt ("ReturnAfterTrack",0);
		} else if (PlayerPrefs.GetInt ("ReturnAfterTrack")==5)
		{
			CommingSoon=true;
			CommingSoonText=HelpText[39];
			PlayerPrefs.SetInt ("ReturnAfterTrack",0);
		}
		else if (PlayerPrefs.GetInt ("ReturnAfterTrack") == -1) {
			OpenWorkshop ();
			PlayerPrefs.SetInt ("ReturnAfterTrack",0);
		}
	}
	/// <summary>
	/// Drag scrolling for the horizontal carousel, whose items sit 750 units apart. CaruFinish is
	/// the target offset that koef eases toward in Update. Each held frame adds five times the
	/// horizontal mouse delta to CaruFinish, unless the carousel is past the left limit of 670 and
	/// moving right, or past the right limit and moving left. The item index follows the drag
	/// measured from StartX, one item for every 150 pixels. For example, a 160-pixel drag to the
	/// right gives mod = round(800/750) = 1, so the index drops by one and StartX moves 150.
	/// </summary>
	void AndroidScroll()
	{
		if (Input.GetMouseButtonDown (0)) {
			StartX = Input.mousePosition.x;
		}
		if (Input.GetMouseButton (0)) {
			// A LastX of -1 means there is no earlier sample, so the first held frame only records
			// the position.
			if (LastX >= 0) {
				float _offsetX = Input.mousePosition.x - LastX;
				if (CaruFinish > 670 && _offsetX > 0) {
					return;
				}
				// The right limit depends on the item count. With _DataLenght 5 it is -(6*750 -
				// 2200) = -2300.
				if(CaruFinish < -((_DataLenght+1)*750 - 2200) && _offsetX < 0)
				{
					return;
				}
				CaruFinish += _offsetX * 5;
				int mod = (int)Mathf.Round((Input.mousePosition.x - StartX) * 5 / 750);
				_GlobalItemPos -= mod;
				StartX += mod * 750 / 5;
			}
			LastX = Input.mousePosition.x;
		}
		// Clamps the index to 0.._DataLenght-1 and snaps CaruFinish to the resting offset of that
		// item.
		if (_GlobalItemPos < 0) {
			_GlobalItemPos = 0;
			CaruFinish = -(_GlobalItemPos - 1) * 750;
		} else if (_GlobalItemPos > _DataLenght - 1) {
			_GlobalItemPos = _DataLenght - 1;
			CaruFinish = -(_GlobalItemPos - 1) * 750;
		}
		// On release the carousel snaps to the resting offset -(index - 1) * 750, so index 0 rests
		// at 750 and index 2 at -750. LastX is cleared so the next press starts fresh.
		if (Input.GetMouseButtonUp (0)) {
			CaruFinish = -(_GlobalItemPos-1) * 750;
			LastX = -1;
		}
	}

	void FixedUpdate () {
		// While online, a ping is sent every pingInterval physics steps; a failed ping drops the
		// connection and reloads this scene with code 5 so StartMenu shows the notice.
		if (ClientScript.isPvP) {
			pingTimer--;
			if (pingTimer<=0) {
				pingTimer=pingInterval;
				if (!ClientScript.sendPing()) {
					ClientScript.Disconnect();
					PlayerPrefs.SetInt ("ReturnAfterTrack",5);
					Application.LoadLevel(Application.loadedLevel);
				}
			}
		}

		// Button volume follows the "Sound" pref on every physics step: 0 mutes, and any other
		// value gives 0.23.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			ButtonSound.volume=0F;
		} else {
			ButtonSound.volume=0.23F;
		}
	}
	// The buttons' plain background, made once and released in OnDestroy.
	Texture2D BtnTexture;
	// Update is called once per frame
	void Update () {
		#region BtnColor
		// The 1x1 texture is created once and reused. Each frame it is set to dark grey and
		// assigned to all four states of every listed style, so normal, hover, focus and press
		// look the same.
		if (BtnTexture == null) {
			BtnTexture = new Texture2D(1,1);
		}
		Texture2D texture = BtnTexture;
		texture.SetPixel(0,0,new Color(0.25f, 0.25f, 0.25f));
		texture.Apply();
		GreenBtn.normal.background=texture;
		GreenBtn.focused.background=texture;
		GreenBtn.hover.background=texture;
		GreenBtn.active.background=texture;
		
		
		BlueBtn.normal.background=texture;
		BlueBtn.focused.background=texture;
		BlueBtn.hover.background=texture;
		BlueBtn.active.background=texture;
		NewBlueBtn.normal.background=texture;
		NewBlueBtn.focused.background=texture;
		NewBlueBtn.hover.background=texture;
		NewBlueBtn.active.background=texture;
		
		ActionButton.normal.background=texture;
		ActionButton.focused.background=texture;
		ActionButton.hover.background=texture;
		ActionButton.active.background=texture;
		
		ConcretGUI_No_Btn.normal.background=texture;
		ConcretGUI_No_Btn.focused.background=texture;
		ConcretGUI_No_Btn.hover.background=texture;
		ConcretGUI_No_Btn.active.background=texture;
		
		ConcretGUI_Yes_Btn.normal.background=texture;
		ConcretGUI_Yes_Btn.focused.background=texture;
		ConcretGUI_Yes_Btn.hover.background=texture;
		ConcretGUI_Yes_Btn.active.background=texture;
		#endregion;
		// In_App_Time_End counts down in seconds of frame time. It can pass below zero by part of
		// a frame, and the next frame clamps it to 0.
		if (In_App_Time_End > 0) {
			In_App_Time_End-=Time.deltaTime;
		}else{
			In_App_Time_End=0;
		}
		// Two-stage fade. Stage 0 lowers the alpha _hidekoef by 0.5 per frame, so from 1 it
		// reaches 0 on the second frame. The pending view held in the _hide* fields is then
		// applied, and stage 1 raises the alpha back to 1 and clears _hide. _hideColor keeps the
		// rgb of _oldColor and changes only its alpha.
		if (_hide) {
			_hideSpeed=0.5f;
			if(_hideEtape==0)
			{
				_hidekoef-=_hideSpeed;
				_hideColor=new Color(_oldColor.r,_oldColor.g,_oldColor.b,_hidekoef);
				if(_hidekoef<=0)
				{
					_hideEtape=1;
					_hidekoef=0;
					// In the Company view the saved positions and carousel offsets are restored as
					// a whole. For a tournament the per-track arrays are rebuilt from
					// _TurnamentData[_GlobalItemPos], and the tournament index and track count are
					// stored in "Tournament" and "LevelCount".
					if (menuPosition=="Company") {
						_NameHide=_hideNameHide;
						_GlobalPos=_hideGlobalPos;
						_GlobalItemPos=_hideGlobalItemPos;
						koef=_hideKoef;
						CaruFinish=_hideCaruFinish;
						menuPosition=_hidemenuPosition;
						if (_GlobalPos!="Track"&&_GlobalPos!="Turnament") {
							SetArrayGameData(_NameHide);
						}
						if (_GlobalPos=="Turnament") {
							GameData.TurnamentData tournament=_gameData._TurnamentData[_GlobalItemPos];
							_DataLenght=tournament.Tracks.Length;
							_itemTexture = new Texture[_DataLenght];
							_trackName=new string[_DataLenght];
							_itemName = new string[_DataLenght];
							_itemCost=new float[_DataLenght];
							_itemLevel=new int[_DataLenght];
							_itemMedal=new int[_DataLenght];
							PlayerPrefs.SetInt("Tournament",_GlobalItemPos);
							PlayerPrefs.SetInt ("LevelCount",_DataLenght);
							for(int i=0;i<_DataLenght;i++)
							{
								_itemTexture[i]=_gameData._TurnamentData[_GlobalItemPos].Tracks[i]._itemTexture;
								_trackName[i]=_gameData._TurnamentData[_GlobalItemPos].Tracks[i]._trackName;
								if (Application.systemLanguage.ToString() == "Russian") {
									_itemName[i]=_gameData._TurnamentData[_GlobalItemPos].Tracks[i]._itemNameRu;
								} else {
									_itemName[i]=_gameData._TurnamentData[_GlobalItemPos].Tracks[i]._itemNameEn;
								}
								_itemCost[i]=_gameData._TurnamentData[_GlobalItemPos].Tracks[i]._itemCost;
								_itemLevel[i]=_gameData._TurnamentData[_GlobalItemPos].Tracks[i]._itemLevel;
								_itemMedal[i]=_gameData._TurnamentData[_GlobalItemPos].Tracks[i]._itemMedal;
								_TourNum=_GlobalItemPos;
							}
						}
					}
					else
					{
						// Outside Company every list except "Money" starts at the first item with
						// offset 780. "Money" keeps the saved carousel offsets, though its index
						// is still reset to 0.
						if (_NameHide!="Money") {
							_GlobalItemPos=0;
							koef=780f;
							CaruFinish=780f;
						}else
						{
							_GlobalItemPos=0;
							koef=_hideKoef;
							CaruFinish=_hideCaruFinish;
						}
						SetArrayGameData(_NameHide);
					}
				}
			}else if(_hideEtape==1)
			{
				_hidekoef+=_hideSpeed;
				_hideColor=new Color(_oldColor.r,_oldColor.g,_oldColor.b,_hidekoef);
				if(_hidekoef>=1)
				{
					_hideEtape=0;
					_hidekoef=1f;
					_hide=false;
				}
			}
		}
	    // Checked before the screen switch, so the U key adds 100 to GameData.MyBrilliant on any
	    // screen.
	    if (Input.GetKeyDown(KeyCode.U))
		{
			GameData.MyBrilliant+=100;
		}
		switch (menuPosition) {
		case "Login":
			break;
		case "StartDesktop":
			break;
		case "MainMenu":
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.Quit();
			}
			break;
		case "Company":
			// When tracePos is set, Escape only clears it and resets the carousel (koef -720,
			// target 780). Otherwise it returns from "Tour" to the main menu and from "Track" back
			// to the tournament list.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (!tracePos) {
					switch (_GlobalPos) {
					case "Tour":
						menuPosition = "MainMenu";
						break;
					case "Track":
						_GlobalItemPos=0;
						koef=780f;
						CaruFinish=780f;
						menuPosition = "Company";
						SetArrayGameData ("Turnament");
						_GlobalPos = "Tour";
						break;
					}
				}
				else if (tracePos) {
					_GlobalItemPos=0;
					koef=-720f;
					CaruFinish=780f;
					tracePos=false;
				}
			}
			AndroidScroll();
			//HotKeyInput
			if (Input.GetKeyDown(KeyCode.LeftArrow)||Input.GetKeyDown(KeyCode.A))
			{
				if(CaruFinish<670)
				{
					_GlobalItemPos--;
					CaruFinish+=750;
				}
			}
			if (Input.GetKeyDown(KeyCode.RightArrow)||Input.GetKeyDown(KeyCode.D))
			{
				if(CaruFinish>-((_DataLenght)*750 - 2200))
				{
					_GlobalItemPos++;
					CaruFinish-=750;
				}
			}
			// Each frame koef closes a fraction 2*deltaTime of its distance to CaruFinish, about
			// 3.3 percent at 60 fps, which gives an eased slide.
			koef = Mathf.Lerp(koef,CaruFinish,Time.deltaTime*2);
			break;
		case "Workshop":
			AndroidScroll();
			//HotKeyInput
			if (Input.GetKeyDown(KeyCode.LeftArrow)||Input.GetKeyDown(KeyCode.A))
			{
				if(CaruFinish<670)
				{
					_GlobalItemPos--;
					CaruFinish+=750;
				}
			}
			if (Input.GetKeyDown(KeyCode.RightArrow)||Input.GetKeyDown(KeyCode.D))
			{
				if(CaruFinish>-((_DataLenght)*750 - 2200))
				{
					_GlobalItemPos++;
					CaruFinish-=750;
				}
			}
			koef = Mathf.Lerp(koef,CaruFinish,Time.deltaTime*2);
			break;
		case "Load":
			// _correct appears in both the numerator and the denominator, so LoadingProgress is
			// CurrentLoadProgress as a percentage of 945. At 0.7 per frame it reaches 100 after
			// 1350 frames, and then every value resets so the counter loops. Below 4 percent the
			// bar is held at 20.
			LoadingProgress =(int) (100f / (945f * _correct) * (CurrentLoadProgress * _correct));
			CurrentLoadProgress+=0.7f;
			if (LoadingProgress < 4) {
				LoadProgress = 20f;
			} else {
				LoadProgress = CurrentLoadProgress;
			}
			if(LoadingProgress >= 100)
			{
				CurrentLoadProgress=0;
				LoadProgress=20;
				LoadingProgress=0;
			}
			break;
		case "Friend":
			// The page count is the ceiling of MyFriends.Length / 5, so 12 friends give 3 pages
			// and 10 give 2.
			if(MyFriends.Length%5!=0)
			{
				FriendCount=MyFriends.Length/5;
				FriendCount++;
			}else
			{
				FriendCount=MyFriends.Length/5;
			}
			break;
		}
	}

	/// <summary>
	/// Moves a rect up by offsetGUI, which pins it to the top edge when the virtual height is more
	/// than 1080. OnDown does the same for the bottom edge.
	/// </summary>
	static Rect OnTop(Rect rect) {
		rect.y -= offsetGUI;
		return rect;
	}
	
	static Rect OnDown(Rect rect) {
		rect.y += offsetGUI;
		return rect;
	}

	void OnGUI()
	{
		// Width is fixed at 1920 virtual units and height follows the aspect ratio, in integer
		// math. A 2400x1080 screen gives 864 and offsetGUI -108, while a 1024x768 screen gives
		// 1440 and offsetGUI 180.
		int widthGUI = 1920, heightGUI = (1920 * Screen.height) / Screen.width;
		offsetGUI = (heightGUI - 1080) / 2;
		GameGUI.heightGUI = heightGUI;

		AutoResize ();
		// Splash phase, counted in GUI calls: SplashBg until logoStart, then StartBg with the logo
		// until splashEnd, after which the normal menu is drawn.
		if (splashTimer < splashEnd) {

			if(splashTimer < logoStart) {
				GUI.DrawTexture(new Rect(0, -offsetGUI, 1920, heightGUI), SplashBg);
			} else {
				GUI.DrawTexture(new Rect(0, -offsetGUI, 1920, heightGUI), StartBg);
				// This local koef hides the carousel field of the same name. It gives a 700x280
				// logo centred at x 960, with its top at y 400.
				if(splashTimer >= 0) {
					float koef = 0.7f;
					GUI.DrawTexture(new Rect(960-1000*koef/2, 540-200*koef, 1000*koef, 400*koef), StartLogoTop);
				}
			}

			splashTimer++;
		} else {
            // A top of (1080 - heightGUI) / 2 equals -offsetGUI, so the background fills the whole
            // visible height.
            GUI.DrawTexture(new Rect(0, (1080 - heightGUI) / 2, widthGUI, heightGUI), bg);
			// In PvP mode the online status wins over menuPosition: the connecting, party-list or
			// track-choice screen replaces the normal screen and its overlays.
			if (isPvPMode&&ClientScript.status == ClientScript.Status.CONNECTING) {
				ConnectingGUI();
			}
			else if (isPvPMode&&ClientScript.status == ClientScript.Status.CREATEPARTY) {
				CreatePartyGUI();
			} else if (isPvPMode&&ClientScript.status == ClientScript.Status.CHOOSE_TRACK) {
				chooseTraceGUI();
			}
			else {
			switch(menuPosition)
			{
			case "Login":
				Login();
				break;
			case "StartDesktop":
				StartDesktop();
				break;
			case"MainMenu":
				MainMenu();
				break;
			// When online, the company screen is drawn and then covered by bg, and the track
			// chooser is drawn over it.
			case "Company":
					if(!ClientScript.isPvP)
						Company ();
					else {
						Company();
						GUI.DrawTexture(new Rect(0,0,widthGUI,1080),bg);
						chooseTraceGUI();
					}
				break;
			case"Workshop":
				Workshop();
				break;
			case "Sale":
				// With the Sale flag set, this case draws nothing, and the overlay pass below
				// shows SaleGUI instead (except in the workshop).
				if(!Sale)
					SaleGUI();
				break;
			case"Concret":
				ConcretGUI();
				break;
			case "In_App":
				In_AppGUI();
				break;
			case "Quest":
				QuestGUI();
				break;
			case "QuestAnswer":
				QuestAnswerGUI();
				break;
			case "Invate":
				InvateGUI();
				break;
			case"Settings":
				SettingsGUI();
				break;
			case"Profile":
				ProfileGUI();
				break;
			case "Friend":
                FriendGUI();
                break;
			case "Load":
				LoadGUI();
				break;

			}
				// Overlays follow the screen in this fixed order, so later ones such as the tour
				// bonus lie above earlier ones, and several can show at once.
				if(Promo)
				{
					Login();
				}
				if(In_AppSet)
				{
					In_AppGUI();
				}
				if(BuyMotoOffer)
				{
					BuyMotoOfferGUI();
				}
				if(Sale&&menuPosition!="Workshop")
				{
					SaleGUI();
				}
				if(_Concret)
				{
					ConcretGUI();
				}
				if(CommingSoon)
				{
					CommingGUI();
				}
				if(isAskExit)
				{
					AskExitGUI ();
				}
				if(TourBonuseSet)
				{
					TourBonuseGUI();
				}

			}
		Texture2D texture = new Texture2D(1,1);
		texture.SetPixel(0,0,new Color(0f, 0f, 0f));
		texture.Apply();
		Destroy (texture);
		}
	}

	/// <summary>
	/// Offers the item at BuyIndex of the tournament saved in "Tournament", at most once. This
	/// happens only if its offer key is unset, it is not marked bought in the moto or wheel bought
	/// array, and isOffer is true. For a non-wheel tournament with BuyIndex 3 the key is
	/// "Moto_3_buyed". Showing the offer sets that key; in every other case ShowSaleGUI is invoked
	/// after half a second.
	/// </summary>
	public void showBuyMotoOffer() {
		int i = PlayerPrefs.GetInt("Tournament");
		BuyMotoOfferIndex = _gameData._TurnamentData [i].BuyIndex;
		bool[] itemBought = PlayerPrefsX.GetBoolArray (_gameData._TurnamentData [i].isWheel ? "WheelData_itemBought" : "Data_itemBought");
		string key = (_gameData._TurnamentData [i].isWheel ? "Wheel_" : "Moto_") + BuyMotoOfferIndex + "_buyed";
		if (!PlayerPrefsX.GetBool (key, false) && !itemBought [BuyMotoOfferIndex] && _gameData._TurnamentData [i].isOffer) {
			BuyMotoOffer = true;
			PlayerPrefsX.SetBool (key, true);
		} else
			Invoke ("ShowSaleGUI", 0.5f);
	}

	/// <summary>
	/// A top bar holds the room-name field, a create button and a back button, above the track list
	/// window. Create acts only once a track is picked (numTrack &gt;= 0). It resets the menu to
	/// the tournament list, stores the level-loading prefs with the chosen track name, loads scene
	/// 3 and sends the party request under nameRoom.
	/// </summary>
	public void chooseTraceGUI() {
		nameRoom = GUI.TextField (OnTop(new Rect (650, 0, 620, 100)), nameRoom, GreenBtn);
		// TraceGUI is drawn as window id 0, the same id that CreatePartyGUI uses for RoomGUI.
		GUI.Window (0, new Rect(460, 150, 1000, 880), TraceGUI, string.Empty);

		if (GUI.Button(OnTop(new Rect(1290, 0, 620, 100)), HelpText[35], GreenBtn)) {
			if (numTrack >= 0) {
				_gameData.SetGameBought (_TourNumber);
				SetArrayGameData ("Company");
				MoneyDataSet ();
				_GlobalItemPos=0;
				koef=780f;
				CaruFinish=780f;
				menuPosition = "Company";
				SetArrayGameData ("Turnament");
				_GlobalPos = "Tour";
				
				PlayerPrefs.SetInt ("LevelLoad",4);
				Application.LoadLevel(3);
				PlayerPrefs.SetString ("LoadLevelName", _gameData.raceTracks[numTrack]);
				PlayerPrefs.SetInt ("LevelInTournament",1);
				PlayerPrefs.SetInt ("NowLoadInt",1);
				PlayerPrefs.SetInt ("Tournament",1);
				ClientScript.SendCreateParty (nameRoom);
			}
		}

		// Back returns the client to the party list state.
		if (GUI.Button(OnTop(new Rect(10, 0, 620, 100)), HelpButtonText[1], GreenBtn)) {
			ClientScript.BackToCreateParty ();
		}
	}

	/// <summary>
	/// Lists the tracks down the 880-high window, 100 units per row, with drag scrolling and
	/// momentum. lastMovePvP is a running average of drag speed (nine tenths old, one tenth new),
	/// and after release it decays by 2 percent per GUI call while still moving the list. The
	/// offset is clamped between maxYParty and 0. With 10 tracks maxYParty is min(-1100 + 880, 0) =
	/// -220, and with 7 or fewer it is 0, so the list cannot scroll. The scroll fields are shared
	/// with RoomGUI, so the position carries over between the two lists.
	/// </summary>
	public void TraceGUI(int windowID) {
		List<ClientScript.Party> partyList = ClientScript.ListAvailableParty();
		
		float maxYParty = Mathf.Min (-(_gameData.raceTracks.Length + 1) * 100 + 880, 0);
		
		if (Input.GetMouseButton(0))
		{
			if (lastYPvP >= 0)
			{
				lastMovePvP = (lastMovePvP * 9 + lastYPvP - Input.mousePosition.y) / 10;
				offsetProfileYPvP += lastYPvP - Input.mousePosition.y;
			}
			lastYPvP = Input.mousePosition.y;
			print(lastMovePvP);
		} else {
			lastMovePvP *= 0.98f;
			offsetProfileYPvP += lastMovePvP;
			print(lastMovePvP);
			lastYPvP = -1;
		}
		if (offsetProfileYPvP < maxYParty)
		{
			offsetProfileYPvP = maxYParty;
		}
		if (offsetProfileYPvP > 0)
		{
			offsetProfileYPvP = 0;
		}
		// The selected track is drawn as a Box on a light grey background, which is swapped into
		// GreenBtn and restored straight after. Every other row is a button that selects its
		// track.
		for (int i = 0; i < _gameData.raceTracks.Length; i++) {
			if (numTrack == i) {
				Texture2D texture = new Texture2D(1,1);
				texture.SetPixel(0,0,new Color(0.8f, 0.8f, 0.8f));
				texture.Apply();
				Texture2D bg = GreenBtn.normal.background;
				GreenBtn.normal.background = texture;
				GUI.Box(new Rect(20, offsetProfileYPvP + i * 100 + 20, 960, 90), HelpText[40] + " " + (i + 1), GreenBtn);
				Destroy(texture);
				GreenBtn.normal.background = bg;
			} else if (GUI.Button(new Rect(20, offsetProfileYPvP + i * 100 + 20, 960, 90), HelpText[40] + " " + (i+1), GreenBtn)) {
				numTrack = i;
			}
		}
	}

	/// <summary>
	/// ClientScript.timerConnecting counts GUI calls, and from 1500 on a second line, HelpText[41],
	/// appears. Cancel returns to the main menu, leaves PvP mode and plays the first button sound.
	/// </summary>
	public void ConnectingGUI() {
		GUI.Box(new Rect (610, 400, 700, 300),string.Empty,PopupBg);
		ClientScript.timerConnecting++;
		ClearText.alignment=TextAnchor.MiddleCenter;
		if (ClientScript.timerConnecting < 1500) {
			GUI.Box(new Rect (660, 450, 600, 100),"<size=50>" + HelpText[32] + "</size>",ClearText);
		} else {
			GUI.Box(new Rect (635, 395, 650, 100),"<size=50>" + HelpText[32] + "</size>",ClearText);
			GUI.Box(new Rect (635, 460, 650, 100),"<size=40>" + HelpText[41] + "</size>",ClearText);
		}

		if (GUI.Button(new Rect (710, 550, 500, 100),HelpButtonText[1],GreenBtn)) {
			menuPosition="MainMenu";
			isPvPMode=false;
			ButtonSound.clip=buttonSound[0];
			ButtonSound.enabled=true;
			ButtonSound.Play();
		}
	}
	/// <summary>
	/// The top bar switches the client to track choice, refreshes the party list, or goes back to
	/// the main menu, leaving PvP mode. The party window is drawn under it.
	/// </summary>
	public void CreatePartyGUI() {
		if (GUI.Button(OnTop(new Rect (650, 0, 620, 100)),HelpText[33],GreenBtn)) {
			ClientScript.statusChooseTrack();
		}
		if (GUI.Button(OnTop(new Rect (1290, 0, 620, 100)),HelpText[34],GreenBtn)) {
			ClientScript.refreshListParty();
		}
		if (GUI.Button(OnTop(new Rect (10, 0, 620, 100)),HelpButtonText[1],GreenBtn))
		{
			menuPosition="MainMenu";
			isPvPMode=false;
			ButtonSound.clip=buttonSound[0];
			ButtonSound.enabled=true;
			ButtonSound.Play();
		}
		GUI.Window(0, new Rect(460, 150, 1000, 880), RoomGUI, string.Empty);
	}

	/// <summary>
	/// Scrolls the way TraceGUI does, but over the available parties, so maxYParty comes from
	/// partyList.Count. Clicking a row joins that party and passes it to RunTrack.
	/// </summary>
	public void RoomGUI(int windowID) {
		List<ClientScript.Party> partyList = ClientScript.ListAvailableParty();

		float maxYParty = Mathf.Min (-(partyList.Count + 1) * 100 + 880, 0);

		if (Input.GetMouseButton(0))
		{
			if (lastYPvP >= 0)
			{
				lastMovePvP = (lastMovePvP * 9 + lastYPvP - Input.mousePosition.y) / 10;
				offsetProfileYPvP += lastYPvP - Input.mousePosition.y;
			}
			lastYPvP = Input.mousePosition.y;
			print(lastMovePvP);
		} else {
			lastMovePvP *= 0.98f;
			offsetProfileYPvP += lastMovePvP;
			print(lastMovePvP);
			lastYPvP = -1;
		}
		if (offsetProfileYPvP < maxYParty)
		{
			offsetProfileYPvP = maxYParty;
		}
		if (offsetProfileYPvP > 0)
		{
			offsetProfileYPvP = 0;
		}
		for (int i = 0; i < partyList.Count; i++) {
			if (GUI.Button(new Rect(20, offsetProfileYPvP + i * 100 + 20, 960, 90), partyList[i].namename  + " : " + partyList[i].trackName, GreenBtn))
			{	
				ClientScript.connectToParty(partyList[i]);
				RunTrack (partyList[i]);
			}
		}
	}
}
