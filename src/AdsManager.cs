/*
 * Keeps one persistent game object that owns a single AdMob banner at the bottom of the screen,
 * which callers load, show, hide and destroy through public methods. The banner view is built on
 * the first load and reused, so later loads request a fresh ad into the same view. Show and hide
 * do nothing until a view exists.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class AdsManager : MonoBehaviour 
	{
		public const string ADMOB_PUBLISHER_ID = "YOUR_ADMOB_PUBLISHER_ID";

		public const string ADMOB_BANNER_AD_UNIT = "YOUR_ADMOB_BANNER_AD_UNIT";

		
		public const string CHARTBOOST_APP_ID = "YOUR_CHARTBOOST_APP_ID";
		public const string CHARTBOOST_APP_SIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";

		//-------------Private Variable---------------------------
		BannerView bannerView=null;
		bool isBannerAdLoaded = false;
		
		private const int BUTTON_HEIGHT = 50;
		private int _button_y_pos = 0;
		private bool _show_ad_buttons = false;

		void Start () 
		{
			// Surviving scene loads keeps the banner reference, so later scenes can still hide or
			// remove the same banner.
			DontDestroyOnLoad(gameObject);
		}
		
		void OnGUI()
		{
		}
		
		void OnEnable()
		{


		}
		
		private void onCacheMoreApps()
		{
		}
		
		private void onShowMoreApps()
		{
		}
	
		// Called when Unity code is stopped or started. I.e. home, task manager and back
		void OnApplicationPause(bool paused) 
		{
		}
		
		
		
		void OnDisable()
		{
		}

		public void loadBannerAd()
	    {
	    	if (bannerView == null) {
	    		bannerView = new BannerView(ADMOB_BANNER_AD_UNIT, AdSize.Banner, AdPosition.Bottom);
	    	}
	    	bannerView.LoadAd(new AdRequest.Builder().Build());
	    }
	 
	    public void removeBannerAd()
	    {
	    	if (bannerView != null) {
	    		bannerView.Destroy();
	    		// Clearing the field lets the next load build a new view instead of using a
	    		// destroyed one.
	    		bannerView = null;
	    	}
   	    }
 	
	    public void showBannerAd()
	    {
	    	if (bannerView != null) {
	    		bannerView.Show();
	    	}
	    }
	 
	    public void hideBannerAd()
	    {
	    	if (bannerView != null) {
	    		bannerView.Hide();
	    	}
	    }

    public void HandleAdLoaded() 
    {
        isBannerAdLoaded = true;
    }
	    public void showMoreAppsAd()
	    {
	    }
	    
	    
	    
	    public void loadFullScreenAd()
	    {
	    }
	    public void showFullScreenAd()
	    {
	    }
	    
		// Update is called once per frame
		void Update () {
		
		}	
	}
