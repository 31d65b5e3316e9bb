// Stand-ins for the ad and analytics services: ConsoliAds, the AdMob banner's AdsManager and
// Firebase Analytics. No ad is shown and nothing is sent; each call writes one console line of
// what was asked, and a rewarded video is reported as watched.
using System;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ();

	public void ShowInterstitial (int sceneIndex) => Console.WriteLine ("ConsoliAds: interstitial " + sceneIndex);

	public void ShowRewardedVideo (Action onWatched)
	{
		Console.WriteLine ("ConsoliAds: rewarded video watched");
		onWatched ();
	}
}

public class AdsManager
{
	public static readonly AdsManager instance = new ();

	public void HideAdmobBanner () => Console.WriteLine ("AdMob: banner hidden");
}

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent (string name) => Console.WriteLine ("Firebase: " + name);
	}
}
