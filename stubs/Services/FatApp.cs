// Stand-in for the studio's native device features (FatApp): no ReplayKit screen recording, a blank screenshot, and the share sheet
// writes its text to the log.
using UnityEngine;

namespace ElneRex
{
	public class FatApp
	{
		private static FatApp m_Instance = new FatApp();

		public static FatApp GetInstance()
		{
			return m_Instance;
		}

		public bool IsReplayKitAvailable()
		{
			return false;
		}

		public bool IsReplayKitRecording()
		{
			return false;
		}

		public void ReplayKitStartRecording( bool bMicrophone )
		{
		}

		public void ReplayKitStopRecording()
		{
		}

		public Texture2D TakeScreenshot()
		{
			return new Texture2D( Screen.width, Screen.height );
		}

		public void ShowShareSheet( string text, string title, Texture2D image, string url )
		{
			Debug.Log( "Share: " + text + " " + url );
		}
	}
}
