/*
 * Drives the game from launch to the menu and checks the tournament bonus, the offers that follow
 * it, the weekday sale and the in-app offer by reading saved prefs and the texts drawn in the last
 * frame. PendingBonus first visits the menu to get a save, edits that save and relaunches from it
 * through Launch. Launch places the weekday sale relative to today, runs the setup callback, then
 * runs the frames. Ticket finds the sale ticket on screen, which several tests click to reopen the
 * sale.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class OfferTests
{
	static GameData Data => Play.Get<GameData>("GameData");
	static GameGUI Gui => Play.Get<GameGUI>("Main Camera");
	/// <summary>
	/// Null when no drawn item's text starts with the sale prefix; the text's second line carries
	/// the countdown the asserts check.
	/// </summary>
	static string Ticket => EngineHost.LastGUI.FirstOrDefault(i => i.Text.StartsWith("АКЦИЯ"))?.Text;

	/// <summary>A launch to the menu with the weekday sale moved off today unless given a day offset.</summary>
	static void Launch(string prefs = null, int saleDay = 1, Action before = null)
	{
		Play.Launch(prefs);
		// Adding the offset and taking % 7 keeps the result a DayOfWeek number from 0 to 6. On a
		// Saturday (6) the default offset 1 gives 0, Sunday, so the sale is not today; an offset
		// of 0 puts it on today.
		Data._StockData[0].DayOfWheek = ((int)DateTime.Now.DayOfWeek + saleDay) % 7;
		// The callback runs after the sale day is set and before the frames, so its edits to stock
		// data or prefs are in place when the menu runs.
		before?.Invoke();
		Play.Frames(1010);
	}

	/// <summary>A save whose tournament has every track at bronze, launched back to its tracks as after a race (tournament 0)
	/// or to the main menu (tournament 1).</summary>
	static void PendingBonus(int tour, Action before = null)
	{
		ClientScript.isPvP = false;
		ClientScript.status = ClientScript.Status.NONE;
		// The prefs returned by ToMenu are handed to Launch, so the relaunch starts from this save
		// plus the edits below.
		string prefs = Play.ToMenu();
		PlayerPrefsX.SetIntArray("B_Gold" + tour, new[] { 0, 0 });
		PlayerPrefs.SetInt("Tournament", tour);
		PlayerPrefs.SetInt("ReturnAfterTrack", tour == 0 ? 1 : 0);
		before?.Invoke();
		PlayerPrefs.Save();
		Launch(prefs);
		// Coming back to the tracks needs a Continue click before the bonus amounts are shown.
		if (tour == 0) Play.Click("Continue");
	}

	/// <summary>
	/// The tournament 0 offer costs 1200 gold (1500 to 300) and no crystals; the tournament 1 offer
	/// costs 60 crystals (100 to 40) and no gold.
	/// </summary>
	[Theory]
	[InlineData(0, 300, 5, "Data_itemBought", 1, 300, 100)]
	[InlineData(1, 500, 10, "WheelData_itemBought", 2, 1500, 40)]
	public void ClaimedBonusIsPaidThenTheOfferBuysItsItem(int tour, int gold, int crystals, string boughtKey, int item, int goldLeft, int crystalsLeft)
	{
		PendingBonus(tour);
		Assert.True(Play.Shows("+" + gold) && Play.Shows("+" + crystals));
		Play.Click("Claim");
		Assert.Equal(gold, PlayerPrefs.GetInt("GoldCount"));
		Assert.Equal(crystals, PlayerPrefs.GetInt("BrilliantCount"));
		Assert.True(PlayerPrefsX.GetBoolArray("BonuseTourFirst")[tour]);
		// The balance is set after the claim, so the bonus just paid does not change the prices
		// checked below.
		Play.Frames(30);
		GameData.MyGold = 1500;
		GameData.MyBrilliant = 100;
		// The first Buy opens the confirmation dialog and the second confirms it.
		Play.Click("Buy");
		Assert.True(Play.Shows("Buy this item?"));
		Play.Click("Buy");
		Assert.Equal(goldLeft, PlayerPrefs.GetInt("GoldCount"));
		Assert.Equal(crystalsLeft, PlayerPrefs.GetInt("BrilliantCount"));
		Assert.True(PlayerPrefsX.GetBoolArray(boughtKey)[item]);
	}

	/// <summary>The Pro tournament's wheel offer goes by the wheels bought, not the bikes: shown with bike 2 owned, not with wheel 2 bought.</summary>
	[Theory]
	[InlineData("Data_itemBought", true)]
	[InlineData("WheelData_itemBought", false)]
	public void WheelOfferGoesByTheWheelsBought(string boughtKey, bool offered)
	{
		PendingBonus(1, () => PlayerPrefsX.SetBoolArray(boughtKey, new[] { true, false, true, false }));
		Play.Click("Claim");
		Play.Frames(30);
		// The "No, thanks" button is taken as the sign that the offer is on screen.
		Assert.Equal(offered, Play.Shows("No, thanks"));
	}

	/// <summary>Flags saved for fewer tournaments than there are (or none): the last tournament's bonus is still offered.</summary>
	[Fact]
	public void ShortSavedFlagsStillOfferTheBonus()
	{
		// One saved flag for two tournaments leaves index 1 past the end of the array, yet the 500
		// gold bonus of tournament 1 is still shown.
		PendingBonus(1, () => PlayerPrefsX.SetBoolArray("BonuseTourFirst", new bool[1]));
		Assert.True(Play.Shows("+500"));
	}

	[Fact]
	public void DeclinedOfferLeavesTheTrackCardsWorking()
	{
		PendingBonus(0);
		Play.Click("Claim");
		Play.Frames(30);
		Play.Click("No, thanks");
		Assert.False(Play.Shows("Rookie tournament complete!"));
		Play.Click(960, 560);
		// Level 3 is what a track card loads first, as in the menu tests, so the card still reacts
		// after the decline.
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void ClaimAfterTheOfferWasMadeOpensTheAfterTournamentSale()
	{
		// With that bike already marked bought, the claim leads to the after-tournament sale,
		// stored as CurrentStock 1.
		PendingBonus(0, () => PlayerPrefsX.SetBool("Moto_1_buyed", true));
		Play.Click("Claim");
		Play.Frames(60);
		Assert.False(Play.Shows("Rookie tournament complete!"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentStock"));
		Assert.True(Play.Shows("90") && Play.Shows("150") && Play.Shows("3500"));
		Play.Click("Close");
		// Reopening after Close shows the same sale again.
		Gui.ShowSaleGUI();
		Play.Frames(1);
		Assert.True(Play.Shows("90"));
	}

	[Fact]
	public void BonusPaysTheTiersEveryTrackReachedOnce()
	{
		ClientScript.isPvP = false;
		ClientScript.status = ClientScript.Status.NONE;
		// Each track's tier count (0 to 3) says how many of its bronze, silver and gold entries
		// get _Gold set to 0.
		void Check(int first, int second, bool bronzeClaimed, int gold, int crystals, bool opensNext)
		{
			Launch();
			GameData.TrackData[] tracks = Data._TurnamentData[0].Tracks;
			int[] tiers = { first, second };
			for (int c = 0; c < tracks.Length; c++)
			{
				if (tiers[c] > 0) tracks[c]._BronzeStatusData._Gold = 0;
				if (tiers[c] > 1) tracks[c]._SilverStatusData._Gold = 0;
				if (tiers[c] > 2) tracks[c]._GoldStatusData._Gold = 0;
			}
			Gui.BonuseTourFirst[0] = bronzeClaimed;
			Gui.BonuseNewSet();
			Play.Frames(1);
			Assert.Equal(gold, GameData.MyGold);
			Assert.Equal(crystals, GameData.MyBrilliant);
			Assert.Equal(opensNext, Data._TurnamentData[1]._itemOpened);
			// Continue is expected only when something was paid.
			Assert.Equal(gold > 0, Play.Shows("Continue"));
			if (gold == 0) return;
			Play.Click("Continue");
			Assert.True(Play.Shows("+" + gold) && Play.Shows("+" + crystals));
		}
		// Bronze on only one track pays nothing. Bronze on both pays 300 gold and 5 crystals,
		// silver adds 600 and 10, and gold adds 1000 and 20. With bronze already claimed, the
		// silver case pays 900 - 300 = 600 gold and 10 crystals.
		Check(1, 0, false, 0, 0, false);
		Check(2, 1, false, 300, 5, false);
		Check(2, 2, false, 900, 15, true);
		Check(3, 3, false, 1900, 35, true);
		Check(2, 2, true, 600, 10, true);
	}

	[Fact]
	public void WeekdaySaleCardIsBoughtThroughTheDialogAndMarkedBought()
	{
		Launch(saleDay: 0);
		Assert.StartsWith("АКЦИЯ\n11:59:", Ticket);
		Assert.True(Play.Shows("100") && Play.Shows("600") && Play.Shows("30"));
		Play.Click("Close");
		Assert.False(Play.Shows("30"));
		Play.Click(Ticket);
		GameData.MyBrilliant = 100;
		// This card costs 30 crystals, so 100 becomes 70, and it pays 5000 gold.
		Play.Click("30");
		Assert.True(Play.Shows("Buy this item?"));
		Play.Click("Buy");
		Assert.Equal(5000, PlayerPrefs.GetInt("GoldCount"));
		Assert.Equal(70, PlayerPrefs.GetInt("BrilliantCount"));
		Play.Click(Ticket);
		Assert.True(Play.Shows("100") && Play.Shows("Уже куплено!") && !Play.Shows("30"));
		GameData.MyBrilliant = 100;
		Play.Click("100");
		Play.Click("Buy");
		Play.Click(Ticket);
		Play.Click("600");
		Play.Click("Buy");
		Play.Frames(1);
		// Once all three cards are bought, the ticket is gone after one frame.
		Assert.Null(Ticket);
	}

	/// <summary>A sale card left in the dialog stays on sale when a workshop bike is bought next.</summary>
	[Fact]
	public void CancelledSaleCardStaysOnSale()
	{
		Launch(saleDay: 0);
		Play.Click("Close");
		Play.Click(Ticket);
		Play.Click("30");
		Play.Click("Cancel");
		GameData.MyGold = 2000;
		Play.Click("Workshop");
		Play.Click("Bikes");
		Play.Frames(105);
		Play.Click(1450, 560);
		Play.Click("Buy");
		Play.Click(100, 50);
		Play.Click(Ticket);
		// The card left in the dialog is still listed after the workshop purchase.
		Assert.NotNull(Play.Item("30"));
	}

	[Fact]
	public void SaleStartRules()
	{
		int h = DateTime.Now.Hour;
		string Weekday(int day, int start, int end, int endsIn = 0, bool allBought = false)
		{
			Launch(saleDay: day, before: () =>
			{
				Data._StockData[0].StartHour = start;
				Data._StockData[0].EndHour = end;
				if (endsIn != 0)
				{
					PlayerPrefs.SetInt("CurrentStock", 0);
					// The end time is stored as DateTime.ToBinary text, endsIn minutes from now;
					// 90 gives the 1:29 countdown, and -1 has already expired.
					PlayerPrefs.SetString("StockEndingData", "" + DateTime.Now.AddMinutes(endsIn).ToBinary());
				}
				// All three bought flags are written in every case, so only the last case has
				// everything bought.
				for (int i = 0; i < 3; i++) PlayerPrefsX.SetBool("SaleItem" + i + "Buyed", allBought);
			});
			return Ticket;
		}
		// At 14:00, the windows 14 to 15 and 13 to 14 both show the sale, while 15 to 14 does not.
		Assert.StartsWith("АКЦИЯ\n11:59:", Weekday(0, h, h + 1));
		Assert.StartsWith("АКЦИЯ\n11:59:", Weekday(0, h - 1, h));
		Assert.Null(Weekday(0, h + 1, h));
		Assert.Null(Weekday(1, 0, 0));
		Assert.StartsWith("АКЦИЯ\n1:29:", Weekday(0, 0, 0, 90));
		Assert.Null(Weekday(0, 0, 0, -1));
		Assert.Equal(1, PlayerPrefs.GetInt("Stock0AlreadyShow"));
		Assert.Null(Weekday(1, 0, 0, 90, true));

		int AfterTour(int tour, int shown)
		{
			Launch(before: () =>
			{
				PlayerPrefs.SetInt("Tournament", tour);
				PlayerPrefs.SetInt("Stock1AlreadyShow", shown);
			});
			Gui.ShowSaleGUI();
			// A result of -1 means no sale was stored. Only tournament 0 with Stock1AlreadyShow at
			// 0 starts sale 1.
			return PlayerPrefs.GetInt("CurrentStock", -1);
		}
		Assert.Equal(1, AfterTour(0, 0));
		Assert.Equal(-1, AfterTour(1, 0));
		Assert.Equal(-1, AfterTour(0, 1));
	}

	[Fact]
	public void InAppOfferHalvesOpenTheWorkshopAtTheOfferedItems()
	{
		Launch();
		Play.Click("In-App");
		Assert.True(Play.Shows("Buy:179 руб"));
		Play.Click(950, 380);
		Assert.Equal("Workshop", Gui.menuPosition);
		// The card's x of 610 is taken as the sign that the workshop opened with that item in
		// place.
		Assert.Equal(610, Play.Item("Cross 250", "Box").Rect.x);
		Play.Click(100, 50);
		Play.Click("In-App");
		Play.Click(950, 700);
		Assert.Equal(610, Play.Item("Grip", "Box").Rect.x);
	}

	/// <summary>A tournament bought (as the bonus check and the shop buy it), rewritten and reloaded keeps its product id,
	/// coming-soon flag, bonus wheel and shop price fields, and its tracks keep theirs.</summary>
	[Fact]
	public void ABoughtTournamentKeepsItsOfferAndBonusWheelFields()
	{
		Play.ToMenu();
		GameData.TurnamentData pro = Data._TurnamentData[1];
		pro._soon = pro.BonuseWheel = pro.NoClose = pro.ShowShopPrice = pro.Tracks[1].BonuseWheel = pro.Tracks[1].ShowShopPrice = true;
		pro.BonuseWheelIndex = pro.Tracks[1].BonuseWheelIndex = 3;
		pro.BonuseWheelText = pro.Tracks[1].BonuseWheelText = pro.Tracks[1].CostReal = "Grip";
		// Writing pro back before SetGameBought makes these edits part of what is bought and
		// saved.
		Data._TurnamentData[1] = pro;
		Data.SetGameBought(1);
		Data.SetGameData(1);
		// The value is read again after SetGameData, so the asserts see the reloaded data, not the
		// local copy.
		pro = Data._TurnamentData[1];
		Assert.Equal((502, true, true, true, true, 3, "Grip"), (pro._itemID, pro._soon, pro.BonuseWheel, pro.NoClose, pro.ShowShopPrice, pro.BonuseWheelIndex, pro.BonuseWheelText));
		GameData.TrackData rocks = pro.Tracks[1];
		Assert.Equal((true, true, 3, "Grip", "Grip"), (rocks.BonuseWheel, rocks.ShowShopPrice, rocks.BonuseWheelIndex, rocks.BonuseWheelText, rocks.CostReal));
	}
}
