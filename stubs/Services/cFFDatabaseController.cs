// Stand-in for the studio's cloud save database: never signed in, so no data is downloaded and its event is never raised.
using System;

namespace ElneRex.Sync
{
	public class cFFDatabaseController
	{
		public static event Action OnDownloadedNewDataAfterConflict;
	}
}
