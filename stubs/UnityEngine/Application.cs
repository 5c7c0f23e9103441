// Stand-in for the Unity engine: Application, PlayerPrefs (a file under persistentDataPath), Screen, QualitySettings, LayerMask.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.OSXPlayer; } }
		public static string persistentDataPath { get; private set; } = "";
		public static int targetFrameRate { get; set; } = -1;
		public static string version { get { return "1.0"; } }

		public static void OpenURL( string url ) { Debug.Log( "OpenURL: " + url ); }
		public static void Quit() { Engine.QuitRequested = true; }

		internal static void Reset( string path ) { persistentDataPath = path ?? ""; targetFrameRate = -1; }
	}

	public static class PlayerPrefs
	{
		// key -> int, float or string
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

		static string FilePath { get { return Path.Combine( Application.persistentDataPath, "playerprefs.json" ); } }

		public static bool HasKey( string key ) { return s_Values.ContainsKey( key ); }
		public static void DeleteAll() { s_Values.Clear(); }
		public static void SetInt( string key, int value ) { s_Values[ key ] = value; }
		public static void SetFloat( string key, float value ) { s_Values[ key ] = value; }
		public static void SetString( string key, string value ) { s_Values[ key ] = value ?? ""; }
		public static int GetInt( string key ) { return GetInt( key, 0 ); }
		public static int GetInt( string key, int defaultValue ) { return s_Values.TryGetValue( key, out object v ) && v is int i ? i : defaultValue; }
		public static float GetFloat( string key, float defaultValue = 0f ) { return s_Values.TryGetValue( key, out object v ) && v is float f ? f : defaultValue; }
		public static string GetString( string key ) { return GetString( key, "" ); }
		public static string GetString( string key, string defaultValue ) { return s_Values.TryGetValue( key, out object v ) && v is string s ? s : defaultValue; }

		// File format: { "key": ["i"|"f"|"s", "value"] }
		public static void Save()
		{
			if ( Application.persistentDataPath == "" ) return;
			Dictionary<string, string[]> data = new Dictionary<string, string[]>();
			foreach ( KeyValuePair<string, object> p in s_Values )
			{
				data[ p.Key ] = p.Value is int i ? new[] { "i", i.ToString( CultureInfo.InvariantCulture ) }
					: p.Value is float f ? new[] { "f", f.ToString( "R", CultureInfo.InvariantCulture ) } : new[] { "s", (string)p.Value };
			}
			Directory.CreateDirectory( Application.persistentDataPath );
			File.WriteAllText( FilePath, JsonSerializer.Serialize( data ) );
		}

		internal static void Load()
		{
			s_Values.Clear();
			if ( Application.persistentDataPath == "" || !File.Exists( FilePath ) ) return;
			foreach ( KeyValuePair<string, string[]> p in JsonSerializer.Deserialize<Dictionary<string, string[]>>( File.ReadAllText( FilePath ) ) )
			{
				string t = p.Value[ 0 ], v = p.Value[ 1 ];
				s_Values[ p.Key ] = t == "i" ? int.Parse( v, CultureInfo.InvariantCulture ) : t == "f" ? float.Parse( v, CultureInfo.InvariantCulture ) : (object)v;
			}
		}
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

		// The stand-in screen keeps its size.
		public static void SetResolution( int width, int height, bool fullscreen ) { }
	}

	public static class QualitySettings
	{
		// Nothing is drawn: the level changes nothing here.
		public static void SetQualityLevel( int index, bool applyExpensiveChanges ) { }
	}

	public struct LayerMask
	{
		public static int NameToLayer( string layerName )
		{
			return layerName == "UI" ? 5 : -1;
		}
	}
}
