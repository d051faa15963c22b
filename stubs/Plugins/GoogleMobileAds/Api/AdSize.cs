// Stand-in for the Google Mobile Ads Unity plug-in: AdSize, the size of a banner in density-independent pixels.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		/// <summary>The standard 320 x 50 banner.</summary>
		public static readonly AdSize Banner = new AdSize(320, 50);

		public AdSize(int width, int height)
		{
		}
	}
}
