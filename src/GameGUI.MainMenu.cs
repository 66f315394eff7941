/*
 * Draws the immediate-mode Unity GUI for the main menu, the currency top bar and a horizontally
 * scrolling carousel of tournaments or tracks, with coordinates laid out on a 1920 by 1080 canvas
 * and many sizes scaled by _correct. Each method both draws and reacts to clicks in the same call,
 * mostly by setting menuPosition and playing the shared button sound. The flags In_AppSet,
 * CommingSoon, TourBonuseSet, Promo, _Concret and BuyMotoOffer gate most clicks, so an open popup
 * blocks the menu behind it. The shared ClearText style is changed repeatedly, so blocks reset its
 * size, font, alignment or colour before drawing. Company calls TopBarGUI first and keeps koef,
 * CaruFinish and _GlobalItemPos between calls to animate the carousel.
 */
using UnityEngine;
using System;
using PlayerIOClient;
public partial class GameGUI : MonoBehaviour {
	#region MainMenu
	void MainMenu() 
	{
		// Disconnect is called on every call of MainMenu, so whenever the main menu is drawn, any
		// session opened by the PvP button is dropped.
		ClientScript.Disconnect();
		ClearText.fontSize = 110;
		ClearText.alignment = TextAnchor.MiddleCenter;
		ClearText.font=LightFont;
		ClearText.fontStyle=FontStyle.Normal;
		
		float w=GameName.width;
		float h=GameName.height;
		// Centres the logo on the canvas and then lifts it 315 px; for example a logo 800 wide
		// gets x = (1920 - 800) / 2 = 560.
		GUI.DrawTexture(new Rect((1920-w)/2f,(1080-h)/2f-315,w,h),GameName);
		
#region FB
        // The Facebook offer is shown only while the saved "FbLogion" flag is 0; one click sets it
        // to 1, so the reward can be collected once per saved profile.
        if (!CommingSoon && !isAskExit && PlayerPrefs.GetInt("FbLogion") == 0)
        {
            // GUI.Button is evaluated before the popup flags, so the button still draws and takes
            // the click even when a popup blocks the reward.
            if (GUI.Button(new Rect(1920 - 430*_correct - 20, 1080 - 88 * _correct - 5, 430*_correct, 88 * _correct), "", FB_Bg) && !In_AppSet && !CommingSoon && !TourBonuseSet && !Promo)
            {
                PostingFacebook.Post();
                // Adds 12 brilliants and writes the new total to "BrilliantCount" right away, so
                // the reward survives a restart.
                GameData.MyBrilliant += 12;
                PlayerPrefs.SetInt("FbLogion", 1);
                PlayerPrefs.SetInt("BrilliantCount", GameData.MyBrilliant);
            }
            ClearText.fontSize = 50;
            ClearText.font = BlackFont;
            GUI.Box(new Rect(1640, 940, 150, 150), "+" + _gameData.PromoFb, ClearText);
            ClearText.fontSize = 25;
            GUI.Box(new Rect(1228, 920, 400, 150), "" + MainText[7], ClearText);
            ClearText.fontSize = 25;
            GUI.Box(new Rect(1228, 955, 400, 150), "" + MainText[8], ClearText);
            ClearText.normal.textColor = Color_One;
        }
#endregion
		
		ClearText.fontSize = 110;
		ClearText.alignment = TextAnchor.MiddleCenter;
		ClearText.font=LightFont;
		ClearText.fontStyle=FontStyle.Normal;
		
		// Lays out a 2x2 grid of 600 by 212.5 buttons: the columns start at x 360 and 960 and meet
		// at the screen centre, and the rows start at y 397.5 and 610, so they touch. Each 180 by
		// 153 icon is centred in its button and raised 15 px, e.g. the first icon lands at x 570,
		// y 412.25.
		float _w=600;
		float _h=212.5f;
		float _itemButtonWidth=180;
		float _itemButtonHeight=153*1;
		float _w1=960-_w;
		float _w2=960;
		float _h1=(540-_h)+70;
		float _h2=610;
		float _itemButtonW1=_w1+((_w-_itemButtonWidth)/2);
		float _itemButtonW2=_w2+((_w-_itemButtonWidth)/2);
		float _itemButtonH1=_h1+((_h-_itemButtonHeight)/2)-15;
		float _itemButtonH2=_h2+((_h-_itemButtonHeight)/2)-15;
		
		// Inside this branch CommingSoon is already false, so only isAskExit turns the button into
		// an inert box; while any popup flag is set the button is always drawn as a box that
		// cannot be clicked.
		if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo)
		{
			if (CommingSoon || isAskExit)
			{
				GUI.Box(new Rect(_w1, _h1, _w, _h), "" + MainText[0], Button);
			}
			else if (GUI.Button(new Rect(_w1, _h1, _w, _h), "" + MainText[0], Button))
			{
				OpenTournaments();
				// Clearing isPvPMode makes the Tour back button in Company return to the main menu
				// instead of the multiplayer party screen.
				isPvPMode = false;
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play();
			}
		}
		else
		{
			GUI.Box(new Rect(_w1, _h1, _w, _h), "" + MainText[0], Button);
		}
		// Each icon is drawn after its button so it sits on top of it, whether the button is live
		// or inert.
		GUI.DrawTexture(new Rect(_itemButtonW1,_itemButtonH1,_itemButtonWidth,_itemButtonHeight),Company_ico);
			
