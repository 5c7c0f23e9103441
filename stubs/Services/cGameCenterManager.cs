// Stand-in for Game Center sign-in: authentication always fails.
using UnityEngine;

namespace ElneRex
{
	public class cGameCenterManager
	{
		private static cGameCenterManager m_Instance = new cGameCenterManager();

		public static cGameCenterManager GetInstance()
		{
			return m_Instance;
		}

		public void Authenticate()
		{
			Debug.Log( "Game Center: authentication failed, no platform service" );
		}
	}
}
