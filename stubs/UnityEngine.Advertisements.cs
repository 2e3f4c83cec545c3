// Stand-in for Unity Ads (UnityEngine.Advertisements): initialised means an ad is ready, and showing it uses it up.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool ready;

		public static void Initialize(string gameID) => ready = true;

		public static bool IsReady() => ready;

		public static void Show()
		{
			if (ready)
				Engine.Print("Interstitial shown (Unity Ads)");
			ready = false;
		}
	}
}
