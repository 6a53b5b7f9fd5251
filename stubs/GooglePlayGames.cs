// Stand-in for Google Play Games (GooglePlayGames), a sign-in service that is not rebuilt here:
// activating it puts a user in place whose sign-in always succeeds.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static void Activate()
		{
			Console.WriteLine("Google Play Games: activated");
			Social.localUser = new PlayGamesLocalUser();
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("Google Play Games: signed in");
			callback(true);
		}
	}
}

// MainMenuTouch names this namespace and uses nothing in it; a namespace exists only with a type.
namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
}
