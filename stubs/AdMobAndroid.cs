// Stand-in for AdMob through Prime31 (Prime31.AdMobAndroid), an ad service that is not rebuilt here:
// it prints what it is asked to request and display. No ad ever loads, so none is ready.
using System;

namespace Prime31
{
	public static class AdMobAndroid
	{
		public static bool isInterstitialReady() => false;
		public static void requestInterstitial(string adUnitId) { Console.WriteLine("AdMob: interstitial requested for " + adUnitId); }
		public static void displayInterstitial() { Console.WriteLine("AdMob: interstitial displayed"); }
	}
}
