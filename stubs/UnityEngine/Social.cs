// Stand-in for the Unity engine's sign-in service (UnityEngine.Social): there is no account here,
// so a sign-in always answers false and no leaderboard is shown.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		private static readonly NoAccount account = new NoAccount();

		public static ILocalUser localUser
		{
			get { return account; }
		}

		public static ISocialPlatform Active
		{
			get { return account; }
		}

		private sealed class NoAccount : ILocalUser, ISocialPlatform
		{
			public bool authenticated
			{
				get { return false; }
			}

			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("Social: no account to sign in with");
				callback(false);
			}

			public void ShowLeaderboardUI()
			{
				Debug.Log("Social: no leaderboard without an account");
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		void ShowLeaderboardUI();
	}
}
