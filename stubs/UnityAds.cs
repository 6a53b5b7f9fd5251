// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt here: it
// prints what it is asked to initialise and show, and reports every video as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Initialize(string gameId) { Console.WriteLine("Unity Ads: initialised for " + gameId); }

		public static void Show(string placementId = "defaultZone", ShowOptions options = null)
		{
			Console.WriteLine("Unity Ads: shows " + placementId);
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
