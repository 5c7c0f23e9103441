// Stand-in for the analytics services (Flurry, Countly): each event is written to the log as one line with its parameters.
using System.Text;
using UnityEngine;

namespace ElneRex
{
	public class AnalyticsInterface : MonoBehaviour
	{
		public void LogEvent( string eventName, string[] args )
		{
			Write( eventName, string.Empty, args );
		}

		public void LogEventFlurry( string eventName, string[] args )
		{
			Write( eventName, string.Empty, args );
		}

		public void LogEventCountly( string eventName, int count, double sum, string[] args )
		{
			Write( eventName, " count=" + count + " sum=" + sum.ToString( System.Globalization.CultureInfo.InvariantCulture ), args );
		}

		public void LogEventBegin( string eventName, string[] args )
		{
			Write( eventName, " (begin)", args );
		}

		public void LogEventEnd( string eventName, string[] args )
		{
			Write( eventName, " (end)", args );
		}

		public void LogEventFlurryBegin( string eventName, string[] args )
		{
			Write( eventName, " (begin)", args );
		}

		public void LogEventFlurryEnd( string eventName, string[] args )
		{
			Write( eventName, " (end)", args );
		}

		// args holds key, value, key, value, ...
		private void Write( string eventName, string extra, string[] args )
		{
			StringBuilder line = new StringBuilder( "Analytics: " ).Append( eventName ).Append( extra );
			for( int i = 0; args != null && i < args.Length; i += 2 )
			{
				line.Append( ' ' ).Append( args[i] ).Append( '=' ).Append( i + 1 < args.Length ? args[i + 1] : string.Empty );
			}
			Debug.Log( line.ToString() );
		}
	}
}
