/*
 * Defines the store catalogue that Soomla receives through IStoreAssets: six lifetime goods, each
 * bought through the market at a fixed price, grouped into one category. Each good is built once
 * as a static field from a pair of string constants, and the IStoreAssets getters return those
 * same static instances. Currencies, currency packs and non-consumable items are all returned
 * empty. Each category entry matches the third constructor argument of its good, so adding a good
 * means adding its constants, its field, its entry in GetGoods and its entry in the category list.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

namespace Soomla.Example
{
	public class SortInAppAssets : IStoreAssets {
		
		/** Virtual Currencies **/
		
		/** Virtual Currency Packs **/
		
		/** Goods **/

	    public const string NO_ADS_GOOD_ITEM_ID 		= "no_ads" ;
		/// <summary>
		/// The market-side product id passed to MarketItem, kept apart from the item id and
		/// carrying the _test suffix.
		/// </summary>
		public const string NO_ADS_PRODUCT_ID			= "no_ads_test" ;
	      public static VirtualGood NO_ADS_GOOD 			= new LifetimeVG(NO_ADS_GOOD_ITEM_ID, 
	                                                                  "", 
							                                           NO_ADS_GOOD_ITEM_ID, 
	                                                                 new PurchaseWithMarket(new MarketItem(NO_ADS_PRODUCT_ID, MarketItem.Consumable.CONSUMABLE, .99)));
	
		public const string MINI_GAME_SKIP_GOOD_ITEM_ID	= "mini_game_skip_test";
		public const string MINI_GAME_SKIP_PRODUCT_ID 	= "mini_game_skip_test";
		/// <summary>
		/// Here the third argument is the product id constant, whose value equals
		/// MINI_GAME_SKIP_GOOD_ITEM_ID, so the category entry still matches.
		/// </summary>
		public static VirtualGood MINI_GAME_SKIP_GOOD   = new LifetimeVG("mini_game_skip",
																		"",
																		MINI_GAME_SKIP_PRODUCT_ID,
																		new PurchaseWithMarket(new MarketItem(MINI_GAME_SKIP_PRODUCT_ID, MarketItem.Consumable.CONSUMABLE, .99)));
		
		
		public const string FULL_GAME_GOOD_ITEM_ID	= "full_game";
		public const string FULL_GAME_PRODUCT_ID 	= "full_game_test";
		/// <summary>
		/// Priced at 2.99; every other good here costs .99.
		/// </summary>
		public static VirtualGood FULL_GAME_GOOD   = new LifetimeVG(FULL_GAME_GOOD_ITEM_ID,
                                                                     "",
																	 FULL_GAME_GOOD_ITEM_ID,
																     new PurchaseWithMarket(new MarketItem(FULL_GAME_PRODUCT_ID, MarketItem.Consumable.CONSUMABLE, 2.99)));
		
		
		public const string EPISODE_4_GOOD_ITEM_ID	 = "episode_4";
		public const string EPISODE_4_PRODUCT_ID	 = "episode_4_test";
		public static VirtualGood EPISODE_4_GOOD 	 = new LifetimeVG(EPISODE_4_GOOD_ITEM_ID,
																	  "",
																	  EPISODE_4_GOOD_ITEM_ID,
																	  new PurchaseWithMarket(new MarketItem(EPISODE_4_PRODUCT_ID, MarketItem.Consumable.CONSUMABLE, .99)));
		
		public const string EPISODE_3_GOOD_ITEM_ID	 = "episode_3";
		public const string EPISODE_3_PRODUCT_ID	 = "episode_3_test";
		public static VirtualGood EPISODE_3_GOOD 	 = new LifetimeVG(EPISODE_3_GOOD_ITEM_ID,
																	  "",
																	  EPISODE_3_GOOD_ITEM_ID,
																	  new PurchaseWithMarket(new MarketItem(EPISODE_3_PRODUCT_ID, MarketItem.Consumable.CONSUMABLE, .99)));
		
		public const string EPISODE_2_GOOD_ITEM_ID	 = "episode_2";
		public const string EPISODE_2_PRODUCT_ID	 = "episode_2_test";
		public static VirtualGood EPISODE_2_GOOD 	 = new LifetimeVG(EPISODE_2_GOOD_ITEM_ID,
																	  "",
																	  EPISODE_2_GOOD_ITEM_ID,
																	  new PurchaseWithMarket(new MarketItem(EPISODE_2_PRODUCT_ID, MarketItem.Consumable.CONSUMABLE, .99)));

		/** Virtual Categories **/
		public static VirtualCategory GENERAL_CATEGORY	= new VirtualCategory("general", new List<string>(new string[] {
																	NO_ADS_GOOD_ITEM_ID,
																	MINI_GAME_SKIP_GOOD_ITEM_ID,
																	FULL_GAME_GOOD_ITEM_ID,
																	EPISODE_4_GOOD_ITEM_ID, 
																	EPISODE_3_GOOD_ITEM_ID,
																	EPISODE_2_GOOD_ITEM_ID
																	}));
	

		/** IStoreAssets implementation **/

		public int GetVersion() {
			// A constant, so this number stays the same whatever goods are listed above.
			return 0;
		}
		
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{};
		}

		
		public VirtualGood[] GetGoods() {
			// Listed in the same order as the category entries.
			return new VirtualGood[]{NO_ADS_GOOD, MINI_GAME_SKIP_GOOD, FULL_GAME_GOOD, EPISODE_4_GOOD, EPISODE_3_GOOD, EPISODE_2_GOOD};
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{};
		}
		
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{GENERAL_CATEGORY};
		}

		public NonConsumableItem[] GetNonConsumableItems() {
			// We don't have any NonConsumableItem in this game.
			return new NonConsumableItem[]{};
		}
	}
}
