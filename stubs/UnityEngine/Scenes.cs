// Stand-in for the Unity engine: SceneManager (scenes are builders registered by the host), AsyncOperation, and the empty namespaces the scripts import.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		// Raised after a scene's objects have had Awake and OnEnable.
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		static readonly List<(string name, AsyncOperation op, int frame)> s_Pending = new List<(string, AsyncOperation, int)>();

		// Stand-in extra: the builder creates the scene's objects in code. Registrations survive Engine.Reset.
		public static void RegisterScene( string name, Action build ) { s_Builders[ name ] = build; }
		public static void ClearRegisteredScenes() { s_Builders.Clear(); }

		public static void LoadScene( string sceneName ) { Request( sceneName, 0 ); }
		public static AsyncOperation LoadSceneAsync( string sceneName ) { return Request( sceneName, 1 ); }

		// A load happens at the end of the current frame (the next one between frames); an asynchronous one a frame later.
		static AsyncOperation Request( string name, int delay )
		{
			if ( !s_Builders.ContainsKey( name ) )
			{
				Debug.LogError( "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings" );
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			s_Pending.Add( (name, op, Engine.FrameCount + ( Engine.InFrame ? 0 : 1 ) + delay) );
			return op;
		}

		internal static void EndOfFrame( int frame )
		{
			while ( s_Pending.Count > 0 && s_Pending[ 0 ].frame <= frame )
			{
				var p = s_Pending[ 0 ];
				s_Pending.RemoveAt( 0 );
				Engine.UnloadScene();
				Engine.Build( s_Builders[ p.name ] );
				p.op.isDone = true;
				sceneLoaded?.Invoke( new Scene { name = p.name }, LoadSceneMode.Single );
			}
		}

		internal static void Reset() { s_Pending.Clear(); sceneLoaded = null; }
	}
}

// A namespace needs a type to exist outside its assembly.
namespace UnityEngine.EventSystems { internal static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms { internal static class NamespaceMarker { } }
namespace UnityEngine.Networking.NetworkSystem { internal static class NamespaceMarker { } }
namespace UnityEngine.Purchasing { internal static class NamespaceMarker { } }
