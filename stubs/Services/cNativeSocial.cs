// Stand-in for the platform sign-in service (Game Center / Google Play Games): never signed in, so nothing is sent.
using UnityEngine;

namespace ElneRex.FFSocial
{
	public class cNativeSocial
	{
		public static readonly cNativeSocial Agent = new cNativeSocial();

		public string SocialName
		{
			get { return "GameCenter"; }
		}

		public bool IsLoggedIn()
		{
			return false;
		}

		public bool IsBusy()
		{
			return false;
		}

		public void DoLogInButtonAction()
		{
			Debug.Log( "Sign-in: log-in failed, no platform service" );
		}

		public void DoLogOutButtonAction()
		{
		}

		public void ShowAchievements()
		{
			Debug.Log( "Sign-in: not signed in, no achievements to show" );
		}

		public void ShowLeaderboard( string leaderboardID )
		{
			Debug.Log( "Sign-in: not signed in, no leaderboard " + leaderboardID + " to show" );
		}

		public void ResetAchievements()
		{
		}

		// True when the platform took it.
		public bool SubmitAchievement( string achievementID )
		{
			return IsLoggedIn();
		}

		public bool SubmitScore( string leaderboardID, int score )
		{
			return IsLoggedIn();
		}
	}
}
