// Stand-in for the SOOMLA Unity store plug-in: StoreController, StoreInventory and StoreEvents.
// The store here answers unpaid: BuyItem records the request and never raises OnItemPurchased (no payment
// is taken). Only a test's own call, StoreEvents.OnItemPurchased(item), raises a purchase.
using System;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;

namespace Soomla
{
	/// <summary>
	/// Holds the catalogue and the connection to the platform's billing service.
	/// </summary>
	public static class StoreController
	{
		/// <summary>The catalogue given to Initialize, or null.</summary>
		public static IStoreAssets Assets { get; private set; }

		/// <summary>
		/// Keeps the catalogue. Every item id listed in a category must be the item id of a good.
		/// </summary>
		public static void Initialize(IStoreAssets assets)
		{
			if (assets == null) throw new ArgumentNullException("assets");
			HashSet<string> good_ids = new HashSet<string>();
			foreach (VirtualGood good in assets.GetGoods()) good_ids.Add(good.ItemId);
			foreach (VirtualCategory category in assets.GetCategories()) {
				foreach (string id in category.GoodItemIds) {
					if (!good_ids.Contains(id)) {
						throw new ArgumentException("Category " + category.Name + " lists " + id + ", which is no good's item id.");
					}
				}
			}
			Assets = assets;
		}

		public static void StartIabServiceInBg()
		{
		}

		public static void StopIabServiceInBg()
		{
		}

		/// <summary>The good with this item id in the catalogue, or null.</summary>
		public static PurchasableVirtualItem FindItem(string itemId)
		{
			if (Assets == null) return null;
			foreach (VirtualGood good in Assets.GetGoods()) {
				if (good.ItemId == itemId) return good;
			}
			return null;
		}
	}

	/// <summary>
	/// Buying items. No payment is taken here, so a purchase never completes.
	/// </summary>
	public static class StoreInventory
	{
		/// <summary>The item ids asked for with BuyItem, oldest first.</summary>
		public static readonly List<string> PurchaseRequests = new List<string>();

		/// <summary>
		/// Asks the market for the item. The request is recorded; the store answers unpaid, so
		/// StoreEvents.OnItemPurchased is not raised.
		/// </summary>
		public static void BuyItem(string itemId)
		{
			PurchaseRequests.Add(itemId);
			Debug.Log("Store: purchase of " + itemId + " requested; no payment is taken here.");
		}
	}

	/// <summary>
	/// The store's events. A caller subscribes with +=; a test raises a purchase with
	/// StoreEvents.OnItemPurchased(item).
	/// </summary>
	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem> OnItemPurchased = delegate { };
	}
}
