// Stand-in for the SOOMLA Unity store plug-in: the catalogue types (goods, how they are paid for, categories)
// a game hands to StoreController.Initialize through IStoreAssets. They keep only what the store reads.
using System.Collections.Generic;

namespace Soomla
{
	/// <summary>
	/// An item of the catalogue that can be bought.
	/// </summary>
	public class PurchasableVirtualItem
	{
		public string Name { get; private set; }
		public string ItemId { get; private set; }

		public PurchasableVirtualItem(string name, string description, string itemId, Soomla.Store.PurchaseType purchaseType)
		{
			Name = name;
			ItemId = itemId;
		}
	}
}

namespace Soomla.Store
{
	/// <summary>
	/// The catalogue of a game's store.
	/// </summary>
	public interface IStoreAssets
	{
		VirtualGood[] GetGoods();
		VirtualCategory[] GetCategories();
	}

	/// <summary>How an item is paid for.</summary>
	public abstract class PurchaseType
	{
	}

	/// <summary>Paid for in the platform's market, as the product MarketItem names.</summary>
	public class PurchaseWithMarket : PurchaseType
	{
		public PurchaseWithMarket(MarketItem marketItem)
		{
		}
	}

	/// <summary>A product of the platform's market.</summary>
	public class MarketItem
	{
		public enum Consumable
		{
			NONCONSUMABLE,
			CONSUMABLE
		}

		public MarketItem(string productId, Consumable consumable, double price)
		{
		}
	}

	/// <summary>A good bought with a purchase type.</summary>
	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>A good bought once and kept for ever.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>A named group of goods, by item id.</summary>
	public class VirtualCategory
	{
		public string Name { get; private set; }
		public List<string> GoodItemIds { get; private set; }

		public VirtualCategory(string name, List<string> goodItemIds)
		{
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}

	/// <summary>A currency of the game (this game has none).</summary>
	public class VirtualCurrency
	{
	}

	/// <summary>A pack of currency bought in the market (this game has none).</summary>
	public class VirtualCurrencyPack
	{
	}

	/// <summary>A non-consumable market item (this game has none).</summary>
	public class NonConsumableItem
	{
	}
}
