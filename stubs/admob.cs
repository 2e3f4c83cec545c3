// Stand-in for the AdMob plug-in (admob): banners kept by name, each request counted; loadInterstitial makes one ready, showInterstitial shows it and reports it closed, as a player closing it.
using UnityEngine;

namespace admob
{
	public enum AdSize { Banner, MediumRectangle }

	public enum AdPosition { BOTTOM_CENTER, BOTTOM_LEFT, TOP_RIGHT }

	public static class AdmobEvent
	{
		public const string onAdClosed = "onAdClosed";
	}

	public delegate void AdmobEventHandler(string eventName, string msg);

	public class Admob
	{
		internal static Admob instance;
		public readonly SortedSet<string> banners = new SortedSet<string>();
		public int bannerRequests;
		bool ready;

		public event AdmobEventHandler interstitialEventHandler;

		public static Admob Instance() => instance ??= new Admob();

		public void initAdmob(string bannerID, string interstitialID) { }

		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
		{
			banners.Add(instanceName);
			bannerRequests++;
		}

		public void removeBanner(string instanceName) => banners.Remove(instanceName);

		public void loadInterstitial() => ready = true;

		public bool isInterstitialReady() => ready;

		public void showInterstitial()
		{
			if (!ready)
				return;
			ready = false;
			Engine.Print("Interstitial shown (AdMob)");
			interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
		}
	}
}
