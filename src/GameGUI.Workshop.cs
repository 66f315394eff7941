using UnityEngine;
using System;
using System.Linq;
using Soomla;
using Soomla.Store;
#if UNITY_5_4_OR_NEWER
using UnityEngine.SceneManagement;
#endif

public partial class GameGUI : MonoBehaviour {

	void Workshop () {
		TopBarGUI();
		GUI.Box (OnTop(new Rect(10 * _correct ,0, 163 * _correct, 55 * _correct)),string.Empty,BackButton);	
		if (GUI.Button(OnTop(new Rect(0, 0, 250 * _correct, 100 * _correct)), string.Empty,new GUIStyle())) {
			if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret){
				menuPosition = "MainMenu";
			}
			ButtonSound.clip = buttonSound[0];
			ButtonSound.enabled = true;
			ButtonSound.Play ();
		}
		ButtonBottom.fontSize = 20;
		Selected_Btn.fontSize = 20;
		int koefH = 70;
		if (GameMarker != "Money") {
			if (GUI.Button (OnDown (new Rect ((1080 - 790) * _correct, 1080 - koefH * _correct, 174 * _correct, koefH * _correct)), string.Empty + WorkshopLang [0], ButtonBottom)) {
				if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret ){
					SetStatistic("ВАЛЮТА","Открыть","GameMenu");
					_hide = true;
					_hideEtape = 0;
					_NameHide = "Money";
					_oldColor = GUI.color;
				}
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play ();
				GameMarker = "Money";
			}
		} else {
			GUI.Button (OnDown (new Rect ((1080 - 790) * _correct, 1080 - koefH * _correct, 174 * _correct, koefH * _correct)), string.Empty + WorkshopLang [0], Selected_Btn);
		}
		if (GameMarker != "Bike") {
			if (GUI.Button (OnDown (new Rect ((1080 - 616) * _correct,  1080 - koefH * _correct, 174 * _correct, koefH * _correct)), string.Empty + WorkshopLang [1], ButtonBottom)) {
				if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret ){
					_hide = true;
					_hideEtape = 0;
					_NameHide = "Bike";
					_oldColor = GUI.color;
					SetStatistic("МОТОЦИКЛЫ","Открыть","GameMenu");
				}
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play ();
				GameMarker = "Bike";
			}
		} else {
			GUI.Button (OnDown (new Rect ((1080 - 616) * _correct, 1080 - koefH * _correct, 174 * _correct, koefH * _correct)), string.Empty + WorkshopLang [1], Selected_Btn);
		}
		if (GameMarker != "Detal") {
			if (GUI.Button (OnDown (new Rect ((1080 - 442) * _correct,  1080 - koefH * _correct, 174 * _correct, koefH * _correct)), string.Empty + WorkshopLang [2], ButtonBottom)) {
				if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret ){
					SetStatistic("ДЕТАЛИ","Открыть","GameMenu");
					_hide = true;
					_hideEtape = 0;
					_NameHide = "Detal";
					_oldColor = GUI.color;
				}
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play ();
				GameMarker = "Detal";
			}
		} else {
			GUI.Button (OnDown (new Rect ((1080 - 442) * _correct,  1080 - koefH * _correct, 174 * _correct, koefH * _correct)), string.Empty + WorkshopLang [2], Selected_Btn);
		}
		if (GameMarker != "Packs") {
			if (GUI.Button (OnDown (new Rect ((1080 - 268) * _correct,  1080 - koefH * _correct, 174 * _correct, koefH * _correct)), string.Empty + WorkshopLang [3], ButtonBottom)) {
				if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret ){
					SetStatistic("ПАКЕТЫ","Открыть","GameMenu");
					_hide = true;
					_hideEtape = 0;
					_NameHide = "Packs";
					_oldColor = GUI.color;
				}
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play ();
				GameMarker = "Packs";
			}
		} else {
			GUI.Button (OnDown (new Rect ((1080 - 268) * _correct,  1080 - koefH * _correct, 174 * _correct, koefH * _correct)), string.Empty + WorkshopLang [3], Selected_Btn);
		}
		GUI.DrawTexture (OnDown (new Rect ((1080 - 679) * _correct, 1080 - koefH * _correct, 63 * _correct, koefH * _correct)), BotCristal);
		GUI.DrawTexture (OnDown (new Rect ((1080 - 518) * _correct, 1080 - koefH * _correct, 83 * _correct, koefH * _correct)), BotMoto);
		GUI.DrawTexture (OnDown (new Rect ((1080 - 327) * _correct, 1080 - koefH * _correct, 65 * _correct, koefH * _correct)), BotSetting);
		GUI.DrawTexture (OnDown (new Rect ((1080 - 186) * _correct, 1080 - koefH * _correct, 96 * _correct, koefH * _correct)), BotPaks);

		if (GUI.Button (new Rect (0, 250f, 350f, 600f), string.Empty, ClearText) && !In_AppSet &&
		    !CommingSoon && !TourBonuseSet && !Promo && !_Concret && CaruFinish < (670f)) {
			_GlobalItemPos--;
			CaruFinish += 750f;
		}
		if (GUI.Button (new Rect (1920f - 350f, 250f, 350f, 600f), string.Empty, ClearText) && !In_AppSet &&
		    !CommingSoon && !TourBonuseSet && !Promo && !_Concret && CaruFinish > -(_DataLenght * 750 - 2200)){
			_GlobalItemPos++;
			CaruFinish -= 750f;
		}
		koef = Mathf.Lerp (koef, CaruFinish, Time.deltaTime * 2);
		if (_hide) {
			GUI.color = _hideColor;
		}
		BuyButton.fontStyle = FontStyle.Normal;
		BuyButton.fontSize = 50;
		for (int i = 0; i < _DataLenght; i++) {
			pos = koef - (170) + (i * 750);
			
			BuyButton.fontSize = 50;
			
			ClearText.fontStyle = FontStyle.Bold;
			ClearText.normal.textColor = Color_Four;
			ClearText.fontSize = 30;
			ClearText.alignment = TextAnchor.UpperLeft;
			if (_itemTexture [i]) {
				switch (GameMarketName){
				case "Money":
					GUI.Box (new Rect (pos, 190, 700, 541), string.Empty, TransparentPopupBg);
					break;
				case "Bike":
					TransparentPopupBg.alignment = TextAnchor.LowerCenter;
					if(_itemIsMine[i]) GUI.DrawTexture (new Rect (pos -170, 55 * _correct, 1024, 700), lightMoto);
					GUI.DrawTexture (new Rect (pos-165, 175 , 1024, 539), _itemTexture[i]);
					GUI.Box (new Rect (pos, 190, 700, 630),string.Empty + _itemName[i], TransparentPopupBg);
					break;
				case "Detal":
					TransparentPopupBg.alignment = TextAnchor.LowerCenter;
					if(_itemIsMine[i]) GUI.DrawTexture (new Rect(pos - 160, 55 * _correct, 1024, 700), lightWheel);
					GUI.DrawTexture (new Rect (pos -160, 215, 1024, 539), _itemTexture[i]);
					GUI.Box (new Rect (pos, 190, 700, 630),string.Empty + _itemName[i], TransparentPopupBg);
					break;
				case "Packs":
					TransparentPopupBg.alignment = TextAnchor.UpperCenter;
					GUI.Box (new Rect (pos, 265, 700, 541), string.Empty + _itemName[i], TransparentPopupBg);
					break;
				}
			}
			switch (GameMarketName){
			case "Bike":
				GUI.DrawTexture (new Rect (pos+30, 680 , 419 * _correct, 28 * _correct), WorkBike);
				int curH = 40;

				Texture2D tex = new Texture2D (1, 1);
				tex.SetPixel(0, 0, new Color (0.75f, 0.75f, 0.75f));
				tex.Apply ();
				for (int j = 0; j < _itemSpeed[i]; j++) {
					GUI.DrawTexture (new Rect (pos - 8 + (80) + (12 * j) + 15, 732 - curH, 3 * _correct, 16 * _correct), tex);
				}
				for (int j = 0; j < _itemStrength[i]; j++) {
					GUI.DrawTexture (new Rect (pos + 253 + (80) + (12 * j), 732 - curH, 3 * _correct, 16 * _correct), tex);
				}
				for (int j = 0; j < _itemControl[i]; j++) {
					GUI.DrawTexture (new Rect (pos + 455 + (80) + (12 * j), 732 - curH, 3 * _correct, 16 * _correct), tex);
				}
				Destroy(tex);
				NewBlueBtn.fontSize = 40;
				ClearText.normal.textColor = Color_One;
				if(!_gameData._TurnamentData[_itemTournament[i]-1]._itemOpened){
					ClearText.alignment = TextAnchor.MiddleCenter;
					GUI.DrawTexture (new Rect (pos + 150, 365, 418.8f , 225f) , _MotoBlockedTexture);
					GUI.Box(new Rect(pos + 55, 640, 600f, 50),string.Empty + OpenText[0]+_itemTournament[i], ClearText);
					if(_itemCostGold[i] != 0 && _itemCostCristal[i] == 0){
						GUI.Box (new Rect (pos + 260 , 840, 100, 50),string.Empty + _itemCostGold[i], BuyButton);
						GUI.DrawTexture (new Rect (pos + 260 + 125, 820, 50 * _correct, 50 * _correct), Gold);
					}
					if(_itemCostGold[i] == 0 && _itemCostCristal[i] != 0){
						GUI.Box (new Rect (pos + 260, 840, 100, 50),string.Empty + _itemCostCristal[i], BuyButton);
						GUI.DrawTexture (new Rect (pos + 260 + 120, 810, 60 * _correct, 60 * _correct), Cristall);
					}
				}
				else if (_itemCostGold [i] != 0 && !_itemBought [i] && !_itemIsMine [i]) {
					GUI.Box (new Rect (pos + 260, 840, 100, 50),string.Empty + _itemCostGold[i], BuyButton);
					GUI.DrawTexture (new Rect (pos + 260 + 125, 820, 50 * _correct, 50 * _correct), Gold);
					if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret &&  GUI.Button(new Rect(pos, 290, 700, 541),"", ClearText)){
						oldPos = "Workshop";
						SetStatistic(string.Empty + _itemName[i],"Купить","GameMenu");
						_BuyPosition = "Bike";
						_TourNumber = _itemMotoNum[i] - 1;
						_DataType = "Gold";
						_MinuseMoney = (int) _itemCostGold[i];
						_Concret = true;
						SetArrayGameData("Bike");
						ButtonSound.clip = buttonSound[0];
						ButtonSound.enabled = true;
						ButtonSound.Play ();
					}
				}
				else if (_itemCostCristal [i] != 0 && !_itemBought [i] && !_itemIsMine [i]) {
					GUI.Box (new Rect (pos + 260, 840, 100, 50),string.Empty + _itemCostCristal[i], BuyButton);
					GUI.DrawTexture (new Rect (pos + 260 + 90, 810, 60 * _correct, 60 * _correct), Cristall);
					if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret &&  GUI.Button(new Rect(pos, 290, 700, 541),"", ClearText)){
						oldPos = "Workshop";
						SetStatistic(string.Empty + _itemName[i],"Купить","GameMenu");
						_BuyPosition = "Bike";
						_TourNumber = _itemMotoNum[i] - 1;
						_DataType = "Brilliant";
						_MinuseMoney = (int) _itemCostCristal[i];
						_Concret = true;
						print ("dfs");
						ButtonSound.clip = buttonSound[0];
						ButtonSound.enabled = true;
						ButtonSound.Play ();
					}
				}
				else if (_itemIsMine [i] && _itemBought [i]) {
					if(!CommingSoon && !In_AppSet && !TourBonuseSet && !Promo && !swipe && !_Concret && GUI.Button(new Rect(pos, 290, 700, 541),"", ClearText)){
						ButtonSound.clip = buttonSound[0];
						ButtonSound.enabled = true;
						ButtonSound.Play ();
					}
				}
				else if (_itemBought [i] && !_itemIsMine [i]) {
					if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret &&  GUI.Button(new Rect(pos, 290, 700, 541),"", ClearText)){
						oldPos = "Workshop";
						SetStatistic(string.Empty + _itemName[i],"СМЕНИТЬ","GameMenu");
						
						Debug.Log("2: " + PlayerPrefs.GetInt("Wheel"));
						print("change bike to _itemMotoNum[" + i + "] " + _itemMotoNum[i]);
						PlayerPrefs.SetInt("MotoNum", _itemMotoNum[i]);
						PlayerPrefs.SetInt("CurrentMoto", i);
						_gameData.SetMineBike(_itemMotoN[i]);
						SetArrayGameData("Bike");
						ButtonSound.clip = buttonSound[0];
						ButtonSound.enabled = true;
						ButtonSound.Play ();
						Debug.Log("2: " + PlayerPrefs.GetInt("Wheel"));
					}
				}
				else if(_itemInPack[i]){
					GUI.Box (new Rect (pos + 205, 748, 300f, 85f), string.Empty + HelpButtonText[5], NewBlueBtn);
					if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret &&  GUI.Button(new Rect(pos, 290, 700, 541),"", ClearText)){
						oldPos = "Workshop";
						SetStatistic(string.Empty + _itemName[i],"КУПИТЬ","GameMenu");
						In_AppSet = true;
						InAppView = _itemNumInPack[i];
						print(InAppView);
						SetArrayGameData("InApp");
						_gameData.SetMineBike(_itemMotoNum[i] - 1);
						SetArrayGameData("Bike");
						ButtonSound.clip = buttonSound[0];
						ButtonSound.enabled = true;
						ButtonSound.Play ();
					}
				}
				break;
			case "Detal":
				GUI.DrawTexture (new Rect (pos + 145, 680 , 277 * _correct, 28 * _correct), WorkWheel);
				tex = new Texture2D (1, 1);
				tex.SetPixel(0, 0, new Color (0.75f, 0.75f, 0.75f));
				tex.Apply ();
				curH = 0;
				for (int j = 0; j < _itemSpeed[i]; j++) {
					GUI.DrawTexture (new Rect (pos - 8 + (80) + (20 * j) + 130, 692 - curH, 5 * _correct, 16 * _correct), tex);
				}
				for (int j = 0; j < _itemStrength[i]; j++) {
					GUI.DrawTexture (new Rect (pos +240 + (80) + (20 * j) + 115, 692 - curH, 5 * _correct, 16 * _correct), tex);
				}
				Destroy(tex);
				NewBlueBtn.fontSize = 40;
				ClearText.normal.textColor = Color_One;
				if(!_gameData._TurnamentData[_itemTournament[i]-1]._itemOpened){
					GUI.DrawTexture(new Rect(pos + 150, 365, 418.8f, 225f), _MotoBlockedTexture);
					ClearText.alignment = TextAnchor.UpperCenter;
					GUI.Box(new Rect(pos + 55, 650, 600f, 50),string.Empty + OpenText[0]+_itemTournament[i], ClearText);
					if(_itemCostGold[i] != 0 && _itemCostCristal[i] == 0){
						GUI.Box (new Rect (pos + 260, 840, 100, 50),string.Empty + _itemCostGold[i], BuyButton);
						GUI.DrawTexture (new Rect (pos + 405, 820, 50 * _correct, 50 * _correct), Gold);
					}
					if(_itemCostGold[i] == 0 && _itemCostCristal[i] != 0){
						GUI.Box (new Rect (pos + 260, 840, 100, 50),string.Empty + _itemCostCristal[i], BuyButton);
						GUI.DrawTexture (new Rect (pos + 385, 815, 60 * _correct, 60 * _correct), Cristall);
					}
				}
				else if (_itemCostGold[i] != 0 && !_itemBought[i] && !_itemIsMine[i]) {
					if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret){
						GUI.Box (new Rect (pos + 260, 840, 100, 50),string.Empty + _itemCostGold[i], BuyButton);
						GUI.DrawTexture (new Rect (pos + 405, 820, 50 * _correct, 50 * _correct), Gold);
						if(GUI.Button(new Rect(pos, 290, 700, 541),string.Empty, ClearText)){
							oldPos = "Workshop";
							_BuyPosition = "Detal";
							_TourNumber = _itemWheelNum[i];
							_DataType = "Gold";
							_MinuseMoney = (int) _itemCostGold[i];
							_Concret = true;
							ButtonSound.clip = buttonSound[0];
							ButtonSound.enabled = true;
							ButtonSound.Play ();
						}
					}
					else{
						GUI.Box (new Rect (pos + 260, 840, 100, 50),string.Empty + _itemCostGold[i], BuyButton);
						GUI.DrawTexture (new Rect (pos + 405, 830, 50 * _correct, 50 * _correct), Gold);
					}
				}
				else if (_itemCostCristal [i] != 0 && !_itemBought [i] && !_itemIsMine [i]) {
					GUI.Box (new Rect (pos + 260, 840, 100, 50),string.Empty + _itemCostCristal[i], BuyButton);
					GUI.DrawTexture (new Rect (pos +260+90, 815, 60 * _correct, 60 * _correct), Cristall);
					if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret &&  GUI.Button(new Rect(pos, 290, 700, 541),"", ClearText)){
						oldPos = "Workshop";
						print(PlayerPrefs.GetInt("MotoNum"));
						_BuyPosition = "Detal";
						_TourNumber = _itemWheelNum[i];
						_DataType = "Brilliant";
						_MinuseMoney = (int) _itemCostCristal[i];
						_Concret = true;
						ButtonSound.clip = buttonSound[0];
						ButtonSound.enabled = true;
						ButtonSound.Play ();
					}
				}
				else if (_itemIsMine [i] && _itemBought [i]) {
					if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret && GUI.Button(new Rect(pos, 290, 700, 541),"", ClearText)){

					}
				}
				else if (_itemBought [i] && !_itemIsMine [i]) {
					if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret && GUI.Button(new Rect(pos, 290, 700, 541),"", ClearText)){
						PlayerPrefs.SetInt("Wheel", (_itemWheelNum[i]));
						print("3: " + PlayerPrefs.GetInt("Wheel"));
						_gameData.SetMineWheel(_itemWheelNum[i]);
						SetArrayGameData("Detal");
						ButtonSound.clip = buttonSound[0];
						ButtonSound.enabled = true;
						ButtonSound.Play ();
					}
				}
				break;
			case "Packs":
				Texture _tempTex;
				if (_gameData._PaksData [i].isWheelPack) {
					if(_gameData._PaksData[i]._itemGold >= 0){
						_tempTex = _gameData._CoinsData[9]._itemTexture;
						float _sizeX = 300;
						float _sizeY = _sizeX * _tempTex.height / _tempTex.width;
						GUI.DrawTexture (new Rect(pos - 5, 365, _sizeX, _sizeY), _tempTex);

						GUI.DrawTexture (new Rect (pos + 145, 700, 277 * _correct, 28 * _correct), WorkWheel);
						tex = new Texture2D (1, 1);
						tex.SetPixel(0, 0, new Color (0.75f, 0.75f, 0.75f));
						tex.Apply ();
						int[] tmIndex = new int[3]{3,8,9};
						curH = -15;
						for (int j = 0; j < _itemSpeed[tmIndex[i]]; j++) {
							GUI.DrawTexture (new Rect (pos - 8 + (80) + (20 * j) + 130, 692 - curH, 5 * _correct, 16 * _correct), tex);
						}
						for (int j = 0; j < _itemStrength[tmIndex[i]]; j++) {
							GUI.DrawTexture (new Rect (pos  + 240 + (80) + (20 * j) + 115, 692 - curH, 5 * _correct, 16 * _correct), tex);
						}
						Destroy(tex);

						ClearText.fontSize = 40;
						ClearText.alignment = TextAnchor.MiddleCenter;
						GUI.Box (new Rect(pos - 10, 500, _sizeX, _sizeY),"+" + _gameData._PaksData[i]._itemGold, ClearText);
					}
					if(_gameData._PaksData[i]._itemWheel >= 0){
						_tempTex = _gameData._WheelData[_gameData._PaksData[i]._itemWheel]._itemTexture;
						GUI.DrawTexture (new Rect(pos + 75, 340, 716.8f, 377.3f), _tempTex);
					}
					if(_gameData._PaksData[i]._itemMedal > 0){
						Texture _MedalTex = _gameData._CoinsData[0]._itemTexture;
						float _sizeX = _MedalTex.width * 0.4f;
						float _sizeY = _MedalTex.height * 0.4f;
						GUI.DrawTexture (new Rect(pos + 505, 450, _sizeX, _sizeY), _MedalTex);
						
						ClearText.fontSize = 40;
						GUI.Box (new Rect(pos + 500, 560, _sizeX, _sizeY),"+" + _gameData._PaksData[i]._itemMedal, ClearText);
					}
				}
				else{
					if(_gameData._PaksData[i]._itemMoto >= 0){
						_tempTex = _gameData._BikeData[_gameData._PaksData[i]._itemMoto]._itemTextureVertical;
						float _sizeX = _tempTex.width * 1.2f;
						float _sizeY = _tempTex.height * 1.2f;
						GUI.DrawTexture (new Rect (pos + 165, 460, _sizeX, _sizeY), _tempTex);
					}
					if(_gameData._PaksData[i]._itemWheel >= 0){
						_tempTex = _gameData._WheelData[_gameData._PaksData[i]._itemWheel]._itemTexture;
						GUI.DrawTexture (new Rect(pos + 20, 520, 716.8f, 377.3f), _tempTex);
					}
					if(_gameData._PaksData[i]._itemMedal > 0){
						Texture _MedalTex = _gameData._CoinsData[0]._itemTexture;
						float _sizeX = _MedalTex.width * 0.4f;
						float _sizeY = _MedalTex.height * 0.4f;
						GUI.DrawTexture (new Rect(pos + 505, 450, _sizeX, _sizeY), _MedalTex);
						
						ClearText.fontSize = 45;
						GUI.Box (new Rect(pos + 580, 640, _sizeX, _sizeY),"+" + _gameData._PaksData[i]._itemMedal, ClearText);
					}
				}
				NewBlueBtn.fontSize = 40;
				ClearText.normal.textColor = Color_One;
				ClearText.alignment = TextAnchor.UpperLeft;
				if(!_gameData._TurnamentData[_itemTournament[i]-1]._itemOpened){
					GUI.DrawTexture(new Rect(pos + 600 / 6, 425, 488.6f , 262.5f) , _MotoBlockedTexture);
					GUI.Box(new Rect(pos + 160, 345, 600f , 50f), string.Empty + OpenText[0]+_itemTournament[i], ClearText);
					if(_itemCostCristal[i] != 0){
						GUI.Box (new Rect (pos + 260, 790, 100, 50),string.Empty + _itemCostCristal[i], BuyButton);
						GUI.DrawTexture (new Rect (pos + 365, 760, 60 * _correct, 60 * _correct), Cristall);
					}
					else if(_itemCostPurchase[i] != string.Empty){
						
						GUI.Box (new Rect (pos + 260 + 45, 760, 100, 50),string.Empty + ValuteData[(int) _itemCost[i]], BuyButton);
					}
				}
				else if (_gameData._TurnamentData[_itemTournament[i]-1]._itemOpened){
					if(_itemCostCristal[i] != 0){
						GUI.Box (new Rect (pos + 260, 790, 100, 50),string.Empty + _itemCostCristal[i], BuyButton);
						GUI.DrawTexture (new Rect (pos + 365, 760, 60 * _correct, 60 * _correct), Cristall);
						if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret){
							bool[] PackDataSet = PlayerPrefsX.GetBoolArray("PackDataSet");
							
							if(PlayerPrefsX.GetBool("Pack" + i + "Bought", false) && !_gameData._PaksData[i]._itemCyclical){
								bool _tryen = Application.systemLanguage == SystemLanguage.Russian;
								GUI.Box (new Rect (pos + 205, 748, 300f, 85f), _tryen ? "Куплено" : "Bought", Gray_Btn);
							}
							else if(GUI.Button(new Rect(pos, 290, 700, 541),string.Empty, ClearText)){
								oldPos = "Workshop";
								BuyingPackIndex = i;
								MotoData = _itemMoto[i];
								WheelData = _itemWheel[i];
								_BuyPosition = "Pack";
								_DataType = "Brilliant";
								_MinuseMoney = (int) _itemCostCristal[i];
								MedalData = _itemMedal[i];
								NumPack = _itemNum[i];
								_Concret = true;
								ButtonSound.clip = buttonSound[0];
								ButtonSound.enabled = true;
								ButtonSound.Play ();
							}
						}
					}
					else if(_itemCostPurchase[i] != string.Empty){
						
						if(LockPurchase){
							string _123 = "Waiting...";
							if(Application.systemLanguage == SystemLanguage.Russian) _123 = "Ожидайте...";
							GUI.Box (new Rect (pos + 260 + 45, 760, 100, 50), _123, BuyButton);
						}
						else{
							GUI.Box (new Rect (pos + 260 + 45, 760, 100, 50),string.Empty + ValuteData[(int) _itemCost[i]], BuyButton);
							if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret && GUI.Button(new Rect(pos ,290,700, 541),"", ClearText)){
								try{KTInApp.SharedController().Purchase(_itemCostPurchase[i]);}catch(Exception e){if(Application.isEditor){TestSuccessBundle = _itemCostPurchase[i];Invoke("TestSuccess", 0.2f);}else{Debug.LogException(e);}}
								LockPurchase = true;
								Invoke("FreePurchase", LockPurchaseTime);
								success = "Mega";
								ButtonSound.clip = buttonSound[0];
								ButtonSound.enabled = true;
								ButtonSound.Play ();
							}
						}
					}		
				}
				break;
			case "Money":
				ClearText.normal.textColor = Color.black;
				float _sizeXX = 500;
				float _sizeYY = _sizeXX * _itemTexture[i].height / _itemTexture[i].width;
				GUI.DrawTexture (new Rect(pos + 100, 190, _sizeXX, _sizeYY), _itemTexture [i]);
				ClearText.normal.textColor = Color_One;
				ClearText.fontSize = 55;
				ClearText.alignment = TextAnchor.MiddleCenter;
				if (_itemCostCristal [i] != 0) {
					GUI.Box (new Rect (pos + 260, 760, 100, 50),string.Empty + _itemCostCristal[i], BuyButton);
					GUI.DrawTexture (new Rect (pos + 260 + 115, 735, 60 * _correct, 60 * _correct), Cristall);
					if(_ifBonuse[i]){
						ClearText.fontSize = 45;
						ClearText.normal.textColor = Color.black;
						GUI.Box(new Rect(pos + 200, 140, 750, 541), string.Empty + HelpText[13] + "\n+" + _BonuseProcent[i] + "%" , ClearText);
					}
					ClearText.fontSize = 70;
					GUI.Box (new Rect (pos , 440, 700, 541), string.Empty + _itemCost[i], ClearText);

					if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret && GUI.Button(new Rect(pos, 290, 700, 541),"", ClearText)){
						oldPos = "Workshop";
						if(_ifMedal[i]){
							_BuyPosition = "Medal";
							_DataType = "Brilliant";
							_MinuseMoney = (int) _itemCostCristal[i];
							_Concret = true;
							medalUpcount = _itemCost[i];
						}
						else{
							_BuyPosition = "Gold";
							_DataType = "Brilliant";
							_MinuseMoney = (int) _itemCostCristal[i];
							_Concret = true;
							goldUpcount = _itemCost[i];
						}
					}
				}
				else if(_itemCostPurchase[i] != string.Empty){
					if(LockPurchase){
						string _123 = "Waiting...";
						if(Application.systemLanguage == SystemLanguage.Russian) _123 = "Ожидайте...";
						GUI.Box (new Rect (pos + 310, 760, 100, 50), _123, BuyButton);
					}
					else{
						GUI.Box (new Rect (pos + 260 + 45, 760, 100, 50),string.Empty + ValuteData[_itemLevel[i]], BuyButton);
						if(_ifBonuse[i]){
							ClearText.normal.textColor = Color.black;
							ClearText.fontSize = 45;
							if(i == 4){
								GUI.Box(new Rect(pos + 350 - 105, 150, 750, 541), string.Empty + HelpText[13] + "\n+" + _BonuseProcent[i] + "%" , ClearText);
							}
							else{
								GUI.Box(new Rect(pos + 350 - 150, 150, 750, 541), string.Empty + HelpText[13] + "\n+" + _BonuseProcent[i] + "%" , ClearText);
							}
						}
						ClearText.fontSize = 70;
						GUI.Box (new Rect (pos + 350 - 350, 440, 700, 541), string.Empty + _itemCost[i], ClearText);
						if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !swipe && !_Concret && GUI.Button(new Rect(pos, 310, 700, 541),"", ClearText)){
							SoomlaStore.BuyMarketItem(((VirtualItem)InAppAnd.GetCurrencyPacksList()[i]).ItemId, string.Empty);
							LockPurchase = true;
							Invoke("FreePurchase", LockPurchaseTime);
							ButtonSound.clip = buttonSound[0];
							ButtonSound.enabled = true;
							ButtonSound.Play ();
						}
					}
				}
				break;
			}
			ClearText.normal.textColor = Color_One;
			if(!_hide){
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			}
		}
		if (_hide) {
			GUI.color = _oldColor;
		}
		if (_gameData.ActiveIn_App) {
			float sIn_app = 60;
			GUI.DrawTexture (new Rect (1920 - 198, 183 + sIn_app, 130f, 20f), Ticket_bg_down);
			GUI.DrawTexture (new Rect (1920 - 194, 187 + sIn_app, (125 - 1 * (100f / In_App_Time_Start * In_App_Time_End)), 10), Ticket_loader);
			if(GUI.Button(new Rect(1920 - 170 * _correct, 30 + sIn_app, 161 * _correct, 161 * _correct), "In-App", Ticket_bg)){

				if(!In_AppSet && !CommingSoon && !TourBonuseSet && !Promo && !_Concret){
					In_AppSet = true;
					InAppView = UnityEngine.Random.Range(0, _gameData._InAppData.Count);
					SetArrayGameData("InApp");
				}
				ButtonSound.clip = buttonSound[0];
				ButtonSound.enabled = true;
				ButtonSound.Play ();
			}
			InAppText.alignment = TextAnchor.MiddleLeft;
			InAppText.fontSize = 23;
			GUI.DrawTexture (new Rect(1920 - 228, 115 + sIn_app, 80, 76), InAppClock);
			GUI.Box (new Rect(1920 - 105 * _correct, 31 + sIn_app, 161 * _correct, 161 * _correct),string.Empty + TimeFormat(In_App_Time_End), InAppText);
		}
	}
}
