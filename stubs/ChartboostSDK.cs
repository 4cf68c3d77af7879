// Stand-in for the Chartboost ad SDK: no ad network here, so no interstitial is ever ready.
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static bool hasInterstitial(CBLocation location)
		{
			return false;
		}
	}
}
