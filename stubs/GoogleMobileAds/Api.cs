// Stand-in for the Google Mobile Ads plug-in: only the types that the ad interfaces name; no ads are served.
namespace GoogleMobileAds.Api
{
	public class AdSize { }

	public class AdRequest { }
}
