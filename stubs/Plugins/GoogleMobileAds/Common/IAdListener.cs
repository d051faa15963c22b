// Stand-in for the Google Mobile Ads Unity plug-in: IAdListener, what a banner client tells about its ads.
// No ad is served here, so no ad event is ever sent and the listener has no members.
namespace GoogleMobileAds.Common
{
	public interface IAdListener
	{
	}
}
