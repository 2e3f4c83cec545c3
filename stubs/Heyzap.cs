// Stand-in for the Heyzap ad SDK (Heyzap): a fetched interstitial is ready, and showing it uses it up.
namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherID, int options) { }
	}

	public static class HZInterstitialAd
	{
		static bool ready;

		public static void Fetch() => ready = true;

		public static bool IsAvailable() => ready;

		public static void Show()
		{
			if (ready)
				UnityEngine.Engine.Print("Interstitial shown (Heyzap)");
			ready = false;
		}
	}
}
