// Stand-in for Google Play Games sign-in: only fetched by cMasterManager; never signed in.
namespace ElneRex
{
	public class cGoogleServicesManager
	{
		private static cGoogleServicesManager m_Instance = new cGoogleServicesManager();

		public static cGoogleServicesManager GetInstance()
		{
			return m_Instance;
		}
	}
}
