/*
 * Describes the Soomla store contents: one virtual currency and six currency packs. Each pack is
 * bought through the platform market for a fixed price and credits a fixed amount of that
 * currency. Goods and categories are empty arrays. GetCurrencyPacksList returns the same packs as
 * GetCurrencyPacks, in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;


public class InAppAnd : IStoreAssets {
	
	public int GetVersion() {
		return 0;
	}

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{CRIS_VALUTE};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{CRIS_100_PACK, CRIS_220_PACK, CRIS_560_PACK, CRIS_1150_PACK, CRIS_2340_PACK, CRIS_6000_PACK};
	}
	
	/// <summary>
	/// Builds a new list on each call, so a caller can change it without affecting the static
	/// fields.
	/// </summary>
	public static List<VirtualCurrencyPack> GetCurrencyPacksList() {
		List<VirtualCurrencyPack> list = new List<VirtualCurrencyPack>();
		list.Add(CRIS_100_PACK);
		list.Add(CRIS_220_PACK);
		list.Add(CRIS_560_PACK);
		list.Add(CRIS_1150_PACK);
		list.Add(CRIS_2340_PACK);
		list.Add(CRIS_6000_PACK);
		return list;
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}

	public const string VALUTE_ID = "CRISTALLS";
	/// <summary>
	/// Every pack below names this currency through VALUTE_ID, so changing the id here changes
	/// which currency all packs credit.
	/// </summary>
	public static VirtualCurrency CRIS_VALUTE = new VirtualCurrency(
		"CRISTAL",
		"CRISTAL",VALUTE_ID);


	public const string CRIS_100 = "cris_100";
	/// <summary>
	/// The arguments are display name, empty description, item id, amount credited, currency id and
	/// market purchase. The market product id reuses the item id, here cris_100 at 0.99.
	/// </summary>
	public static VirtualCurrencyPack CRIS_100_PACK = new VirtualCurrencyPack(
		"CRIS_100",
		string.Empty,
		CRIS_100,
		100,
		VALUTE_ID,
		new PurchaseWithMarket (CRIS_100,0.99));


	public const string CRIS_220 = "cris_220";
	public static VirtualCurrencyPack CRIS_220_PACK = new VirtualCurrencyPack(
		"CRIS_220",
		string.Empty,
		CRIS_220,
		220,
		VALUTE_ID,
		new PurchaseWithMarket(CRIS_220,1.99));


	public const string CRIS_560 = "cris_560";
	public static VirtualCurrencyPack CRIS_560_PACK = new VirtualCurrencyPack(
		"CRIS_560",
		string.Empty,
		CRIS_560,
		560,
		VALUTE_ID,
		new PurchaseWithMarket(CRIS_560,4.99));


	public const string CRIS_1150 = "cris_1150";
	public static VirtualCurrencyPack CRIS_1150_PACK = new VirtualCurrencyPack(
		"CRIS_1150",
		string.Empty,
		CRIS_1150,
		1150,
		VALUTE_ID,
		new PurchaseWithMarket(CRIS_1150,9.99));


	public const string CRIS_2340 = "cris_2340";
	public static VirtualCurrencyPack CRIS_2340_PACK = new VirtualCurrencyPack(
		"CRIS_2340",
		string.Empty,
		CRIS_2340,
		2340,
		VALUTE_ID,
		new PurchaseWithMarket(CRIS_2340,19.99));


	public const string CRIS_6000 = "cris_6000";
	public static VirtualCurrencyPack CRIS_6000_PACK = new VirtualCurrencyPack(
		"CRIS_6000",
		string.Empty,
		CRIS_6000,
		6000,
		VALUTE_ID,
		new PurchaseWithMarket(CRIS_6000,49.99));
}
