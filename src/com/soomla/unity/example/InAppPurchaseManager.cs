using UnityEngine;

using Soomla.Example;
using Soomla;

namespace com.soomla.unity.example {
	public class InAppPurchaseManager : MonoBehaviour {

		private static ExampleEventHandler handler;

		private static InAppPurchaseManager instance = null;

		private bool _is_episode_2_purchased;
		private bool _is_episode_3_purchased;
		private bool _is_episode_4_purchased;
		private bool _is_mini_game_skip_purchased;
		private bool _is_full_game_purchased;
		private bool _is_remove_ads_purchased;
		
		private SORT_UI _sort_ui;

		public bool is_episode_2_purchased { get { return _is_episode_2_purchased; } }
		public bool is_episode_3_purchased { get { return _is_episode_3_purchased; } }
		public bool is_episode_4_purchased { get { return _is_episode_4_purchased; } }
		public bool is_full_game_purchased { get { return _is_full_game_purchased; } }
		public bool is_mini_game_skip_purchased { get { return _is_mini_game_skip_purchased; } }
		public bool is_remove_ads_purchased { get { return _is_remove_ads_purchased; } }
				
		void Awake() {
			if (instance == null) {
				instance = this;				
				DontDestroyOnLoad(gameObject);
			} else {
				Destroy(this);
			}

			initializePurchases();
			initializeInAppEvents();

			if( GameObject.Find("MyCamera") ) {
				_sort_ui = GameObject.Find("MyCamera").GetComponent<MyCamera>()._sort_ui;
			}
		}

		// Use this for initialization
		void Start () {
			StoreController.Initialize(new SortInAppAssets()); 
			
						
			/// Here we create an event handler so we can react to events coming
			/// from the SOOMLA SDK.
			handler = new ExampleEventHandler();
			
			/// We also need to initialize the local store info. This is used to provide the metadata
			/// about game items to the store and only needs to be initialized once, when the game
			/// is installed or updated.
			ExampleLocalStoreInfo.Init();

			//This is needed if you're using IAB - this function will establish a persistent
			//connection to the Android Market in-app billing service in the background,
			//so purchases are much quicker.  You should call this function on initialization
			//of your game.  If you do not call this function, you will still be able to purchase
			//items from the market, but it will take longer to initialize the connection.
			StoreOpening();
		}

		private void initializeInAppEvents() {
			StoreEvents.OnItemPurchased += onItemPurchased;
		}

		public static void StoreOpening()
		{
#if UNITY_ANDROID && !UNITY_EDITOR
			StoreController.StartIabServiceInBg();
#endif
		}

		public static void StoreClosing()
		{
#if UNITY_ANDROID && !UNITY_EDITOR
			StoreController.StopIabServiceInBg();
#endif
		}

		void OnGUI() {
		}

		private void initializePurchases() {
			// Episode 2
			if( !PlayerPrefs.HasKey("EPISODE_2_PURCHASED") ) {
				PlayerPrefs.SetInt("EPISODE_2_PURCHASED", 0);
				_is_episode_2_purchased = false;
			} 
			// Episode 3
			if( !PlayerPrefs.HasKey("EPISODE_3_PURCHASED") ) {
				PlayerPrefs.SetInt("EPISODE_3_PURCHASED", 0);
				_is_episode_3_purchased = false;
			} 
			// Episode 4
			if( !PlayerPrefs.HasKey("EPISODE_4_PURCHASED") ) {
				PlayerPrefs.SetInt("EPISODE_4_PURCHASED", 0);
				_is_episode_4_purchased = false;
			} 
			// Mini Game
			if( !PlayerPrefs.HasKey("MINI_GAME_SKIP_PURCHASED") ) {
				PlayerPrefs.SetInt("MINI_GAME_SKIP_PURCHASED", 0);
				_is_mini_game_skip_purchased = false;
			} 
			// Full Game
			if( !PlayerPrefs.HasKey("FULL_GAME_PURCHASED") ) {
				PlayerPrefs.SetInt("FULL_GAME_PURCHASED", 0);
				_is_full_game_purchased = false;
			} 
			// Remove Ads
			if( !PlayerPrefs.HasKey("REMOVE_ADS_PURCHASED") ) {
				PlayerPrefs.SetInt("REMOVE_ADS_PURCHASED", 0);
				_is_remove_ads_purchased = false;
			} 
		}

		public void onItemPurchased(PurchasableVirtualItem pvi) {	
			Debug.Log("onItemPurchased pvi name = " + pvi.Name + " - ItemId = " + pvi.ItemId );
			
			if(pvi.ItemId == "episode_2") {
				PlayerPrefs.SetInt("EPISODE_2_PURCHASED", 1);
				_is_episode_2_purchased = true;
			}
			if(pvi.ItemId == "episode_3") {
				PlayerPrefs.SetInt("EPISODE_3_PURCHASED", 1);
				_is_episode_3_purchased = true;
			}
			if(pvi.ItemId == "episode_4") {
				PlayerPrefs.SetInt("EPISODE_4_PURCHASED", 1);
				_is_episode_4_purchased = true;
			}
			if(pvi.ItemId == "mini_game_skip_test") {
				PlayerPrefs.SetInt("MINI_GAME_SKIP_PURCHASED", 1);
				_is_mini_game_skip_purchased = true;
			}
			if(pvi.ItemId == "full_game") {
				PlayerPrefs.SetInt("FULL_GAME_PURCHASED", 1);
				_is_full_game_purchased = true;

				PlayerPrefs.SetInt("EPISODE_2_PURCHASED", 1);
				_is_episode_2_purchased = true;
				PlayerPrefs.SetInt("EPISODE_3_PURCHASED", 1);
				_is_episode_3_purchased = true;
				PlayerPrefs.SetInt("EPISODE_4_PURCHASED", 1);
				_is_episode_4_purchased = true;
			}
			if(pvi.ItemId == "no_ads") {
				PlayerPrefs.SetInt("REMOVE_ADS_PURCHASED", 1);
				_is_remove_ads_purchased = true;
			}
			
			_sort_ui.closePurchaseScreen();
		}

		public void purchaseItem(GameConstants.PURCHASE_ITEM item) {
			string selected_item = null;
			if( item == GameConstants.PURCHASE_ITEM.EPISODE_2 ) {
				selected_item = "episode_2";
			} 
			if( item == GameConstants.PURCHASE_ITEM.EPISODE_3 ) {
				selected_item = "episode_3";
			} 
			if( item == GameConstants.PURCHASE_ITEM.EPISODE_4 ) {
				selected_item = "episode_4";
			} 
			if( item == GameConstants.PURCHASE_ITEM.MINI_GAME_SKIP ) {
				selected_item = "mini_game_skip_test";
			} 
			if( item == GameConstants.PURCHASE_ITEM.FULL_GAME ) {
				selected_item = "full_game";
			} 
			if( item == GameConstants.PURCHASE_ITEM.REMOVE_ADS ) {
				selected_item = "no_ads";
			} 
			
			if( selected_item != null ) {
				StoreInventory.BuyItem(selected_item);
			}
		}
	}
}