		if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo)
		{
			if (CommingSoon || isAskExit)
			{
				GUI.Box(new Rect(_w2, _h1, _w, _h), "" + MainText[1], Button);
			}
			else if (GUI.Button(new Rect(_w2, _h1, _w, _h), "" + MainText[1], Button))
			{
				OpenWorkshop();
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play();
			}
		}else
		{
 				GUI.Box(new Rect(_w2, _h1, _w, _h), "" + MainText[1], Button);
		}
				GUI.DrawTexture(new Rect(_itemButtonW2,_itemButtonH1,_itemButtonWidth,_itemButtonHeight),WorkShop_ico);
			
		if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo)
		{
		if (CommingSoon || isAskExit)
		{
			GUI.Box(new Rect(_w1, _h2, _w, _h), "" + MainText[2], Button);
		}
		else if (GUI.Button(new Rect(_w1, _h2, _w, _h), "" + MainText[2], Button))
		{
			SetStatistic("ПРОФИЛЬ","Opened","GameMenu");
			
			menuPosition = "Profile";
			ButtonSound.clip = buttonSound[0];
			ButtonSound.enabled = true;
			ButtonSound.Play();
		}
		}else
		{
 				GUI.Box(new Rect(_w1, _h2, _w, _h), "" + MainText[2], Button);
		}
		GUI.DrawTexture(new Rect(_itemButtonW1,_itemButtonH2,_itemButtonWidth,_itemButtonHeight),Profile_ico);
		
		if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo)
		{
		if (CommingSoon || isAskExit)
		{
			GUI.Box(new Rect(_w2, _h2, _w, _h), "" + MainText[4], Button);
		}
		else if (GUI.Button(new Rect(_w2, _h2, _w, _h), "" + MainText[4], Button))
		{
			// Connects to the "Racer" room and sets isPvPMode, which later routes the Tour back
			// button in Company to ClientScript.BackToCreateParty.
			ClientScript.Connect("Racer");
			isPvPMode = true;
			ButtonSound.clip = buttonSound[0];
			ButtonSound.enabled = true;
			ButtonSound.Play();
		}
		}else
		{
 				GUI.Box(new Rect(_w2, _h2, _w, _h), "" + MainText[4], Button);
		}
		GUI.DrawTexture(new Rect(_itemButtonW2,_itemButtonH2,_itemButtonWidth,_itemButtonHeight),Trial_ico);
		
		if (!CommingSoon && !isAskExit)
		{
			// The gear is drawn as a box, while a larger invisible button offset up and left
			// handles the click, giving a bigger hit area than the picture.
			GUI.Box(new Rect(20*_correct, 1080 - 120 * _correct, 96*_correct, 106*_correct), "", ButtonSettings);
			if (GUI.Button(new Rect(-4*_correct, 1080 - 145 * _correct, 144*_correct, 159*_correct), "", new GUIStyle())&& !In_AppSet && !CommingSoon && !TourBonuseSet && !Promo)
			{
				menuPosition = "Settings";
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play();
			}
		}

		// testSale may raise STOCK_SHOW; it is turned into Sale = true once and then cleared, so
		// the sale is only flagged on the call that sees it raised.
		testSale();
		if(STOCK_SHOW)
		{
			Sale=true;
			STOCK_SHOW=false;
		}
		if(STOCK_WORK)
		{
			testSaleAllBought();
			
			var myDate = System.DateTime.Now;
			System.DateTime EndingData = System.DateTime.Now;
			System.TimeSpan timeLeft= myDate.TimeOfDay;
			try
			{
				// The end time is stored as the string form of DateTime.ToBinary. If the key is
				// missing or does not parse, EndingData keeps a moment read just after myDate, so
				// the check below does not return and the badge shows about 0:0:0.
				EndingData=System.DateTime.FromBinary(Int64.Parse(PlayerPrefs.GetString("StockEndingData")));
			}
			catch{}
			if(myDate>EndingData)
			{
				// Returning here ends MainMenu early, so while STOCK_WORK is set and the sale has
				// ended, the In-App badge below is not drawn either.
				return;
			}
			timeLeft=EndingData-myDate;	
			GUI.DrawTexture(new Rect(1722, 576, 130, 20),Ticket_bg_down);
			GUI.DrawTexture(new Rect(1726, 576, 125, 10),Ticket_loader);
			GUI.Box(new Rect(1920 - 170*_correct, 540 - (161*_correct)/2 , 161*_correct, 161*_correct),"",Ticket_bg);
			ClearText.fontSize = 30;
			ClearText.fontStyle= FontStyle.Bold;
			// The parts of timeLeft are joined unpadded, so 5 minutes 7 seconds shows as "0:5:7".
			if(GUI.Button(new Rect(1920 - 170*_correct, 540 - (161*_correct)/2 , 161*_correct, 161*_correct),"АКЦИЯ" +"\n"+timeLeft.Hours +":"+ timeLeft.Minutes+
				":"+timeLeft.Seconds,ClearText)&& !In_AppSet)
			{	
				// Only In_AppSet blocks this button, unlike the menu buttons, which check all the
				// popup flags.
				menuPosition = "Sale";
			}
		}

		if(_gameData.ActiveIn_App)
		{
			float In_App_pos=60;

			GUI.DrawTexture(new Rect(1722, 183+In_App_pos, 130, 20),Ticket_bg_down);
			// The loader width is 125 - 100 / In_App_Time_Start * In_App_Time_End; with Start 600
			// and End 300 it is 125 - 50 = 75, so the bar lengthens as the remaining time falls
			// and is full at 0.
			GUI.DrawTexture(new Rect(1726, 187+In_App_pos, 125-(1f * (100f/In_App_Time_Start* In_App_Time_End)) , 10),Ticket_loader);
			if(GUI.Button(new Rect(1920 - 170*_correct,30+In_App_pos, 161*_correct, 161*_correct),"In-App",Ticket_bg))
			{
				if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo)
				{
					In_AppSet=true;
					// Random.Range with int arguments excludes the upper bound, so the index is 0
					// to Count - 1.
					InAppView=UnityEngine.Random.Range(0,_gameData._InAppData.Count);
					SetArrayGameData("InApp");
				}
				// The sound plays on every click, even when a popup flag stops the In-App view
				// from opening.
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play();
			}
			InAppText.alignment=TextAnchor.MiddleLeft;
			InAppText.fontSize=23;
			GUI.DrawTexture(new Rect(1692, 115+In_App_pos, 80, 76),InAppClock);
			GUI.Box(new Rect(1920 - 105*_correct, 31+In_App_pos, 161*_correct, 161*_correct),"" + TimeFormat(In_App_Time_End),InAppText);
		}
	}
	#endregion
	
	#region TopBarGUI
	void TopBarGUI()
	{
		// Label topbar //
		GUI.DrawTexture(OnTop( new Rect(0, 0, 1920 , 55 * _correct)),Conbg);

		ClearText.alignment = TextAnchor.MiddleLeft;
		ClearText.fontSize = 60;
		ClearText.normal.textColor = Color_Four;
		
			// The three invisible top-bar hotspots set the same state, opening the Workshop with
			// _NameHide "Money", and differ only in the values written to _hideKoef and
			// _hideCaruFinish (780, -1470, -5970).
			if (!BuyMotoOffer && GUI.Button(OnTop(new Rect(1625, 0, 270, 85)), "", ClearText))
			{
				if (!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret)
				{
					
					
					SetStatistic("ВАЛЮТА","Открыть","GameMenu");
					
					menuPosition = "Workshop";
					
					_hide=true;
					_NameHide="Money";
					// The current GUI.color is saved so Company can restore it after tinting the
					// carousel with _hideColor.
					_oldColor=GUI.color;
					_hideKoef=780;
					_hideCaruFinish=780;
				}
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play();
			}
		GUI.DrawTexture(OnTop(new Rect(1110*_correct, 6*_correct, 152*_correct, 39*_correct)), MedalBg);
		
			
		GUI.DrawTexture(OnTop(new Rect(1045*_correct, -6, 60*_correct, 60*_correct)), Cristall);
		
		// Prints the brilliant balance beside the crystal icon; the gold balance is drawn the same
		// way further on.
		GUI.Box(OnTop(new Rect(1346+220*_correct, 22, 200, 50)), "" + GameData.MyBrilliant, ClearText);
		
		//medal up
			GUI.Box(OnTop(new Rect(1225*_correct, 9*_correct, 34*_correct, 34*_correct)), "", MedalUp);
			
		if (!BuyMotoOffer && GUI.Button(OnTop(new Rect(1300, 0, 270, 85)), "", ClearText))
			{
				if (!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret)
				{
					
					
					SetStatistic("ВАЛЮТА","Открыть","GameMenu");
					
					menuPosition = "Workshop";
					
					_hide=true;
					_NameHide="Money";
					_oldColor=GUI.color;
					_hideKoef=-1470;
					_hideCaruFinish=-1470;
					
				}
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play();
			}
		
		GUI.DrawTexture(OnTop(new Rect(889*_correct, 6*_correct, 152*_correct, 39*_correct)), MedalBg);
			
		GUI.DrawTexture(OnTop(new Rect(834*_correct, 3*_correct, 50*_correct, 50*_correct)), Gold);
		
		GUI.Box(OnTop(new Rect(1000 +229*_correct, 22, 200, 50)), "" + GameData.MyGold, ClearText);
		
		//medal up
			
		GUI.Box(OnTop(new Rect(1005*_correct, 9*_correct, 34*_correct, 34*_correct)), "", MedalUp);
		
if (!BuyMotoOffer && GUI.Button(OnTop(new Rect(950, 0, 270, 85)), "", ClearText))
			{
				if (!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret)
				{
					
					
					SetStatistic("ВАЛЮТА","Открыть","GameMenu");
					
					menuPosition = "Workshop";
					
					_hide=true;
					_NameHide="Money";
					_oldColor=GUI.color;
					_hideKoef=-5970;
					_hideCaruFinish=-5970;
					
				}
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play();
			}
	}
	#endregion
	
	#region Company
	void Company() 
	{
		TopBarGUI();
				// The back button has two roles: with tracePos false it leaves the screen
				// according to _GlobalPos, with tracePos true it only rewinds the carousel and
				// clears tracePos.
				if(tracePos==false){
								GUI.Box(OnTop(new Rect(10 * _correct, 0, 163*_correct, 55*_correct)), "", BackButton);
			if(!BuyMotoOffer && GUI.Button(OnTop(new Rect(0, 0, 250 * _correct, 100 * _correct)), "", new GUIStyle()))
			{
				if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret)
				{
					// "Tour" goes back to the party screen in PvP mode or to the main menu
					// otherwise, "Track" goes back to the tournament list, and any other value
					// does nothing but play the sound.
					switch (_GlobalPos)
					{
						case "Tour":
							if(isPvPMode)
							{
								ClientScript.BackToCreateParty();
							}else
							{
								isInfoCloseTour=false;
								
								SetStatistic("MainMenu","Opened","GameMenu");
								menuPosition = "MainMenu";
							}
								
							break;
						case "Track":
							OpenTournaments();
							break;
					}
					
				}
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play();
			}
				}else
					
			if(tracePos){
								GUI.Box(OnTop(new Rect(10 * _correct, 0, 163*_correct, 55*_correct)), "", BackButton);
			if(!BuyMotoOffer && GUI.Button(OnTop(new Rect(0, 0, 250 * _correct, 100 * _correct)), "", new GUIStyle()))
			{
				if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret)
				{
				// Rewinds to the first item: koef jumps to -720 and then eases toward the target
				// 780 on later calls, so the carousel visibly slides in.
				_GlobalItemPos=0;
							koef=-720;
							CaruFinish=780;
					tracePos=false;	
				}
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play();
			}
			}
		//bonus money
		if(!BuyMotoOffer && GUI.Button(new Rect(1625, 5, 270, 70), "", ClearText))
		{
				if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret)
				{
					_hide=true;
					_hideGlobalPos="Tour";
					_oldColor=GUI.color;
					_hideKoef=780;
					_hideCaruFinish=780;
					_NameHide="Money";
					
					menuPosition = "Workshop";
					
				}
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play();
		}
		
