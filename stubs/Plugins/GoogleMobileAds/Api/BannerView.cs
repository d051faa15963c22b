// Stand-in for the Google Mobile Ads Unity plug-in: BannerView, a banner ad on the screen, built on the
// platform's banner client. No ad is served here: the view keeps whether an ad was asked for and whether it
// is shown, hidden or destroyed.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class BannerView : IAdListener
	{
		IGoogleMobileAdsBannerClient _client;

		/// <summary>Every banner view made, oldest first (the host prints their state).</summary>
		public static readonly System.Collections.Generic.List<BannerView> Views = new System.Collections.Generic.List<BannerView>();

		/// <summary>True once LoadAd was called: the request is kept, but no ad is served, so the banner is blank.</summary>
		public bool IsLoaded { get; private set; }
		/// <summary>True between Show and Hide (or Destroy).</summary>
		public bool IsShown { get; private set; }
		public bool IsDestroyed { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			Views.Add(this);
			_client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsBannerClient(this);
			_client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request)
		{
			if (IsDestroyed) return;
			IsLoaded = true;
			_client.LoadAd(request);
		}

		public void Show()
		{
			if (IsDestroyed) return;
			IsShown = true;
			_client.ShowBannerView();
		}

		public void Hide()
		{
			if (IsDestroyed) return;
			IsShown = false;
			_client.HideBannerView();
		}

		public void Destroy()
		{
			if (IsDestroyed) return;
			IsShown = false;
			IsDestroyed = true;
			_client.DestroyBannerView();
		}
	}
}
