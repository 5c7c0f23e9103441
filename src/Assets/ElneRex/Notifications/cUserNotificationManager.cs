using UnityEngine;

namespace ElneRex
{
	// Asks the player to allow local notifications when the rules (the cLocalNotificationManagerRules component on this GameObject) pass;
	// the answer is kept in PlayerPrefs. There is no device here: a scheduled notification is written to the log.
	public class cUserNotificationManager : MonoBehaviour
	{
		private enum eResponse
		{
			NONE = 0,
			ALLOWED,
			DENIED,
		};

		private const string m_ResponseKey = "Notifications_Response";

		private static cUserNotificationManager m_sInstance = null;

		private cLocalNotificationManagerRules m_Rules;

		void Awake()
		{
			m_sInstance = this;
			DontDestroyOnLoad( gameObject );
			m_Rules = GetComponent<cLocalNotificationManagerRules>();
		}

		void Start()
		{
			m_Rules.SetupRules();
		}

		public static cUserNotificationManager GetInstance()
		{
			return m_sInstance;
		}

		public cLocalNotificationManagerRules GetLocalNotificationRules()
		{
			return m_Rules;
		}

		public bool ShowLocalNotificationRequestPopup()
		{
			switch( GetResponse() )
			{
				case eResponse.ALLOWED:	return false;
				case eResponse.DENIED:	return m_Rules.PassRulesForReRequest();
				default:				return m_Rules.PassRulesForFirstRequest();
			}
		}

		public void PlayerResponse_AllowNotifications()
		{
			SaveResponse( eResponse.ALLOWED );
		}

		public void PlayerResponse_DenyNotifications()
		{
			SaveResponse( eResponse.DENIED );
		}

		public bool CanScheduleNotifications()
		{
			return GetResponse() == eResponse.ALLOWED;
		}

		public void ScheduleNotification( string title, string body, int delaySeconds )
		{
			Debug.Log( "Notification scheduled in " + delaySeconds + " s: " + title + " - " + body );
		}

		private eResponse GetResponse()
		{
			return (eResponse)PlayerPrefs.GetInt( m_ResponseKey, (int)eResponse.NONE );
		}

		private void SaveResponse( eResponse response )
		{
			PlayerPrefs.SetInt( m_ResponseKey, (int)response );
			PlayerPrefs.Save();
		}
	}
}
