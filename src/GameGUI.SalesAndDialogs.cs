/*
 * Runs the in-game sale offers and the purchase dialogs, all drawn with Unity's immediate-mode
 * GUI. A sale is started either by a weekday and hour window (testSale) or by a finished
 * tournament (makeSale). Either way the end time, the entry index and three reset per-item bought
 * flags go to PlayerPrefs and STOCK_WORK is set, which ShowSaleGUI or ShowSaleGUIAfter then copy
 * into Sale or STOCK_SHOW. SaleGUIPosition draws each sale card and, on a click, fills the shared
 * purchase fields and sets _Concret; ConcretGUI then checks funds with BuySetter, charges with
 * BuySystem and grants the item. The remaining methods draw the daily bonus, tournament reward and
 * info popups, and save exit time and menu position.
 */
using UnityEngine;
using PlayerIOClient;
using System;

public partial class GameGUI : MonoBehaviour {

	/// <summary>
	/// Menu page that ConcretGUI returns to when the dialog closes; SaleGUIPosition sets it to
	/// "MainMenu", and while it is empty the affordable branch leaves menuPosition as it is.
	/// </summary>
	string oldPos = ""; 
	/// <summary>
	/// Draws a fixed reward layout in which sizes scale by _correct but positions do not; ClearText
	/// is a shared style, so every size, font, colour and style change here carries into later
	/// draws until it is reset.
	/// </summary>
	void StartDesktop(){
		ClearText.fontSize = 110;
		ClearText.font = LightFont;
		GUI.Box(new Rect((30f),(80),(1920f),(50f)),("ЕЖЕНЕДЕЛЬНЫЙ БОНУС"),(ClearText));

		ClearText.font = BolthFont;
		ClearText.fontSize = 70;

		// Each tile is a PageBg box with an icon texture drawn over it; the first tile also gets
		// the DayliOld overlay and a "+100" label offset 5 pixels up and left.
		GUI.Box(new Rect((135f),(260),(165f * _correct),(165f * _correct)),("ДЕНЬ"),(PageBg));
		GUI.DrawTexture (new Rect (170f,290f,104f*_correct,84f*_correct), Cristall);
		GUI.DrawTexture (new Rect(135f,260,165f * _correct,165f * _correct),DayliOld);
		GUI.Box(new Rect((130f),(255),(165f * _correct),(165f * _correct)),("+100"),(ClearText));

		GUI.Box(new Rect((378f),(260),(165f * _correct),(165f * _correct)),("20 ДЕНЬ"),(PageBg));
		GUI.DrawTexture (new Rect (410f, 295f, 104f*_correct, 84f*_correct), Gold);

		GUI.Box(new Rect((620),(260),(165f * _correct),(165f * _correct)),("20 ДЕНЬ"),(PageBg));
		GUI.DrawTexture (new Rect (650f,285f,104f*_correct,84f*_correct), Cristall);

		GUI.Box(new Rect((255),(456),(165f * _correct),(165f * _correct)),("20 ДЕНЬ"),(PageBg));
		GUI.DrawTexture (new Rect (290f,486f,104f*_correct,84f*_correct), Cristall);

		GUI.Box(new Rect((500),(456),(165f * _correct),(165f * _correct)),("ДЕНЬ"),(PageBg));
		GUI.DrawTexture (new Rect (535f,496f,104f*_correct,84f*_correct), PazzleBonuce);

		GUI.DrawTexture (new Rect (240,750,346 * _correct, 80 * _correct), DayliBg);

		// Colour and bold apply only to the two lines of text below; the bold is undone right
		// after and the colour and size at the end of the method.
		ClearText.normal.textColor = Color_Four;
		ClearText.fontStyle = FontStyle.Bold;
		ClearText.fontSize = 50;
		GUI.Box(new Rect((100),(630),(800),(300)),("ПРИХОДИ ЗАВТРА"),(ClearText));
		ClearText.fontSize = 49;
		GUI.Box(new Rect((100),(680),(800),(300)),("ПОЛУЧИ НАГРАДУ!"),(ClearText));
		ClearText.fontStyle = FontStyle.Normal;

		//Button
		if (GUI.Button(new Rect((810),(1080 - 64 * _correct),(195) * _correct,(64) * _correct), ("ЗАБРАТЬ"),(DayliButton))) {
			menuPosition = "MainMenu";
			ButtonSound.clip = buttonSound[0]; ButtonSound.enabled = true; ButtonSound.Play ();
		}
		ClearText.normal.textColor = Color_One;
		ClearText.fontSize = 60;

	}

