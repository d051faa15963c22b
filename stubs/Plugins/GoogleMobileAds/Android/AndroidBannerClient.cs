// Stand-in for the Google Mobile Ads Unity plug-in: AndroidBannerClient, the banner client that drives the
// Android ad view. There is no ad view here: the client does nothing.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Android
{
	public class AndroidBannerClient : IGoogleMobileAdsBannerClient
	{
		public AndroidBannerClient(IAdListener listener)
		{
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
		}

		public void ShowBannerView()
		{
		}

		public void HideBannerView()
		{
		}

		public void DestroyBannerView()
		{
		}
	}
}
