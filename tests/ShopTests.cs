using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ShopTests
{
	static GameGUI Gui { get { return Play.Get<GameGUI>("Main Camera"); } }
	static GameData Data { get { return Play.Get<GameData>("GameData"); } }

	/// <summary>Opens a workshop tab and clicks its card `index` (1 or more), scrolled to with the arrow key.</summary>
	static void ClickCard(string tab, int index)
	{
		Play.Click(tab);
		Play.Frames(5);
		for (int i = 1; i < index; i++) Play.Do("key RightArrow", "frames 1");
		Play.Frames(100);
		Play.Click(1450, 560);
	}

	static void AssertWallet(int gold, int crystals, int medals)
	{
		Assert.Equal(new[] { gold, crystals, medals }, new[] { GameData.MyGold, GameData.MyBrilliant, GameData.MyMedal });
		Assert.Equal(new[] { gold, crystals, medals }, new[] { PlayerPrefs.GetInt("GoldCount"), PlayerPrefs.GetInt("BrilliantCount"), PlayerPrefs.GetInt("MedalCount") });
	}

	/// <summary>A bike for gold and a wheel for crystals through the confirm dialog: paid, bought, fitted, kept after a relaunch.</summary>
	[Fact]
	public void BuyingABikeAndAWheelPaysFitsAndSavesThem()
	{
		string prefs = Play.ToMenu();
		GameData.MyGold = 2000;
		GameData.MyBrilliant = 100;
		Play.Click("Workshop");
		ClickCard("Bikes", 1);
		Assert.True(Play.Shows("Buy this item?"));
		Play.Click("Buy");
		ClickCard("Wheels", 2);
		Play.Click("Buy");
		AssertWallet(500, 20, 0);
		Assert.Equal(2, PlayerPrefs.GetInt("MotoNum"));
		Assert.Equal(2, PlayerPrefs.GetInt("Wheel"));

		Play.Do("quit");
		Play.ToMenu(prefs);
		AssertWallet(500, 20, 0);
		Assert.True(Data._BikeData[1]._itemBought && Data._BikeData[1]._itemIsMine && !Data._BikeData[0]._itemIsMine);
		Assert.True(Data._WheelData[2]._itemBought && Data._WheelData[2]._itemIsMine && !Data._WheelData[0]._itemIsMine);
	}

	/// <summary>Not enough funds: the dialog's button opens the Money tab at the crystal or the gold packs; nothing is bought.</summary>
	[Theory]
	[InlineData("Bikes", 2, -1470f)]
	[InlineData("Wheels", 1, -5970f)]
	public void WithoutFundsTheDialogOpensTheMoneySection(string tab, int card, float section)
	{
		Play.ToMenu();
		Play.Click("Workshop");
		ClickCard(tab, card);
		Assert.True(Play.Shows("Not enough money. Go to the shop?"));
		Play.Click("Buy");
		Assert.Equal(section, Gui.CaruFinish);
		Assert.True(Play.Shows("$0.99"));
		Assert.False(Play.Shows("Not enough money. Go to the shop?"));
		Assert.False(Data._BikeData[2]._itemBought || Data._WheelData[1]._itemBought);
		AssertWallet(0, 0, 0);
	}

	/// <summary>Clicking a bought bike and a bought wheel fits them.</summary>
	[Fact]
	public void ABoughtBikeAndWheelAreFittedByClickingThem()
	{
		Play.ToMenu();
		Data.SetBuyBike(1);
		Data.SetBuyWheel(2);
		Play.Click("Workshop");
		ClickCard("Bikes", 1);
		Assert.Equal(new[] { false, true, false, false }, PlayerPrefsX.GetBoolArray("Data_itemIsMine"));
		Assert.Equal(2, PlayerPrefs.GetInt("MotoNum"));
		ClickCard("Wheels", 2);
		Assert.Equal(new[] { false, false, true, false }, PlayerPrefsX.GetBoolArray("WheelData_itemIsMine"));
		Assert.Equal(2, PlayerPrefs.GetInt("Wheel"));
		Assert.True(Data._BikeData[1]._itemIsMine && Data._WheelData[2]._itemIsMine);
	}

	/// <summary>A medal pack and a gold pack (Money tab) and the Starter pack (Packs tab) bought with crystals.</summary>
	[Fact]
	public void PacksAreBoughtWithCrystals()
	{
		Play.ToMenu();
		GameData.MyBrilliant = 500;
		Play.Click("Workshop");
		for (int i = 0; i < 7; i++) Play.Do("key RightArrow", "frames 1");
		Play.Frames(100);
		Play.Click(960, 560);
		Play.Click("Buy");
		AssertWallet(0, 420, 15);
		Play.Click(1450, 560);
		Play.Click("Buy");
		AssertWallet(1000, 410, 15);
		Play.Click("Packs");
		Play.Frames(5);
		Play.Click(960, 560);
		Play.Click("Buy");
		AssertWallet(1000, 290, 20);
		Assert.True(Data._BikeData[1]._itemIsMine && Data._WheelData[1]._itemIsMine);
		Assert.True(PlayerPrefsX.GetBool("Pack0Bought", false));
		Assert.True(Play.Shows("Bought"));
	}

	/// <summary>Soomla crystal packs, the KTInApp pack and the test screens answer unpaid (no grant, lock freed);
	/// marked paid by the test (not from the console), they grant. The billing events are static and every launch subscribes again, so the test clears them
	/// first: one subscriber each, so the grants are exact.</summary>
	[Fact]
	public void RealMoneyPurchasesGrantOnlyWhenPaid()
	{
		StoreEvents.OnMarketPurchase = null;
		typeof(KTInApp).GetField("KTPurchaseSuccessful", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(KTInApp.SharedController(), null);
		Play.ToMenu();
		Play.Do("call SoomlaStore.MarkPaid cris_100", "call KTInApp.MarkPaid com.example.motocross.mega_pack");
		Play.Click("Workshop");
		Play.Click(960, 560);
		Assert.True(Gui.LockPurchase && Play.Shows("Waiting..."));
		Play.Frames(260);
		Assert.False(Gui.LockPurchase);
		AssertWallet(0, 0, 0);
		SoomlaStore.MarkPaid("cris_220");
		Play.Click(1450, 560);
		AssertWallet(0, 220, 0);
		Play.Frames(260);

		ClickCard("Packs", 1);
		Assert.False(Gui.LockPurchase);
		AssertWallet(0, 220, 0);
		KTInApp.MarkPaid("com.example.motocross.mega_pack");
		Play.Click(1450, 560);
		AssertWallet(1500, 270, 5);

		Play.Do("new Screens", "add Screens MyInApp", "add Screens KTInAppTestCS");
		Play.Frames(60);
		Play.Click("Buy");
		Assert.Contains(EngineHost.LastGUI, i => i.Text.Contains("Purchase Error"));
		Assert.Contains("purchase failed", Play.Printed(() => Play.Click("1200 KT")));
		AssertWallet(1500, 270, 5);
	}

	/// <summary>GetRequiredOrderGold / GetRequiredOrderCrystall: null when affordable or negative, the first covering pack of
	/// its own kind, the largest repeated while none covers, crystal packs added for the gold packs' price.</summary>
	[Fact]
	public void RequiredOrdersPickTheCoveringPacks()
	{
		Play.Launch();
		Play.Frames(1);
		GameData d = Data;
		System.Func<List<GameData.CoinsData>, string> names = l => string.Join(" ", l.Select(c => c.Name));
		GameData.MyGold = 500;
		GameData.MyBrilliant = 50;
		Assert.Null(d.GetRequiredOrderGold(-1));
		Assert.Null(d.GetRequiredOrderGold(500));
		Assert.Equal("GOLD_1000", names(d.GetRequiredOrderGold(505)));
		Assert.Equal("GOLD_5000", names(d.GetRequiredOrderGold(2000)));
		Assert.Equal("GOLD_5000 GOLD_5000 GOLD_1000 CRIS_100", names(d.GetRequiredOrderGold(11000)));
		Assert.Null(d.GetRequiredOrderCrystall(-1));
		Assert.Null(d.GetRequiredOrderCrystall(50));
		Assert.Equal("CRIS_220", names(d.GetRequiredOrderCrystall(250)));
		Assert.Equal("CRIS_6000 CRIS_2340", names(d.GetRequiredOrderCrystall(8000)));
	}

	/// <summary>LoadDataCoins: a sale slot takes its CoinsUpData entry only inside its own window; once the chain's first
	/// offer is bought, its follow-up takes the slot inside the follow-up's window (windows from 00:00: 24 h open, -1 h shut);
	/// a plain slot inside its window keeps its own fields.</summary>
	[Fact]
	public void CoinSlotsTakeOffersInsideTheirWindows()
	{
		Play.Launch();
		Play.Frames(1);
		GameData d = Data;
		d._CoinsUpData = new List<GameData.CoinsUpData> {
			new GameData.CoinsUpData { Name = "FIRST", _itemID = 901, _itemHours = -1, _numOfNextSales = 2, _itemSales = true },
			new GameData.CoinsUpData { Name = "SLOT", _itemID = 902, _itemSales = true },
			new GameData.CoinsUpData { Name = "NEXT", _itemID = 903, _itemHours = 24, _itemSales = true } };
		d._coinsStartItem = new[] { 0, 0, 0 };
		System.Func<string> load = () =>
		{
			d._CoinsData = new List<GameData.CoinsData> {
				new GameData.CoinsData { Name = "OPEN", _itemSales = true, _itemHours = 24, _numInCoinsThis = 1 },
				new GameData.CoinsData { Name = "SHUT", _itemSales = true, _itemHours = -1, _numInCoinsThis = 1 },
				new GameData.CoinsData { Name = "GOLD", _itemHours = 24, _itemMinute = 30, _ifGold = true } };
			d.LoadDataCoins();
			return string.Join(" ", d._CoinsData.Select(c => c.Name));
		};
		Assert.Equal("SLOT SHUT GOLD", load());
		Assert.True(d._CoinsData[2]._ifGold && d._CoinsData[2]._itemMinute == 30);
		PlayerPrefs.SetString("901", "buy");
		Assert.Equal("NEXT NEXT GOLD", load());
	}
}
