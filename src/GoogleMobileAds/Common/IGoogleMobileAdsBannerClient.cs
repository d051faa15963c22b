using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Internal, so only code in the same assembly can see or implement this contract.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a banner view with the specified ad size and position.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad into the BannerView.
        void LoadAd(AdRequest request);

        // Shows the banner view on the screen.
        void ShowBannerView();

        // Hides the banner view from the screen.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
