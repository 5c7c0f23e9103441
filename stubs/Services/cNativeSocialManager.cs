// Stand-in for the platform sign-in service's manager: never signed in, so its event is never raised.
using System;

namespace ElneRex.FFSocial
{
	public class cNativeSocialManager
	{
		public static event Action OnFirstEverAuthenticatedSuccess;
	}
}
