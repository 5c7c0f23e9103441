// Stand-in for the Unity engine: the player loop and the driver API for the host and the tests (not Unity API).
//
//   Engine.Reset(persistentDataPath, seed, deltaTime = 1/30)  destroy everything, clear all engine state, seed Random,
//                                                             set Application.persistentDataPath and load PlayerPrefs.
//                                                             Registered scene builders stay (SceneManager.ClearRegisteredScenes).
//   Engine.Step() / Engine.Run(frames)                        one frame: Start, Update, coroutines, animation, physics,
//                                                             LateUpdate, OnPostRender, deferred Destroy, scene loads.
//   Engine.FrameCount, Engine.QuitRequested (Application.Quit)
//   Engine.PressKey/ReleaseKey(KeyCode), MouseDown/MouseMove/MouseUp(Vector2)  seen by the next frame.
//   Engine.SetApplicationPaused(bool)                         OnApplicationPause to active behaviours.
//   Engine.Shutdown()                                         OnApplicationQuit to active behaviours, destroy everything,
//                                                             then PlayerPrefs.Save().
//   Engine.PrefabScope()                                      using-block: GameObjects made inside are prefab assets.
//   Engine.FindAll<T>(includeInactive)                        look around (live objects, no prefabs).
//   SceneManager.RegisterScene(name, builder)                 builders create objects; Awake/OnEnable run after.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Component> s_Components = new List<Component>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<GameObject> s_Batch;
		static int s_PrefabDepth;

		public static int FrameCount { get; private set; }
		internal static bool InFrame { get; private set; }
		public static bool QuitRequested { get; internal set; }

		public static void Reset( string persistentDataPath, int seed, float deltaTime = 1f / 30f )
		{
			DestroyAll();
			s_Objects.Clear();
			s_Components.Clear();
			s_DestroyQueue.Clear();
			s_Coroutines.Clear();
			s_Batch = null;
			s_PrefabDepth = 0;
			Object.s_NextId = 0;
			FrameCount = 0;
			InFrame = false;
			QuitRequested = false;
			Time.Reset( deltaTime );
			Input.Reset();
			Physics.Reset();
			SceneManager.Reset();
			Application.Reset( persistentDataPath );
			Random.s_Rng = new System.Random( seed );
			PlayerPrefs.Load();
		}

		public static void Shutdown()
		{
			SendToEnabled( "OnApplicationQuit", null );
			DestroyAll();
			PlayerPrefs.Save();
		}

		public static void Run( int frames ) { for ( int i = 0; i < frames; i++ ) Step(); }

		public static void Step()
		{
			FrameCount++;
			InFrame = true;
			try { Frame(); }
			finally { InFrame = false; }
		}

		static void Frame()
		{
			Time.Advance( FrameCount );
			Input.BeginFrame();
			float dt = Time.deltaTime;

			foreach ( Component c in s_Components.ToArray() )
			{
				if ( c is MonoBehaviour mb && mb.m_EnableSent && !mb.m_Started && !mb.m_Destroyed )
				{
					mb.m_Started = true;
					if ( Send( mb, "Start" ) is IEnumerator e ) StartCoroutine( mb, e );
				}
			}
			SendToStarted( "Update" );
			RunCoroutines();
			foreach ( Component c in s_Components.ToArray() ) if ( c.m_EnableSent && !c.m_Destroyed ) c.EngineTick( dt );
			Physics.Simulate( s_Components.ToArray(), dt );
			SendToStarted( "LateUpdate" );
			foreach ( Component c in s_Components.ToArray() )
			{
				if ( c is Camera && c.m_EnableSent && !c.m_Destroyed )
				{
					foreach ( Component m in c.m_GameObject.m_Components.ToArray() ) if ( m is MonoBehaviour && m.m_EnableSent ) Send( m, "OnPostRender" );
				}
			}

			foreach ( Object o in s_DestroyQueue.ToArray() ) DestroyNow( o );
			s_DestroyQueue.Clear();
			SceneManager.EndOfFrame( FrameCount );
			Cleanup();
		}

		public static void PressKey( KeyCode key ) { Input.Queue( key, true ); }
		public static void ReleaseKey( KeyCode key ) { Input.Queue( key, false ); }
		public static void MouseDown( Vector2 screenPos ) { Input.QueueMouse( screenPos, 1 ); }
		public static void MouseMove( Vector2 screenPos ) { Input.QueueMouse( screenPos, 0 ); }
		public static void MouseUp( Vector2 screenPos ) { Input.QueueMouse( screenPos, -1 ); }

		public static void SetApplicationPaused( bool paused )
		{
			SendToEnabled( "OnApplicationPause", paused );
		}

		public static IDisposable PrefabScope() { s_PrefabDepth++; return new Scope(); }

		sealed class Scope : IDisposable
		{
			bool m_Done;
			public void Dispose() { if ( !m_Done ) { m_Done = true; s_PrefabDepth = Math.Max( 0, s_PrefabDepth - 1 ); } }
		}

		public static List<T> FindAll<T>( bool includeInactive = true )
		{
			List<T> list = new List<T>();
			foreach ( Component c in s_Components )
			{
				if ( c is T t && !c.m_Destroyed && ( includeInactive || c.m_GameObject.activeInHierarchy ) ) list.Add( t );
			}
			return list;
		}

		// ---- objects and lifecycle ----

		internal static void RegisterObject( GameObject go )
		{
			if ( s_PrefabDepth > 0 ) { go.m_IsPrefab = true; return; }
			s_Objects.Add( go );
			if ( s_Batch != null ) { go.m_Deferred = true; s_Batch.Add( go ); }
		}

		internal static void Attach( GameObject go, Component c )
		{
			c.m_GameObject = go;
			go.m_Components.Add( c );
			if ( !go.m_IsPrefab ) s_Components.Add( c );
		}

		static bool Live( GameObject go ) { return !go.m_IsPrefab && !go.m_Deferred && !go.m_Destroyed; }

		internal static Component AddComponent( GameObject go, Type type )
		{
			foreach ( RequireComponent r in type.GetCustomAttributes( typeof( RequireComponent ), true ) )
			{
				if ( r.m_Type != null && !r.m_Type.IsAssignableFrom( go.m_Transform.GetType() ) && GetComponent( go, r.m_Type ) == null ) AddComponent( go, r.m_Type );
			}
			if ( type == typeof( RectTransform ) ) return ToRectTransform( go );
			Component c = (Component)Activator.CreateInstance( type, true );
			Attach( go, c );
			if ( Live( go ) && go.activeInHierarchy ) AwakeEnable( c );
			return c;
		}

		static Component GetComponent( GameObject go, Type type )
		{
			foreach ( Component c in go.m_Components ) if ( type.IsInstanceOfType( c ) ) return c;
			return null;
		}

		static RectTransform ToRectTransform( GameObject go )
		{
			Transform old = go.m_Transform;
			if ( old is RectTransform r ) return r;
			RectTransform rt = new RectTransform { m_GameObject = go, m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale, m_Parent = old.m_Parent };
			rt.m_Children.AddRange( old.m_Children );
			foreach ( Transform ch in rt.m_Children ) ch.m_Parent = rt;
			if ( old.m_Parent != null ) old.m_Parent.m_Children[ old.m_Parent.m_Children.IndexOf( old ) ] = rt;
			go.m_Components[ 0 ] = rt;
			go.m_Transform = rt;
			int i = s_Components.FindIndex( c => ReferenceEquals( c, old ) );
			if ( i >= 0 ) s_Components[ i ] = rt;
			old.m_Destroyed = true;
			return rt;
		}

		static void AwakeEnable( Component c )
		{
			if ( c.m_Destroyed ) return;
			if ( !c.m_Awoken ) { c.m_Awoken = true; c.EngineAwake(); }
			if ( !c.m_EnableSent && !c.m_Destroyed && c.IsEnabledSelf && c.m_GameObject.activeInHierarchy ) { c.m_EnableSent = true; c.EngineEnable(); }
		}

		static void Activate( GameObject go, bool recurse )
		{
			foreach ( Component c in go.m_Components.ToArray() )
			{
				if ( !go.activeInHierarchy || go.m_Destroyed ) return;
				AwakeEnable( c );
			}
			if ( !recurse ) return;
			foreach ( Transform t in go.m_Transform.m_Children.ToArray() )
			{
				if ( Live( t.m_GameObject ) && t.m_GameObject.activeInHierarchy ) Activate( t.m_GameObject, true );
			}
		}

		static void Deactivate( GameObject go )
		{
			foreach ( Component c in go.m_Components.ToArray() )
			{
				if ( c.m_EnableSent ) { c.m_EnableSent = false; c.EngineDisable(); }
				if ( c is MonoBehaviour mb ) StopCoroutines( mb );
			}
			foreach ( Transform t in go.m_Transform.m_Children.ToArray() ) if ( t.m_GameObject.m_ActiveSelf ) Deactivate( t.m_GameObject );
		}

		internal static void ActiveChanged( GameObject go, bool wasActive )
		{
			bool now = go.activeInHierarchy;
			if ( now == wasActive || !Live( go ) ) return;
			if ( now ) Activate( go, true ); else Deactivate( go );
		}

		internal static void EnabledChanged( Behaviour b )
		{
			if ( !Live( b.m_GameObject ) || !b.m_GameObject.activeInHierarchy || b.m_Destroyed ) return;
			if ( b.enabled ) AwakeEnable( b );
			else if ( b.m_EnableSent ) { b.m_EnableSent = false; b.EngineDisable(); }
		}

		internal static void QueueDestroy( Object o )
		{
			if ( !ReferenceEquals( o, null ) && !o.m_Destroyed && !s_DestroyQueue.Exists( x => ReferenceEquals( x, o ) ) ) s_DestroyQueue.Add( o );
		}

		internal static void DestroyNow( Object o )
		{
			if ( ReferenceEquals( o, null ) || o.m_Destroyed || o.m_Dying ) return;
			o.m_Dying = true;
			if ( o is GameObject go )
			{
				if ( Live( go ) && go.activeInHierarchy ) Deactivate( go );
				SendDestroy( go );
				if ( go.m_Transform.m_Parent != null ) go.m_Transform.m_Parent.m_Children.Remove( go.m_Transform );
				MarkDestroyed( go );
			}
			else if ( o is Component c )
			{
				if ( c is Transform ) { c.m_Dying = false; Debug.LogError( "Can't remove Transform from " + c.name ); return; }
				if ( c.m_EnableSent ) { c.m_EnableSent = false; c.EngineDisable(); }
				if ( c.m_Awoken ) c.EngineDestroy();
				c.m_GameObject.m_Components.Remove( c );
				c.m_Destroyed = true;
				if ( c is MonoBehaviour mb ) StopCoroutines( mb );
			}
			else o.m_Destroyed = true;
		}

		static void SendDestroy( GameObject go )
		{
			foreach ( Component c in go.m_Components.ToArray() ) if ( c.m_Awoken && !c.m_Destroyed ) c.EngineDestroy();
			foreach ( Transform t in go.m_Transform.m_Children.ToArray() ) SendDestroy( t.m_GameObject );
		}

		static void MarkDestroyed( GameObject go )
		{
			go.m_Destroyed = true;
			foreach ( Component c in go.m_Components )
			{
				c.m_Destroyed = true;
				if ( c is MonoBehaviour mb ) StopCoroutines( mb );
			}
			foreach ( Transform t in go.m_Transform.m_Children ) MarkDestroyed( t.m_GameObject );
		}

		static void DestroyAll()
		{
			foreach ( GameObject go in s_Objects.ToArray() ) if ( !go.m_Destroyed && go.m_Transform.m_Parent == null ) DestroyNow( go );
			Cleanup();
		}

		// Scene unload: every root that is not DontDestroyOnLoad.
		internal static void UnloadScene()
		{
			foreach ( GameObject go in s_Objects.ToArray() ) if ( !go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy ) DestroyNow( go );
			Cleanup();
		}

		static void Cleanup()
		{
			s_Objects.RemoveAll( go => go.m_Destroyed );
			s_Components.RemoveAll( c => c.m_Destroyed );
			s_Coroutines.RemoveAll( co => co.m_Done );
		}

		// A scene builder runs with lifecycle deferred; then Awake+OnEnable object by object in creation order.
		internal static void Build( Action builder )
		{
			List<GameObject> batch = s_Batch = new List<GameObject>();
			try { builder(); }
			finally { s_Batch = null; }
			foreach ( GameObject go in batch ) go.m_Deferred = false;
			foreach ( GameObject go in batch ) if ( Live( go ) && go.activeInHierarchy ) Activate( go, false );
		}

		internal static List<Component> Components { get { return s_Components; } }

		// ---- messages ----

		static readonly Dictionary<(Type, string), (MethodInfo, bool)> s_Methods = new Dictionary<(Type, string), (MethodInfo, bool)>();

		// A message is any instance method of that name (private ones and base classes' included) with at most one parameter.
		static (MethodInfo method, bool hasArg) FindMethod( Type type, string name )
		{
			if ( s_Methods.TryGetValue( (type, name), out (MethodInfo, bool) found ) ) return found;
			for ( Type t = type; found.Item1 == null && t != null && t != typeof( MonoBehaviour ); t = t.BaseType )
			{
				foreach ( MethodInfo mi in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if ( mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1 ) { found = (mi, mi.GetParameters().Length == 1); break; }
				}
			}
			return s_Methods[ (type, name) ] = found;
		}

		// Calls a message on a MonoBehaviour; an exception is logged and the loop carries on, as Unity does.
		internal static object Send( Component target, string message, object arg = null )
		{
			var (m, hasArg) = FindMethod( target.GetType(), message );
			if ( m == null ) return null;
			try { return m.Invoke( target, hasArg ? new object[] { arg } : null ); }
			catch ( TargetInvocationException e ) { Debug.LogException( e.InnerException ); }
			return null;
		}

		static void SendToEnabled( string message, object arg )
		{
			foreach ( Component c in s_Components.ToArray() ) if ( c is MonoBehaviour && c.m_EnableSent ) Send( c, message, arg );
		}

		static void SendToStarted( string message )
		{
			foreach ( Component c in s_Components.ToArray() ) if ( c is MonoBehaviour mb && mb.m_Started && mb.m_EnableSent && !mb.m_Destroyed ) Send( mb, message );
		}

		internal static void SendToObject( GameObject go, string message, object arg )
		{
			foreach ( Component c in go.m_Components.ToArray() ) if ( c is MonoBehaviour && !c.m_Destroyed && go.activeInHierarchy ) Send( c, message, arg );
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine( MonoBehaviour owner, IEnumerator routine )
		{
			if ( !owner.m_GameObject.activeInHierarchy || !Live( owner.m_GameObject ) )
			{
				Debug.LogError( "Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!" );
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner };
			co.m_Stack.Push( routine );
			s_Coroutines.Add( co );
			Advance( co );
			return co;
		}

		static void StopCoroutines( MonoBehaviour mb )
		{
			foreach ( Coroutine co in s_Coroutines ) if ( ReferenceEquals( co.m_Owner, mb ) ) co.m_Done = true;
		}

		static void Advance( Coroutine co )
		{
			co.m_Frame = FrameCount;
			while ( !co.m_Done )
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch ( Exception e ) { Debug.LogException( e ); co.m_Done = true; return; }
				if ( !more )
				{
					co.m_Stack.Pop();
					if ( co.m_Stack.Count == 0 ) co.m_Done = true;
					continue;
				}
				if ( top.Current is IEnumerator nested ) { co.m_Stack.Push( nested ); continue; }
				co.m_Wait = top.Current;
				co.m_ResumeTime = top.Current is WaitForSeconds w ? Time.time + w.m_Seconds : 0;
				return;
			}
		}

		static void RunCoroutines()
		{
			foreach ( Coroutine co in s_Coroutines.ToArray() )
			{
				if ( co.m_Done || co.m_Frame >= FrameCount ) continue;
				object w = co.m_Wait;
				bool ready = w is WaitForSeconds ? Time.time >= co.m_ResumeTime : w is AsyncOperation op ? op.isDone : w is Coroutine other ? other.m_Done : true;
				if ( ready ) Advance( co );
			}
		}

		// ---- Instantiate: copy a hierarchy and its serialized fields, remapping references into the copy ----

		internal static Object Clone( Object original )
		{
			if ( original == null ) throw new ArgumentException( "The Object you want to instantiate is null." );
			if ( original is GameObject || original is Component )
			{
				GameObject src = original as GameObject ?? ( (Component)original ).m_GameObject;
				Dictionary<object, object> map = new Dictionary<object, object>( ReferenceEqualityComparer.Instance );
				GameObject copy = CopyObject( src, map );
				foreach ( KeyValuePair<object, object> p in map ) if ( p.Key is Component c ) CopyFields( c, p.Value, map, 0 );
				copy.m_Transform.m_LocalPosition = src.m_Transform.position;
				copy.m_Transform.m_LocalRotation = src.m_Transform.rotation;
				copy.m_Name = src.m_Name + "(Clone)";
				if ( Live( copy ) && copy.activeInHierarchy ) Activate( copy, true );
				return (Object)map[ original ];
			}
			return CloneAsset( original );
		}

		internal static Object CloneAsset( Object original )
		{
			Object copy = (Object)Activator.CreateInstance( original.GetType(), true );
			CopyFields( original, copy, new Dictionary<object, object>( ReferenceEqualityComparer.Instance ), 0 );
			copy.m_Name = original.m_Name + "(Clone)";
			return copy;
		}

		static GameObject CopyObject( GameObject src, Dictionary<object, object> map )
		{
			GameObject dst = new GameObject( src.m_Name, (Transform)Activator.CreateInstance( src.m_Transform.GetType(), true ) );
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			map[ src ] = dst;
			map[ src.m_Transform ] = dst.m_Transform;
			foreach ( Component c in src.m_Components )
			{
				if ( c is Transform ) continue;
				Component n = (Component)Activator.CreateInstance( c.GetType(), true );
				Attach( dst, n );
				map[ c ] = n;
			}
			foreach ( Transform child in src.m_Transform.m_Children )
			{
				Transform t = CopyObject( child.m_GameObject, map ).m_Transform;
				t.m_Parent = dst.m_Transform;
				dst.m_Transform.m_Children.Add( t );
			}
			return dst;
		}

		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		// Unity's serialization rule: public or [SerializeField], not static, readonly or [NonSerialized], of a serializable type.
		static FieldInfo[] SerializedFields( Type type )
		{
			if ( s_Fields.TryGetValue( type, out FieldInfo[] fields ) ) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for ( Type t = type; t != null && t != typeof( object ) && t != typeof( Object ) && t != typeof( Component ); t = t.BaseType )
			{
				foreach ( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if ( !f.IsInitOnly && !f.IsNotSerialized && ( f.IsPublic || f.IsDefined( typeof( SerializeField ), false ) ) && IsSerializable( f.FieldType ) ) list.Add( f );
				}
			}
			return s_Fields[ type ] = list.ToArray();
		}

		static bool IsSerializable( Type t )
		{
			if ( t.IsArray ) return t.GetArrayRank() == 1 && IsSerializable( t.GetElementType() );
			if ( t.IsGenericType ) return t.GetGenericTypeDefinition() == typeof( List<> ) && IsSerializable( t.GetGenericArguments()[ 0 ] );
			if ( t.IsPrimitive || t.IsEnum || t == typeof( string ) || typeof( Object ).IsAssignableFrom( t ) ) return true;
			if ( t.IsValueType ) return t.IsSerializable || t.Assembly == typeof( Object ).Assembly;
			return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof( Delegate ).IsAssignableFrom( t ) && !typeof( IDictionary ).IsAssignableFrom( t );
		}

		static void CopyFields( object src, object dst, Dictionary<object, object> map, int depth )
		{
			foreach ( FieldInfo f in SerializedFields( src.GetType() ) ) f.SetValue( dst, CopyValue( f.GetValue( src ), map, depth ) );
		}

		static object CopyValue( object v, Dictionary<object, object> map, int depth )
		{
			if ( v == null || v is string || v.GetType().IsValueType ) return v;
			if ( v is Object o ) return map.TryGetValue( o, out object m ) ? m : o;
			if ( depth > 10 ) return null;
			Type t = v.GetType();
			if ( v is Array a )
			{
				Array n = Array.CreateInstance( t.GetElementType(), a.Length );
				for ( int i = 0; i < a.Length; i++ ) n.SetValue( CopyValue( a.GetValue( i ), map, depth + 1 ), i );
				return n;
			}
			if ( v is IList l )
			{
				IList n = (IList)Activator.CreateInstance( t );
				foreach ( object e in l ) n.Add( CopyValue( e, map, depth + 1 ) );
				return n;
			}
			object c = t.GetConstructor( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null ) != null
				? Activator.CreateInstance( t, true ) : RuntimeHelpers.GetUninitializedObject( t );
			CopyFields( v, c, map, depth + 1 );
			return c;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal float m_ResumeTime;
		internal int m_Frame;
		internal bool m_Done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds( float seconds ) { m_Seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }

		internal static void Reset( float dt ) { deltaTime = dt; time = 0; }
		internal static void Advance( int frame ) { time = frame * deltaTime; }
	}
}