	/// <summary>
	/// While a sale is running, this waits until the saved end time has passed and then marks
	/// the sale as shown and ends it. With no sale running, it looks for the first weekday sale
	/// not shown yet whose hour window holds the current hour. Equal StartHour and EndHour means
	/// the sale runs all day, and the window includes EndHour.
	/// </summary>
	public void testSale(){
		if (STOCK_WORK) {
			DateTime Now = DateTime.Now;
			// The end time is stored as the string form of DateTime.ToBinary (written when a sale
			// starts) and is rebuilt here with FromBinary.
			DateTime After = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("StockEndingData")));
			if (Now < After) {
				return;
			}
			// The AlreadyShow flag is keyed by the running entry's position in _StockData, the
			// same key scheme used when the sale was started.
			PlayerPrefs.SetInt ("Stock"+_gameData._StockData.IndexOf(STOCK_DATA)+"AlreadyShow", 1);
			STOCK_WORK = false;
		} else {
			// DayOfWeek casts to 0 for Sunday through 6 for Saturday, so DayOfWheek in the data
			// must use the same numbering.
			int dayOfWeek = (int)DateTime.Now.DayOfWeek;
			int hourOfDay = DateTime.Now.Hour;
			for (int i = 0; i < _gameData._StockData.Count; i++) {
				GameData.StockData ST = _gameData._StockData [i];
				if (ST.DayOfWheek == dayOfWeek && PlayerPrefs.GetInt ("Stock" + i + "AlreadyShow", 0) == 0) {
					// Example: StartHour 10 and EndHour 12 match at 10:05 and at 12:59, because
					// Hour is 12 for the whole of that hour, but not at 13:00.
					if (ST.StartHour == ST.EndHour || (ST.StartHour <= hourOfDay && ST.EndHour >= hourOfDay)) {
						STOCK_DATA = _gameData._StockData [i];
						DateTime NowTime = DateTime.Now;
						// Example: started at 10:00 with Days 1, Hours 2 and Minuts 30, the sale
						// ends at 12:30 the next day.
						NowTime = NowTime.AddDays (STOCK_DATA.Days).AddHours (STOCK_DATA.Hours).AddMinutes (STOCK_DATA.Minuts);
						PlayerPrefs.SetString ("StockEndingData", "" + NowTime.ToBinary ());
						PlayerPrefs.SetInt ("Stock" + i + "AlreadyShow", 1);
						PlayerPrefs.SetInt ("CurrentStock", i);
						// Only three item flags exist, so a sale can offer at most three items
						// whose bought state is reset here.
						PlayerPrefsX.SetBool ("SaleItem0Buyed", false);
						PlayerPrefsX.SetBool ("SaleItem1Buyed", false);
						PlayerPrefsX.SetBool ("SaleItem2Buyed", false);
						PlayerPrefs.Save ();
						STOCK_WORK = true;
						// Sale is raised at once only on the main menu page; otherwise it is left
						// to ShowSaleGUI, which copies STOCK_WORK into it.
						if (menuPosition == "MainMenu") {
							Sale = true;
						}
						// At most one sale starts per call: the lowest index that matches both day
						// and hour.
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// A tournament sale replaces a running sale, which otherwise goes on. A tournament sale starts
	/// only once per stock entry, tracked by its AlreadyShow flag. "Tournament" defaults to -1, so
	/// entries with AfterTour -1 match before any tournament is finished.
	/// </summary>
	public void makeSale(){
		// Holds the number of the last finished tournament; with no key the -1 default is used.
		int FinishedTour = PlayerPrefs.GetInt("Tournament",-1);
		print("B!! FinishedTour = "+FinishedTour);
		for (int i = 0; i < _gameData._StockData.Count; i++) {
			// Refreshes the cached already flag from PlayerPrefs, but only for entries reached
			// before the loop breaks on a match.
			_gameData._StockData [i].already = 1== PlayerPrefs.GetInt ("Stock" + i + "AlreadyShow", 0);
			if (_gameData._StockData [i].AfterTour == FinishedTour && !_gameData._StockData [i].already) {
				STOCK_DATA = _gameData._StockData [i];
				DateTime NowTime = DateTime.Now;
				// Starts the sale with the same steps and keys as testSale, so both paths leave
				// the same saved state behind.
				NowTime = NowTime.AddDays (STOCK_DATA.Days).AddHours (STOCK_DATA.Hours).AddMinutes (STOCK_DATA.Minuts);
				PlayerPrefs.SetString ("StockEndingData", "" + NowTime.ToBinary ());
				PlayerPrefs.SetInt ("Stock" + i + "AlreadyShow", 1);
				PlayerPrefs.SetInt ("CurrentStock", i);
				PlayerPrefsX.SetBool ("SaleItem0Buyed", false);
				PlayerPrefsX.SetBool ("SaleItem1Buyed", false);
				PlayerPrefsX.SetBool ("SaleItem2Buyed", false);
				PlayerPrefs.Save ();
				STOCK_WORK = true;
				break;
			}

		}
	}
	/// <summary>
	/// Ends the sale once each of the three item flags is true; "CurrentStock" and the AlreadyShow
	/// flags are left as they are.
	/// </summary>
	void testSaleAllBought(){
		if (PlayerPrefsX.GetBool ("SaleItem0Buyed",false) && PlayerPrefsX.GetBool ("SaleItem1Buyed",false) && PlayerPrefsX.GetBool ("SaleItem2Buyed",false)) {
			STOCK_WORK = STOCK_SHOW = false;
		} 
	}
	/// <summary>
	/// "CurrentStock" is never cleared, so the last started sale is reloaded on every launch.
	/// stockIndex must still be a valid index into _StockData.
	/// </summary>
	void LoadCurrentSale()
	{
		// Reads the exit time written by OnApplicationQuit; if parsing fails, TryParse sets
		// LastExit to DateTime.MinValue.
		DateTime.TryParse (PlayerPrefs.GetString("LastExit",""),out LastExit);
		int stockIndex = PlayerPrefs.GetInt ("CurrentStock",-1);
		print ("stockIndex "+stockIndex);
		// The -1 default means no sale has ever started, so STOCK_DATA stays unset.
		if (stockIndex >= 0) {
			STOCK_DATA = _gameData._StockData [stockIndex];
			STOCK_WORK = true;
		}
			
	}
	void OnApplicationQuit(){
		// ToString and the TryParse in LoadCurrentSale both use the current culture, so the saved
		// text reads back only under the same culture settings.
		PlayerPrefs.SetString ("LastExit", DateTime.Now.ToString ());
		PlayerPrefs.Save ();
	}
	// Leaving the menu scene keeps its page; StartMenu brings it back on the return.
	void OnDestroy(){
		PlayerPrefs.SetString ("MenuPos", menuPosition);
		PlayerPrefs.SetString ("GlobalPos", _GlobalPos);
		Destroy (BtnTexture);
	}
	/// <summary>
	/// The order matters: testSale may expire or start a sale, then makeSale may replace it.
	/// </summary>
	public void ShowSaleGUI(){
		testSale ();
		makeSale ();
		Sale = STOCK_WORK;
		if (Sale) {
			menuPosition = "MainMenu";
		}
	}
	/// <summary>
	/// Same call order as ShowSaleGUI, but the result goes to STOCK_SHOW and the menu page is not
	/// changed.
	/// </summary>
	public void ShowSaleGUIAfter(){
		testSale ();
		makeSale ();
		STOCK_SHOW = STOCK_WORK;
	}
	/// <summary>
	/// Draws one sale card in horizontal slot offset; i is the item's 0 to 2 index and selects its
	/// "SaleItem{i}Buyed" key.
	/// </summary>
	void SaleGUIPosition(GameData.StockPositionData Item, int i ,float offset){
		bool Buyed = PlayerPrefsX.GetBool("SaleItem"+i+"Buyed",false);
		bool isRussian = Application.systemLanguage == SystemLanguage.Russian;
		Texture ItemTexture = null;
		Texture MoreTexture = null;
		string name = string.Empty;
		string descr = string.Empty;
		bool isWheelPack = false;
		switch (Item.ShopPosition) {
		case "Bike":
			// Bike, Detal and Pack items also count as bought when the player already owns them;
			// Money items count only through their sale flag.
			Buyed = Buyed || _gameData._BikeData[Item.ItemPosition]._itemBought;
			ItemTexture = _gameData._BikeData [Item.ItemPosition]._itemTextureVertical;
			name = _gameData._BikeData [Item.ItemPosition]._itemNameRu;
			descr = _gameData._BikeData [Item.ItemPosition]._itemNameEn;
			break;
		case "Detal":
			Buyed = Buyed || _gameData._WheelData[Item.ItemPosition]._itemBought;
			ItemTexture = _gameData._WheelData [Item.ItemPosition]._itemTextureVertical;
			name = _gameData._WheelData [Item.ItemPosition]._itemNameRu;
			descr = _gameData._WheelData [Item.ItemPosition]._itemNameEn;
			break;
		case "Pack":
			Buyed = Buyed || _gameData._PaksData[Item.ItemPosition]._itemBought;
			int moto = _gameData._PaksData [Item.ItemPosition]._itemMoto;
			int wheel = _gameData._PaksData[Item.ItemPosition]._itemWheel;
			// A wheel pack shows the wheel with the first coin texture as its extra picture and is
			// drawn 30 pixels higher; other packs show the bike with the wheel as the extra.
			if (_gameData._PaksData[Item.ItemPosition].isWheelPack) {
				ItemTexture = _gameData._WheelData [wheel]._itemTextureVertical;
				MoreTexture = _gameData._CoinsData [0]._itemTexture;
				isWheelPack = true;
			} else {
				ItemTexture = _gameData._BikeData [moto]._itemTextureVertical;
				MoreTexture = _gameData._WheelData [wheel]._itemTextureVertical;
			}
			name = _gameData._PaksData[Item.ItemPosition]._itemNameRu;
			descr = _gameData._PaksData[Item.ItemPosition]._itemNameEn;
			break;
		case "Money":
			ItemTexture = _gameData._CoinsData [Item.ItemPosition]._itemTextureVertical;
			name = _gameData._CoinsData [Item.ItemPosition]._itemNameRu;
			descr = _gameData._CoinsData [Item.ItemPosition]._itemNameEn;
			break;
		}

		float width = 100;
		float height = 100;
		float scale = 1.5f;
		// The card is 1.5 times the SaleCard texture size, so the whole layout follows that
		// texture's pixel size.
		width = scale*SaleCard.width;
		height = scale*SaleCard.height;

		// x centres the card on a 1920 width and shifts it by 1.05 card widths per offset step;
		// for width 400 and offset -1 that is (1920 - 400 - 840) / 2 = 340.
		GUI.DrawTexture(new Rect((1920 - width + offset * width * 2.1f) / 2, (1080 - height) / 2,width,height),SaleCard);
		if (ItemTexture != null) {
			// Keeps the item picture's aspect ratio at the card's width.
			height = ItemTexture.height * width / ItemTexture.width;
			GUI.DrawTexture(new Rect((1920 - width +offset * width * 2.1f ) / 2, (1080 - height - 140) / 2 - (isWheelPack?30:0),width,height),ItemTexture);
		}
		// The discount ticket is drawn only for a positive percentage.
		if (SaleTicket != null && Item.ItemPercent > 0) {
			Rect ST = new Rect ((1920 - SaleTicket.width * _correct + offset * width * 2.1f) / 2, (1080 - SaleTicket.height * _correct + 180) / 2,SaleTicket.width * _correct,SaleTicket.height * _correct);
			GUI.DrawTexture (ST, SaleTicket);
			ClearText.fontSize = 30;
			ClearText.alignment = TextAnchor.MiddleCenter;
			GUI.Box (ST, "-" + Item.ItemPercent + "%" , ClearText);
		}
		if (MoreTexture != null) {
			// At half width the extra picture's shift uses 2 × 2.1, so it lands in the same slot
			// as its card.
			width /= 2f;
			height = MoreTexture.height * width / MoreTexture.width;
			GUI.DrawTexture(new Rect((1920 - width +offset * width * 2f * 2.1f ) / 2, (1080 - height + 500) / 2 - (isWheelPack?30:0),width,height),MoreTexture);
			if (isWheelPack) {
				ClearText.fontSize = 45;
				GUI.Box (new Rect((1920 - width +offset * width * 2f * 2.1f ) / 2 + 130, (1080 - height) / 2 + 280 ,width, height) , "+"+_gameData._PaksData[Item.ItemPosition]._itemMedal, ClearText);
			}
		}
		// Width and height were overwritten by the item pictures, so they are reset to the card
		// size before placing the button.
		width = scale*SaleCard.width;
		height = scale*SaleCard.height;
		// Because of the short-circuit, an owned item gets no buy button at all and shows the
		// bought label below instead.
		if (!Buyed && GUI.Button (new Rect ((1920 - (width) + offset * width * 2.1f + 130)/ 2, (1080 - height + 1313) / 2, 227 * _correct, 56* _correct), "" + Item.ItemCost, ActionButton)) {
			// The click only stores the purchase in shared fields and opens the confirm dialog
			// through _Concret; the money is charged later in ConcretGUI.
			oldPos = "MainMenu";
			menuPosition = "Sale";
			_BuyPosition = Item.ShopPosition;
			_TourNumber = Item.ItemPosition;
			// The sale's currency comes from isCrystall, and the price is the sale's ItemCost
			// rather than the shop's own price.
			_DataType = Item.isCrystall ? "Brilliant" : "Gold";
			_MinuseMoney = Item.ItemCost;
			if (Item.ShopPosition == "Pack") {
				MotoData = _gameData._PaksData[Item.ItemPosition]._itemMoto;
				WheelData = _gameData._PaksData[Item.ItemPosition]._itemWheel;
				MedalData = _gameData._PaksData[Item.ItemPosition]._itemMedal;
				NumPack = Item.ItemPosition;
				BuyingPackIndex = Item.ItemPosition;
				MedalData = _itemMedal [i];
			}
			_Concret = true;
			// A Money entry is bought as "Medal" or "Gold" and grants the coin entry's _itemCost,
			// while the sale's ItemCost is still the price paid.
			if (Item.ShopPosition == "Money") {
				if (_gameData._CoinsData [Item.ItemPosition]._ifMedal) {
					_BuyPosition = "Medal";
					medalUpcount = _gameData._CoinsData [Item.ItemPosition]._itemCost;
				} else {
					_BuyPosition = "Gold";
					goldUpcount = _gameData._CoinsData [Item.ItemPosition]._itemCost;
				}
			}
			Debug.Log (i);
			// Lets ConcretGUI set the matching sale item flag after a purchase.
			SaleItemBuyingIndex = i;
			ButtonSound.clip = buttonSound[0]; ButtonSound.enabled = true; ButtonSound.Play ();
		}

		if(!Buyed)
			GUI.DrawTexture(new Rect ((1920 - width + offset * width * 2.1f + 570)/ 2, (1080 - height + 1316) / 2, 60 * _correct, 60 * _correct), Item.isCrystall ? Cristall : Gold);
		else {
			GUI.Box (new Rect ((1920 - width + offset * width * 2.1f + 130)/ 2, (1080 - height + 1313) / 2, 227 * _correct, 56* _correct), "Уже куплено!" , ClearText);
		}
	}


	/// <summary>
	/// Deducts and returns 1 only when the balance covers the amount, equality included; otherwise,
	/// or for an unknown type, it returns 0 and changes nothing. Example: gold 500 and cost 300
	/// leave 200.
	/// </summary>
	public int BuySystem(string _type, int _minusData)
	{
		int i = 0;
		switch (_type)
		{
		case "Gold":
			if (_minusData <= GameData.MyGold){
				GameData.MyGold -= _minusData;
				i = 1;
			}
			break;
		case "Brilliant":
			if (_minusData <= GameData.MyBrilliant){
				GameData.MyBrilliant -= _minusData;
				i = 1;
			}		
			break;
		case "Medal":
			if (_minusData <= GameData.MyMedal){
				GameData.MyMedal -= _minusData;
				i = 1;
			}	
			break;
		}
		return i;
	}

	/// <summary>
	/// Runs the same checks as BuySystem without deducting, so the dialog can choose its branch
	/// every frame without charging.
	/// </summary>
	public int BuySetter(string _type, int _minusData)
	{
		int i = 0;
		switch (_type)
		{
		case "Gold":
			if (_minusData <= GameData.MyGold){
				i = 1;
			}
			break;
		case "Brilliant":
			if (_minusData <= GameData.MyBrilliant){
				i = 1;
			}		
			break;
		case "Medal":
			if (_minusData <= GameData.MyMedal){
				i = 1;
			}	
			break;
		}
		return i;
	}

	/// <summary>
	/// Adds the stored gold amount, truncated to int, then saves the balances with MoneyDataSet.
	/// </summary>
	void GolpUp () {
		GameData.MyGold += (int)goldUpcount;
		MoneyDataSet();
	}

	void MyMedalUp () {
		GameData.MyMedal += (int)medalUpcount;
		MoneyDataSet();
	}
	/// <summary>
	/// Redrawn every frame while _Concret is set; every exit path clears _Concret except the
	/// "Brilliant" case's neighbours with an unknown data type.
	/// </summary>
	void ConcretGUI () {
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b,0.7f);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		GUI.Box(new Rect((310), (292 + 2), (1300), (492)), (""), (PopupBg));

		ClearText.fontSize = 60; 
		ClearText.fontStyle = FontStyle.Bold;
		ClearText.alignment = TextAnchor.MiddleCenter;
		ConcretGUI_No_Btn.fontSize = 45;
		ConcretGUI_Yes_Btn.fontSize = 45;
		// Affordable shows the confirm text and buttons; otherwise the second button sends the
		// player to the Workshop money page.
		if (BuySetter(_DataType, _MinuseMoney) == 1) 
		{
			GUI.Box(new Rect((360), (400), (1200), (80)), ("" + InfoLangText[0]), (ClearText)); 
			if (GUI.Button(new Rect((540), (575), ((244) * _correct), ((82) * _correct)), ("" + HelpButtonText[6]), (ConcretGUI_No_Btn))) {
				_Concret = false;
				if (oldPos != "") { menuPosition = oldPos; }
				SaleItemBuyingIndex = -1;
				ButtonSound.clip = buttonSound[1]; ButtonSound.enabled = true; ButtonSound.Play ();
			}
			if (GUI.Button(new Rect((1020), (575), ((243) * _correct), (81) * _correct), ("" + HelpButtonText[5] ), (ConcretGUI_Yes_Btn)) ) 
			{
				if (oldPos != "") { menuPosition = oldPos; }
				print ("buyed "+SaleItemBuyingIndex);
				print (SaleItemBuyingIndex);
				// Marks the sale card as bought only when the dialog came from SaleGUIPosition; -1
				// means another caller opened it.
				if (SaleItemBuyingIndex >= 0) {
					PlayerPrefsX.SetBool ("SaleItem"+SaleItemBuyingIndex+"Buyed", true);
				}
				SaleItemBuyingIndex = -1;
				// The charge is made again with BuySystem, and the item is granted only when it
				// succeeds.
				if (BuySystem(_DataType, _MinuseMoney) == 1) 
				{
					switch(_BuyPosition)
					{
					case "Company":
						_gameData.SetGameBought(_TourNumber);
						SetArrayGameData("Company");
						MoneyDataSet();
						break;
					case "Bike":
						_gameData.SetBuyBike(_TourNumber);
						_gameData.SetMineBike(_TourNumber);
						SetArrayGameData("Company");
						SetArrayGameData("Bike");
						MoneyDataSet();
						break;
					case "Detal":
						_gameData.SetBuyWheel(_TourNumber);
						_gameData.SetMineWheel(_TourNumber);
						SetArrayGameData("Detal");
						MoneyDataSet();
						break;
					case "Gold":
						GolpUp();
						break;
					case "Medal":
						MyMedalUp();
						break;
					case "Pack":
						// Marks the pack bought by its index in the stored array and under its own
						// key.
						bool[] testArray = PlayerPrefsX.GetBoolArray ("PackDataSet");
						testArray[NumPack] = true;
						PlayerPrefsX.SetBoolArray ("PackDataSet", testArray);
						PlayerPrefsX.SetBool("Pack"+BuyingPackIndex+"Bought", true);
						GameData.PaksData Pasks = _gameData._PaksData[BuyingPackIndex];
						// A wheel pack grants its wheel plus gold and medals; any other pack
						// grants its wheel, its bike and medals.
						if (Pasks.isWheelPack) {
							_gameData.SetBuyWheel (WheelData);
							_gameData.SetMineWheel (WheelData);
							SetArrayGameData ("Bike");
							GameData.MyGold += (Pasks._itemGold);
							GameData.MyMedal += (Pasks._itemMedal);
							MoneyDataSet ();
						}else
						{
							_gameData.SetBuyWheel (WheelData);
							_gameData.SetMineWheel (WheelData);
							SetArrayGameData ("Bike");
							_gameData.SetBuyBike (MotoData);
							_gameData.SetMineBike (MotoData);
							SetArrayGameData ("Detal");
							GameData.MyMedal += (Pasks._itemMedal);
							MoneyDataSet ();
						}
						SetArrayGameData("Packs");
						break;
					}
				}
				// Closes the dialog after Yes whether or not the charge succeeded.
				_Concret = false;
				ButtonSound.clip = buttonSound[0]; ButtonSound.enabled = true; ButtonSound.Play ();
			}
		}
		else {
			GUI.Box(new Rect((360), (400), (1200), (80)), ("" + InfoLangText[1]), (ClearText));
			if (GUI.Button(new Rect((540), (575), ((244) * _correct), ((82) * _correct)), ("" + HelpButtonText[6]), (ConcretGUI_No_Btn))) {
				_Concret = false;
				menuPosition = oldPos;
				SaleItemBuyingIndex = -1;
				ButtonSound.clip = buttonSound[1]; ButtonSound.enabled = true; ButtonSound.Play ();
			}
			if (GUI.Button(new Rect((1020), (575), ((243) * _correct), (81) * _correct), ("" + HelpButtonText[5] ), (ConcretGUI_Yes_Btn)) ) 
			{
				menuPosition = oldPos;
				SaleItemBuyingIndex = -1;
				print(_DataType + "\t" +_BuyPosition + "\t" + _MinuseMoney);
				// Each case opens the Workshop at item 0 with a carousel position chosen by
				// currency.
				switch(_DataType)
				{
				case "Gold":
					menuPosition = "Workshop";
					_GlobalItemPos = 0;
					koef = (-5970);
					CaruFinish = (-5970);
					SetArrayGameData("Money");
					_Concret = false;
					break;
				case "Brilliant":
					menuPosition = "Workshop";
					_GlobalItemPos = 0;
					koef = (-1470);
					CaruFinish = (-1470);
					SetArrayGameData("Money");
					_Concret = false;
					break;
				case "Medal":
					menuPosition = "Workshop";
					_GlobalItemPos = 0;
					koef = (780);
					CaruFinish = (780);

					// First takes the highest-cost medal entry with no _itemPurchase, then the
					// cheapest such entry above the price. Example: costs 10, 50, 100 and price 40
					// give 100, then 50.
					GameData.CoinsData _rCoinsData;
					_rCoinsData = new GameData.CoinsData();
					foreach(GameData.CoinsData mTCoinsData in _gameData._CoinsData)
					{
						if (mTCoinsData._ifMedal)
							if (mTCoinsData._itemPurchase == "")
								if (mTCoinsData._itemCost > _rCoinsData._itemCost)
									_rCoinsData = mTCoinsData;
					}

					foreach(GameData.CoinsData mCoinsData in _gameData._CoinsData)
					{
						if (mCoinsData._ifMedal)
							if (mCoinsData._itemPurchase == "")
								if (mCoinsData._itemCost > _MinuseMoney)
									if (mCoinsData._itemCost < _rCoinsData._itemCost)
										_rCoinsData = mCoinsData;
					}

					// The carousel position steps 780 per entry from 780; the entry at index 2
					// gives 780 - 1560 = -780.
					CaruFinish = (780 - 780 * _gameData._CoinsData.IndexOf (_rCoinsData));
					SetArrayGameData("Money");

					_Concret = false;
					break;
				}
				ButtonSound.clip = buttonSound[0]; ButtonSound.enabled = true; ButtonSound.Play ();
			}
		}
	}

	/// <summary>
	/// Shows the info image instead of the reward when "Tournament" is 0 and isInfo is set; a
	/// missing key also reads as 0.
	/// </summary>
	void TourBonuseGUI () {

		if (PlayerPrefs.GetInt ("Tournament") == 0 && isInfo) {
			if (Application.systemLanguage.ToString () == "Russian") {
				GUI.DrawTexture (new Rect (275, 120, 1370, 840), infoAfterFirstTraceRu);
			} else {
				GUI.DrawTexture (new Rect (275, 120, 1370, 840), infoAfterFirstTraceEn);
			}

			if (GUI.Button (new Rect (960 - 250 * _correct / 2, 860, 250 * _correct, 60 * _correct), HelpButtonText [8], GreenBtn)) {
				isInfo = false;
				ButtonSound.clip = buttonSound [2];
				ButtonSound.enabled = true;
				ButtonSound.Play ();
			}
		} else {
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b,0.7f);

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			GUI.Box(new Rect((485), (110), (950), (860)), (""), (PopupBg));

			ClearText.fontSize = 70; 
			ClearText.fontStyle = FontStyle.Bold;
			ClearText.alignment = TextAnchor.MiddleCenter;
			ConcretGUI_No_Btn.fontSize = 40;
			ConcretGUI_Yes_Btn.fontSize = 40;


			int gold = 0;
			int cristall = 0;

			ClearText.fontSize = 70;
			float offset = 60;

			// Sums the gold and crystal bonus of each medal tier reached; bronze 100 and silver
			// 200 give 300 gold.
			if (TournireBonusBronze) {

				gold 	+=  _gameData._TurnamentData [NumTournire]._itemBronseBonuse;
				cristall 	+=  _gameData._TurnamentData [NumTournire]._itemBronzeBonuseCrystal;
			}
			if (TournireBonusSilver) {
				gold 		+=  _gameData._TurnamentData [NumTournire]._itemSilverlBonuse;
				cristall 	+=  _gameData._TurnamentData [NumTournire]._itemSilverBonuseCrystal;
			}
			if (TournireBonusGolden) {
				gold 		+=  _gameData._TurnamentData [NumTournire]._itemGoldBonuseGold;
				cristall 	+=  _gameData._TurnamentData [NumTournire]._itemGoldBonuseCrystal;
			}
			int FinishedRound = PlayerPrefs.GetInt("Tournament");
			string TourIdKey = "TournamentGold" + FinishedRound;
			// totalGold also adds the gold stored for this round, and is only shown; nothing here
			// adds either amount to the balances directly.
			int totalGold =  gold + PlayerPrefs.GetInt (TourIdKey);
			// The medal background shows only the highest tier reached.
			if (TournireBonusGolden) {
				GUI.DrawTexture (new Rect (845, 220 + offset - 10, 240, 240), Medal_Bg_Up_Gold);
			}
			else if (TournireBonusSilver) {
				GUI.DrawTexture (new Rect (845, 220 + offset - 10, 240, 240), Medal_Bg_Up_Silver);
			}
			else if (TournireBonusBronze) {
				GUI.DrawTexture (new Rect (845, 220 + offset - 10, 240, 240), Medal_Bg_Up_Bronze);
			}
			GUI.DrawTexture (new Rect (780, 500 + offset, 150, 150), Gold );
			GUI.DrawTexture (new Rect (970, 490 + offset - 10, 180, 180), Cristall );
			GUI.Box(new Rect((255), (650 + offset), (1200), (80)),("+"+totalGold), (ClearText)); 
			GUI.Box(new Rect((465), (650 + offset), (1200), (80)),("+"+cristall), (ClearText)); 

			ClearText.fontSize = 70;
			GUI.Box(new Rect((360), (130), (1200), (80)),("" + HelpText[1]), (ClearText)); 

			ClearText.fontSize = 50;
			GUI.Box(new Rect((360), (420 + offset), (1200), (80)),("" + HelpText[9]), (ClearText));

			ClearText.fontSize = 38;
			GUI.Box(new Rect((360), (180 + offset), (1200), (80)),("" + HelpText[28]), (ClearText));

			if (GUI.Button (new Rect(960 - 300 * _correct / 2,(830), (300) * _correct, (75) * _correct),("" + HelpText[29]), (ConcretGUI_Yes_Btn))) {
				// Records each earned tier as claimed in its per-tournament array, so one press
				// can claim several tiers.
				if (TournireBonusBronze) {
					BonuseTourFirst [NumTournire] = true;
				}
				if (TournireBonusSilver) {
					BonuseTourSecond [NumTournire] = true;
				}
				if (TournireBonusGolden) {
					BonuseTourThird [NumTournire] = true;
				}

				BonuseReset ();
				MoneyDataSet ();
				TourBonuseSet = false;
				ButtonSound.clip = buttonSound[1]; ButtonSound.enabled = true; ButtonSound.Play ();
				// Invoke calls by method name, so the names must match exactly; the new bonus
				// setup runs at 0.4 s, before the offer at 0.5 s.
				Invoke ("BonuseNewSet",0.4f);
				Invoke ("showBuyMotoOffer",0.5f);

			}
		}
	}

	/// <summary>
	/// Draws a panel and text with no button of its own.
	/// </summary>
	void AskExitGUI () {
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b,0.7f);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		GUI.Box(new Rect((210), (90), (1500), (900)), (""), (PopupBg));
		ClearText.fontSize = 55; 
		ClearText.fontStyle = FontStyle.Bold;
		ClearText.alignment = TextAnchor.MiddleCenter;
		BlueBtn.fontSize = 60;

		GUI.Box(new Rect((360), (140), (1200), (800)), ("" + CommingSoonText), (ClearText));
	}
		
	void CommingGUI () {
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b,0.7f);

		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		GUI.Box(new Rect((310), (280), (1300), (520)), (""), (PopupBg));
		ClearText.fontSize = 55; 
		ClearText.fontStyle = FontStyle.Bold;
		ClearText.alignment = TextAnchor.MiddleCenter;
		BlueBtn.fontSize = 60;

		GUI.Box(new Rect((360), (400), (1200), (80)), ("" + CommingSoonText), (ClearText));
		// The only way out of this popup is the button, which clears CommingSoon and plays the
		// close sound.
		if (GUI.Button(new Rect((710), (600), (500), 170), ("" + HelpButtonText[0]), (BlueBtn))) {
			CommingSoon = false;
			ButtonSound.clip = buttonSound[1]; ButtonSound.enabled = true; ButtonSound.Play ();
		}

	}
}
