// Stand-in for the Facebook service: never logged in, so its events are never raised and no invite is sent.
using System;
using UnityEngine;

namespace ElneRex.FFSocial
{
	public class cFacebookManager
	{
		public static event Action OnShareStorySuccess;
		public static event Action OnFBFirstEverLoginSuccess;
		public static event Action OnFBConflictContinue;

		private static cFacebookManager m_Instance = new cFacebookManager();

		public static cFacebookManager GetInstance()
		{
			return m_Instance;
		}

		public bool CanInviteFriendsWithoutBeingLoggedIn()
		{
			return false;
		}

		public void InviteFriendsViaFBNativeInterface()
		{
			Debug.Log( "Facebook: not available, no invite sent" );
		}
	}
}
