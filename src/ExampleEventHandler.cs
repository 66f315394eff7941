/*
 * Reacts to purchase events from the Soomla store library. The constructor attaches only
 * onMarketPurchase, onIabServiceStarted and onIabServiceStopped to store events. Both
 * onMarketPurchase and onMarketPurchaseStarted add to GameData.MyBrilliant and save the total in
 * PlayerPrefs under BrilliantCount.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

public class ExampleEventHandler
{
	
	public ExampleEventHandler ()
	{
		StoreEvents.OnMarketPurchase += new System.Action<PurchasableVirtualItem,string,System.Collections.Generic.Dictionary<string,string>>(onMarketPurchase);
		StoreEvents.OnIabServiceStarted += new Soomla.Store.StoreEvents.Action(onIabServiceStarted);
		StoreEvents.OnIabServiceStopped += new Soomla.Store.StoreEvents.Action(onIabServiceStopped);
	}
	/// <summary>
	/// Logs the error code; the constructor does not attach it to any event.
	/// </summary>
	public void onUnexpectedStoreError (int errorCode)
	{
		SoomlaUtils.LogError ("ExampleEventHandler", 
                              "error with code: " + 
                              errorCode);
	}
	
	public void onMarketPurchase (PurchasableVirtualItem pvi, string payload, System.Collections.Generic.Dictionary<string,string> extra)
	{
		Debug.Log("BBBBBBBBBBBBBBBBBBBBBBBBBBBBBB");
		SoomlaUtils.LogDebug("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAABuy", "buy "+pvi.Name.Substring(6));
		// Reads the amount from the item name starting at index 5; int.Parse throws if those
		// characters are not an integer, and the total is then left unchanged.
		GameData.MyBrilliant +=int.Parse( pvi.Name.Substring(5));
		PlayerPrefs.SetInt("BrilliantCount",GameData.MyBrilliant);
		
	}
	
	public void onItemPurchased (PurchasableVirtualItem pvi, string payload)
	{	}
	
	public void onBillingSupported ()
	{ }
	
	public void onBillingNotSupported ()
	{ }
	
	public void onMarketPurchaseStarted (PurchasableVirtualItem pvi)
	{
	
		SoomlaUtils.LogDebug("StaredBuy", "buy "+pvi.Name+":"+pvi.GetBalance());
			// Adds the item's current balance to the total and saves it at once.
			GameData.MyBrilliant +=pvi.GetBalance();
			PlayerPrefs.SetInt("BrilliantCount",GameData.MyBrilliant);
	}
	
	public void onItemPurchaseStarted (PurchasableVirtualItem pvi)
	{}
	
	public void onMarketPurchaseCancelled (PurchasableVirtualItem pvi)
	{
	
	}
	
	public void onCurrencyBalanceChanged (VirtualCurrency virtualCurrency, int balance, int amountAdded)
	{
		SoomlaUtils.LogDebug ("StaredBuy", "buy "+balance);
	}
	
	public void onSoomlaStoreInitialized ()
	{ 
	
	}
	public void onIabServiceStarted ()
	{
	}
	public void onIabServiceStopped ()
	{

	}
}
