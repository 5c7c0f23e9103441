using System;
using UnityEngine;

namespace ElneRex
{
	// Asks for a store rating when the rules (the cRateMeRules component on this GameObject) pass; the player's answer is kept in PlayerPrefs.
	// Rated: never again in this version. Later: asked again when PassRulesForReRequest passes. A new version asks anew.
	public class cRateMeManager : MonoBehaviour
	{
		private enum eResponse
		{
			NONE = 0,
			RATED,
			LATER,
		};

		private const string m_ResponseKey		= "RateMe_Response";
		private const string m_LastAskedKey		= "RateMe_LastAskedTime";
		private const string m_VersionKey		= "RateMe_Version";
		private const string m_NewVersionKey	= "RateMe_NewVersion";

		public string m_StoreAppID = "com.examplestudio.blockyhockey";

		private static cRateMeManager m_sInstance = null;

		private cRateMeRules m_Rules;

		void Awake()
		{
			m_sInstance = this;
			DontDestroyOnLoad( gameObject );
			m_Rules = GetComponent<cRateMeRules>();
		}

		void Start()
		{
			string lastVersion = PlayerPrefs.GetString( m_VersionKey, string.Empty );
			if( lastVersion != Application.version )
			{
				if( lastVersion.Length > 0 )
				{
					m_Rules.OnVersionUpgraded();
					PlayerPrefs.SetInt( m_ResponseKey, (int)eResponse.NONE );
					PlayerPrefs.SetInt( m_NewVersionKey, 1 );
				}
				PlayerPrefs.SetString( m_VersionKey, Application.version );
			}

			m_Rules.SetupRules();
		}

		public static cRateMeManager GetInstance()
		{
			return m_sInstance;
		}

		public cRateMeRules GetRateMeRules()
		{
			return m_Rules;
		}

		public bool CanShowRateMePopup()
		{
			switch( (eResponse)PlayerPrefs.GetInt( m_ResponseKey, (int)eResponse.NONE ) )
			{
				case eResponse.RATED:	return false;
				case eResponse.LATER:	return m_Rules.PassRulesForReRequest();
				default:				return PlayerPrefs.GetInt( m_NewVersionKey, 0 ) == 1 ? m_Rules.PassRulesForNewVersionRequest() : m_Rules.PassRulesForFirstRequest();
			}
		}

		public void PlayerResponse_DoRateMe()
		{
			SaveResponse( eResponse.RATED );
			Application.OpenURL( BuildRateMeURL() );
		}

		public void PlayerResponse_DontRateMe()
		{
			SaveResponse( eResponse.LATER );
		}

		private void SaveResponse( eResponse response )
		{
			PlayerPrefs.SetInt( m_ResponseKey, (int)response );
			PlayerPrefs.SetInt( m_LastAskedKey, GetTimeNow() );
			PlayerPrefs.Save();
		}

		// Seconds since the player last answered.
		public int GetTimeSinceLastAsked()
		{
			return GetTimeNow() - PlayerPrefs.GetInt( m_LastAskedKey, 0 );
		}

		public string BuildRateMeURL()
		{
			return "market://details?id=" + m_StoreAppID;
		}

		private static int GetTimeNow()
		{
			return (int)( DateTime.UtcNow - new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc ) ).TotalSeconds;
		}
	}
}
