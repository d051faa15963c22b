// Stand-in for the Google Mobile Ads Unity plug-in: AdRequest, one request for an ad, made with its Builder.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
