// Stand-in for the Soomla store plugin (billing, not rebuilt): keeps the assets given to Initialize, raises the service events, answers every BuyMarketItem unpaid; test-only hook: SoomlaStore.MarkPaid(productOrItemId).
using System.Collections.Generic;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		VirtualCurrencyPack[] GetCurrencyPacks();
	}

	public static class StoreEvents
	{
		public delegate void Action();

		public static System.Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action OnIabServiceStarted;
		public static Action OnIabServiceStopped;
	}

	public static class SoomlaStore
	{
		private static IStoreAssets assets;
		private static readonly HashSet<string> paid = new HashSet<string>();

		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
		}

		/// <summary>
		/// Test-only: later BuyMarketItem calls for this pack (its item id or market product id) are paid.
		/// Nothing in the game or the host calls this.
		/// </summary>
		public static void MarkPaid(string productOrItemId)
		{
			paid.Add(productOrItemId);
		}

		public static void StartIabServiceInBg()
		{
			StoreEvents.OnIabServiceStarted?.Invoke();
		}

		public static void StopIabServiceInBg()
		{
			StoreEvents.OnIabServiceStopped?.Invoke();
		}

		// Unpaid (the default) and unknown ids raise nothing.
		public static void BuyMarketItem(string productId, string payload)
		{
			if (assets == null)
			{
				return;
			}
			foreach (VirtualCurrencyPack pack in assets.GetCurrencyPacks())
			{
				if (pack.ItemId != productId && pack.PurchaseType.ProductId != productId)
				{
					continue;
				}
				if (paid.Contains(pack.ItemId) || paid.Contains(pack.PurchaseType.ProductId))
				{
					StoreEvents.OnMarketPurchase?.Invoke(pack, payload, new Dictionary<string, string>());
				}
				return;
			}
		}
	}
}
