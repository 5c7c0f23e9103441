using UnityEngine;
using ElneRex.FFSocial;

namespace ElneRex
{
	// The local player's highscore on each leaderboard, kept in PlayerPrefs; a new highscore is submitted to the platform (cNativeSocial).
	public class cSocialPlayerManager : MonoBehaviour
	{
		public enum eSetScoreResult
		{
			HIGHSCORE_UPDATED,
			NOT_A_HIGHSCORE,
		};

		public class cSocialPlayer
		{
			private const string m_HighscoreKey = "Highscore_";

			// Keeps the higher of the stored and the given score. rank and context come from the platform's answer (-1 or 0: none); unused here.
			public void SetScore_Highscore( int score, string leaderboardID, int rank, int context )
			{
				if( score > GetHighscore( leaderboardID ) )
				{
					PlayerPrefs.SetInt( m_HighscoreKey + leaderboardID, score );
					PlayerPrefs.Save();
				}
			}

			public int GetHighscore( string leaderboardID )
			{
				return PlayerPrefs.GetInt( m_HighscoreKey + leaderboardID, 0 );
			}
		}

		private static cSocialPlayerManager m_sInstance = null;

		private cSocialPlayer m_Me = new cSocialPlayer();

		void Awake()
		{
			m_sInstance = this;
			DontDestroyOnLoad( gameObject );
		}

		public static cSocialPlayerManager GetInstance()
		{
			return m_sInstance;
		}

		public cSocialPlayer GetMe()
		{
			return m_Me;
		}

		public eSetScoreResult UpdateMyScore( int score, string leaderboardID, int rank, int context )
		{
			if( score <= m_Me.GetHighscore( leaderboardID ) )
				return eSetScoreResult.NOT_A_HIGHSCORE;

			m_Me.SetScore_Highscore( score, leaderboardID, rank, context );
			cNativeSocial.Agent.SubmitScore( leaderboardID, score );
			return eSetScoreResult.HIGHSCORE_UPDATED;
		}
	}
}