// The left third of the screen steps back one item and moves the target 750 px right, allowed only
// while CaruFinish < 670, so from the start value 780 no further left step is possible.
if(!BuyMotoOffer && GUI.Button(new Rect(0,250,350,600), "", ClearText)&& !_Concret && !In_AppSet && !In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret &&  CaruFinish < 670) 
		{
			_GlobalItemPos--;
			CaruFinish+=750;
		}
		// With _DataLenght 5 the limit is -(3750 - 2200) = -1550, so the target can step 780, 30,
		// -720, -1470, -2220 and then stops, giving five positions for indices 0 to 4.
		if(!BuyMotoOffer && GUI.Button(new Rect(1570,250,350,600), "", ClearText)&& !_Concret && !In_AppSet && !In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret && CaruFinish > -(_DataLenght*750-2200)) 
		{
			_GlobalItemPos++;
			CaruFinish-=750;
		}
		// Lerp by Time.deltaTime * 2 moves koef part of the way toward CaruFinish on each call, so
		// the slide eases out and its speed depends on frame time.
		koef = Mathf.Lerp(koef,CaruFinish,Time.deltaTime*2);
		if(_hide)
		GUI.color=_hideColor;
		for (int i = 0; i < _DataLenght; i++) 
		{
			// Clamps an index that ran past the end and snaps both koef and the target; with 5
			// items they become (-5 + 2) * 750 = -2250.
			if(_GlobalItemPos + 1 > _DataLenght)
			{
				_GlobalItemPos=_DataLenght-1;
				koef=(-_DataLenght+2)*750;
				CaruFinish=(-_DataLenght+2)*750;;
			}else if(_GlobalItemPos <0)
			{
				_GlobalItemPos=0;
			}
			
			pos = 0;
			// Items are spaced 750 px apart; with koef at 780, item 0 sits at x 608 and item 1 at
			// 1358.
			pos = koef + i *750-172;
			
				BuyButton.fontSize = 40;
				

				ClearText.fontStyle= FontStyle.Bold;
				ClearText.normal.textColor = Color_Four;
				ClearText.fontSize = 30;
				ClearText.alignment = TextAnchor.UpperLeft;
				//item
				GUI.DrawTexture(new Rect(pos - 145, 190,1000,550), _itemTexture[i]);
			
			// item open
				ClearText.alignment = TextAnchor.MiddleLeft;
				switch (_GlobalPos)
				{
					case "Tour":
					
					//tour select
						if(_gameData._TurnamentData[i]._itemOpened)
						{
					TransparentPopupBg.alignment = TextAnchor.LowerCenter;
						GUI.Box(new Rect(pos, 190, 700, 541), "" + _itemName[i], TransparentPopupBg);
					ClearText.normal.textColor = Color_One;
							int firstPlaces=0,topTwoPlaces=0,topThreePlaces=0;
							for (int g=0;g<_gameData._TurnamentData[i].Tracks.Length;g++)
							{
								// A lower _itemLevelPosition means a better result. Position 1
								// counts toward all three tallies, 2 toward topTwoPlaces and
								// topThreePlaces, 3 toward topThreePlaces only, and 4 toward none.
								switch(_gameData._TurnamentData[i].Tracks[g]._itemLevelPosition)
								{
										case 4:
								
												break;
										case 3:
												topThreePlaces++;
												break;
										case 2:
												topTwoPlaces++;
												topThreePlaces++;
												break;
										case 1:
												firstPlaces++;
												topTwoPlaces++;
												topThreePlaces++;
												break;
								}
							}
							// Counts, for each tier, the tracks whose status _Gold is 0, then
							// shows only the best tier met by all tracks, gold first. A tournament
							// with no tracks matches all three counts at 0 and gets the gold
							// medal.
							float BronzeTrackCount=0;
							float SilverTrackCount=0;
							float GoldenTrackCount=0;
							ClearText.alignment = TextAnchor.MiddleRight;
							for(int e=0; e < _gameData._TurnamentData[i].Tracks.Length; e++)
							{
							if(_gameData._TurnamentData[i].Tracks[e]._BronzeStatusData._Gold==0)
							{
								BronzeTrackCount++;
							}
							if(_gameData._TurnamentData[i].Tracks[e]._SilverStatusData._Gold==0 )
							{
								SilverTrackCount++;
							}
							if(_gameData._TurnamentData[i].Tracks[e]._GoldStatusData._Gold==0)
							{
								GoldenTrackCount++;
							}
							}
							if(GoldenTrackCount==_gameData._TurnamentData[i].Tracks.Length)
							{
								GUI.DrawTexture(new Rect(pos + 285, 720, (120*_correct)*0.8f, (120*_correct)*0.8f), Medal_Bg_Up_Gold);
							}else
							if(SilverTrackCount==_gameData._TurnamentData[i].Tracks.Length)
							{
								GUI.DrawTexture(new Rect(pos + 285, 720, (120*_correct)*0.8f, (120*_correct)*0.8f), Medal_Bg_Up_Silver);								
							}else
							if(BronzeTrackCount==_gameData._TurnamentData[i].Tracks.Length)
							{
								GUI.DrawTexture(new Rect(pos + 285, 720, (120*_correct)*0.8f, (120*_correct)*0.8f), Medal_Bg_Up_Bronze);	
							}
							
							ClearText.alignment = TextAnchor.MiddleLeft;
						
					//TextInfo
						if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret)
						{
						// While the locked-tournament popup is open, opened tournaments show an
						// inert box instead of a clickable area.
						if(isInfoCloseTour)
							{
								GUI.Box(new Rect(pos, 290, 700, 541), "", ClearText);
							}
							if(!BuyMotoOffer && !isInfoCloseTour && GUI.Button(new Rect(pos, 290, 700, 541), "", ClearText))
							{
								OpenTracks(i);
								
								ButtonSound.clip = buttonSound[0];
								ButtonSound.enabled = true;
								ButtonSound.Play();
							}
						}
						}else
						{//moot proxid
							// A locked tournament shows the blocked picture; clicking it sets
							// isInfoCloseTour, and the popup with HelpText[30] stays until OK
							// clears it.
							GUI.DrawTexture(new Rect(pos + 157, 460, 378,204.4f), _MotoBlockedTexture);
							if(isInfoCloseTour)
							{
							// The return value is ignored here, so this button only draws the name
							// while the popup covers the screen.
							GUI.Button(new Rect(pos, 190, 700, 541), "" + _itemName[i], TransparentPopupBg);
							GUI.Box(new Rect(485, 260, 950, 560), "", PopupBg);
							ClearText.fontSize = 55;
								ClearText.fontStyle=FontStyle.Bold;
								ClearText.alignment=TextAnchor.MiddleCenter;
     							GUI.Box(new Rect(535, 340, 850, 360), "" + HelpText[30], ClearText);
								if(GUI.Button(new Rect(810, 725, 300, 80), "ОК",GreenBtn))
								{
									isInfoCloseTour=false;
								}
							}
							else if(GUI.Button(new Rect(pos, 190, 700, 541), "" + _itemName[i], TransparentPopupBg))
							{
							isInfoCloseTour=true;
							}
						}
						break;
					//track select
					case "Track":
ClearText.alignment = TextAnchor.MiddleCenter;
				// Any exception, such as an index out of range when the saved tournament has fewer
				// tracks than _DataLenght, is swallowed and that item is skipped for this call.
				try
				{
					if(_gameData._TurnamentData[PlayerPrefs.GetInt("Tournament")].Tracks[i]._itemOpened)
					{

							int tournament = PlayerPrefs.GetInt("Tournament");
							// Death counts are saved per tournament and track, e.g. tournament 2,
							// track 3 reads "DeadCount_2_3", and show 0 when never saved.
							string _Dead = "DeadCount_"+tournament+"_"+i;
							GUI.DrawTexture(new Rect(pos + 288 + 65, 720, 80, 80), DeadTex);
							TransparentPopupBg.alignment = TextAnchor.LowerLeft;
							GUI.Box(new Rect(pos + 380 + 65, 715, 740, 80), "" + PlayerPrefs.GetInt(_Dead, 0), TransparentPopupBg);
							TransparentPopupBg.alignment = TextAnchor.LowerCenter;
						ClearText.normal.textColor = Color_One;
							
							// Position 1 shows gold, 2 silver, 3 bronze and 4 no medal.
							switch(_gameData._TurnamentData[PlayerPrefs.GetInt("Tournament")].Tracks[i]._itemLevelPosition)
							{
								case 4:
									break;
								case 3:
										GUI.DrawTexture(new Rect(pos + 270 -40, 695, (120*_correct)*0.7f, (120*_correct)*0.7f), Medal_Bg_Up_Bronze);
									break;
								case 2:
										GUI.DrawTexture(new Rect(pos + 270 -40, 695, (120*_correct)*0.7f, (120*_correct)*0.7f), Medal_Bg_Up_Silver);
									break;
								case 1:
										GUI.DrawTexture(new Rect(pos + 270 -40, 695, (120*_correct)*0.7f, (120*_correct)*0.7f), Medal_Bg_Up_Gold);
									break;
							}
							if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret && !BuyMotoOffer)
							{
							if (GUI.Button(new Rect(pos, 290, 700, 541), "", ClearText))
							{
								RunTrack(true);
								
								ButtonSound.clip = buttonSound[0];
								ButtonSound.enabled = true;
								ButtonSound.Play();
							}
							}
					}else
					{
						GUI.DrawTexture(new Rect(pos + 150, 460, 378,204.4f), _MotoBlockedTexture);
					}
				}catch{}
						break;
				}
		// Resets the text colour after each item so the colour set for one item does not carry
		// over to the next.
		ClearText.normal.textColor = Color_One;


		}
		
		
		// Restores the colour saved before tinting, and the next lines force full opacity so the
		// counter is never drawn faded.
		if(_hide)
		{
			GUI.color=_oldColor;
		}
		
		GUI.color=new Color(GUI.color.r, GUI.color.g, GUI.color.b,1f);
		GUI.color=new Color(GUI.color.r,GUI.color.g, GUI.color.b, 1f);
		GUI.color=new Color(GUI.color.r, GUI.color.g, GUI.color.b,1f);
		ClearText.fontSize = 45;
		ClearText.alignment = TextAnchor.MiddleCenter;
		// Shows the one-based position among all items, e.g. "3/5" when _GlobalItemPos is 2 and
		// _DataLenght is 5.
		GUI.Box(new Rect(610, 680, 700, 541), "" + (_GlobalItemPos+1)+"/"+_DataLenght, ClearText);

	}
	#endregion
}
