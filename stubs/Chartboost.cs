// Stand-in for Chartboost (ChartboostSDK), an ad service that is not rebuilt here: it prints what it
// is asked to show.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() => name;
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location) { Console.WriteLine("Chartboost: interstitial at " + location); }
	}
}
