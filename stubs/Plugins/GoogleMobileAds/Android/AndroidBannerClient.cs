// Stand-in for the Google Mobile Ads Unity plug-in: AndroidBannerClient, the banner client that drives the
// Android ad view. There is no ad view here: the client keeps the state the native view would have.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Android
{
	public class AndroidBannerClient : IGoogleMobileAdsBannerClient
	{
		public IAdListener Listener { get; private set; }
		public string AdUnitId { get; private set; }
		public AdSize Size { get; private set; }
		public AdPosition Position { get; private set; }
		public bool IsCreated { get; private set; }
		public bool IsLoaded { get; private set; }
		public bool IsShown { get; private set; }

		public AndroidBannerClient(IAdListener listener)
		{
			Listener = listener;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			AdUnitId = adUnitId;
			Size = adSize;
			Position = position;
			IsCreated = true;
		}

		public void LoadAd(AdRequest request)
		{
			if (IsCreated) IsLoaded = true;
		}

		public void ShowBannerView()
		{
			if (IsCreated) IsShown = true;
		}

		public void HideBannerView()
		{
			IsShown = false;
		}

		public void DestroyBannerView()
		{
			IsCreated = false;
			IsLoaded = false;
			IsShown = false;
		}
	}
}
