// Stand-in for the Soomla store plugin's item types: plain holders of what the store assets declare.
namespace Soomla.Store
{
	public class VirtualItem
	{
		public string Name;
		public string ItemId;

		/// <summary>
		/// The description is dropped here; Soomla's item keeps it.
		/// </summary>
		public VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			ItemId = itemId;
		}
	}

	public class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseWithMarket PurchaseType;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}

		// Billing is not rebuilt: no balance is ever stored.
		public int GetBalance()
		{
			return 0;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId)
			: base(name, description, itemId)
		{
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		/// <summary>
		/// currencyAmount and currencyItemId are dropped in this stub, while Soomla's pack keeps
		/// both.
		/// </summary>
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	public class VirtualGood
	{
	}

	public class VirtualCategory
	{
	}

	public class PurchaseWithMarket
	{
		public string ProductId;

		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
		}
	}
}
