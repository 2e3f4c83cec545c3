// Stand-in for the StartApp SDK (StartApp): a loaded ad is ready, and showing it uses it up; the splash is art and shows nothing here.
namespace StartApp
{
	public static class StartAppWrapper
	{
		static bool ready;

		public static void init() { }

		public static void loadAd() => ready = true;

		public static void showSplash() { }

		public static void showAd()
		{
			if (ready)
				UnityEngine.Engine.Print("Interstitial shown (StartApp)");
			ready = false;
		}
	}
}
