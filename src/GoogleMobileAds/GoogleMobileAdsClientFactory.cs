/*
 * Chooses the banner client implementation, always returning the Android client that wraps the
 * given listener.
 */
using GoogleMobileAds.Common;
namespace GoogleMobileAds
{
    internal class GoogleMobileAdsClientFactory
    {

    
	    internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener)
		{

                return new GoogleMobileAds.Android.AndroidBannerClient(listener);
		}
	}


}
