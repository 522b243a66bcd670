// Stand-in for the ad networks' plug-in (LeadBolt and AdMob ads, the more-apps link and the
// feedback mail): each call prints what it was asked to do.
using System;

public static class AdNetwork {
	public static void loadAdNetwork () => Console.WriteLine ("AdNetwork: load ads");
	public static void showLeadBoltInterstitial () => Console.WriteLine ("AdNetwork: show LeadBolt interstitial");
	public static void showAdMobInterstitial () => Console.WriteLine ("AdNetwork: show AdMob interstitial");
	public static void stopAdMob () => Console.WriteLine ("AdNetwork: stop AdMob");
	public static void SendFeedbackMail () => Console.WriteLine ("AdNetwork: send feedback mail");
	public static string moreAppsLink () => "https://example.com/more-apps";
}
