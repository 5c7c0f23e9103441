// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour (lifecycle lives in Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal static int s_NextId;

		[NonSerialized] internal int m_Id = ++s_NextId;
		[NonSerialized] internal bool m_Destroyed, m_Dying;
		[NonSerialized] internal string m_Name = "";

		public string name
		{
			get { return ( this is Component c && c.m_GameObject != null ? c.m_GameObject : this ).m_Name; }
			set { ( this is Component c && c.m_GameObject != null ? c.m_GameObject : this ).m_Name = value; }
		}

		public int GetInstanceID() { return m_Id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return m_Id; }

		// Unity's "fake null": a destroyed object compares equal to null.
		static bool IsNull( Object o ) { return ReferenceEquals( o, null ) || o.m_Destroyed; }
		public static bool operator ==( Object a, Object b ) { bool an = IsNull( a ), bn = IsNull( b ); return an || bn ? an && bn : ReferenceEquals( a, b ); }
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
		public static implicit operator bool( Object o ) { return !IsNull( o ); }
		public override bool Equals( object other ) { return ( other == null || other is Object ) && this == (Object)other; }

		public static Object Instantiate( Object original ) { return Engine.Clone( original ); }
		public static T Instantiate<T>( T original ) where T : Object { return (T)Engine.Clone( original ); }
		public static void Destroy( Object obj ) { Engine.QueueDestroy( obj ); }
		public static void DestroyImmediate( Object obj ) { Engine.DestroyNow( obj ); }

		public static void DontDestroyOnLoad( Object target )
		{
			GameObject go = target as GameObject ?? ( target as Component )?.gameObject;
			if ( go == null ) return;
			if ( go.transform.parent != null ) { Debug.LogWarning( "DontDestroyOnLoad only works for root GameObjects or components on root GameObjects." ); return; }
			go.m_DontDestroy = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true, m_IsPrefab, m_Deferred, m_DontDestroy;

		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		public GameObject( string name ) : this( name, (Type[])null ) { }

		public GameObject( string name, params Type[] components )
		{
			bool rect = components != null && Array.IndexOf( components, typeof( RectTransform ) ) >= 0;
			Init( name, rect ? new RectTransform() : new Transform() );
			if ( components != null )
			{
				foreach ( Type t in components )
				{
					if ( !typeof( Transform ).IsAssignableFrom( t ) ) AddComponent( t );
				}
			}
		}

		internal GameObject( string name, Transform transform ) { Init( name, transform ); }

		void Init( string name, Transform transform )
		{
			m_Name = name;
			Engine.RegisterObject( this );
			m_Transform = transform;
			Engine.Attach( this, transform );
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return m_ActiveSelf && ( m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy ); } }

		public bool CompareTag( string tag ) { return this.tag == tag; }

		public void SetActive( bool value )
		{
			if ( m_ActiveSelf == value ) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Engine.ActiveChanged( this, was );
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }
		public Component AddComponent( Type type ) { return Engine.AddComponent( this, type ); }

		public T GetComponent<T>()
		{
			foreach ( Component c in m_Components ) if ( c is T t ) return t;
			return default( T );
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach ( Component c in m_Components ) if ( c is T t ) list.Add( t );
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>( false ); }

		public T GetComponentInChildren<T>( bool includeInactive )
		{
			List<T> list = new List<T>();
			Collect( list, includeInactive, true );
			return list.Count > 0 ? list[ 0 ] : default( T );
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>( false ); }

		public T[] GetComponentsInChildren<T>( bool includeInactive )
		{
			List<T> list = new List<T>();
			Collect( list, includeInactive, false );
			return list.ToArray();
		}

		// Depth first; the object itself is always searched, inactive children only with includeInactive.
		bool Collect<T>( List<T> list, bool includeInactive, bool first )
		{
			foreach ( Component c in m_Components )
			{
				if ( c is T t ) { list.Add( t ); if ( first ) return true; }
			}
			foreach ( Transform child in m_Transform.m_Children )
			{
				if ( ( includeInactive || child.m_GameObject.m_ActiveSelf ) && child.m_GameObject.Collect( list, includeInactive, first ) ) return true;
			}
			return false;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		[NonSerialized] internal bool m_Awoken, m_EnableSent;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.m_Transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public bool CompareTag( string tag ) { return m_GameObject.tag == tag; }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>( bool includeInactive ) { return m_GameObject.GetComponentsInChildren<T>( includeInactive ); }

		// Engine hooks: the component's own reaction to Awake/OnEnable/OnDisable/OnDestroy and to each frame.
		internal virtual bool IsEnabledSelf { get { return true; } }
		internal virtual void EngineAwake() { }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
		internal virtual void EngineDestroy() { }
		internal virtual void EngineTick( float dt ) { }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { if ( m_Enabled != value ) { m_Enabled = value; Engine.EnabledChanged( this ); } }
		}

		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }
		internal override bool IsEnabledSelf { get { return m_Enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Started;

		public Coroutine StartCoroutine( IEnumerator routine ) { return Engine.StartCoroutine( this, routine ); }

		internal override void EngineAwake() { Engine.Send( this, "Awake" ); }
		internal override void EngineEnable() { Engine.Send( this, "OnEnable" ); }
		internal override void EngineDisable() { Engine.Send( this, "OnDisable" ); }
		internal override void EngineDestroy() { Engine.Send( this, "OnDestroy" ); }
	}

	public class UnityException : Exception
	{
		public UnityException( string message ) : base( message ) { }
	}

	public static class Debug
	{
		static string Str( object o ) { return o == null ? "Null" : o.ToString(); }

		public static void Log( object message ) { Console.WriteLine( Str( message ) ); }
		public static void LogWarning( object message ) { Console.WriteLine( "Warning: " + Str( message ) ); }
		public static void LogError( object message ) { Console.WriteLine( "Error: " + Str( message ) ); }

		public static void LogException( Exception e )
		{
			string at = e.StackTrace == null ? "" : " " + e.StackTrace.Split( '\n' )[ 0 ].Trim();
			Console.WriteLine( "Exception: " + e.GetType().Name + ": " + e.Message + at );
		}
	}

	[AttributeUsage( AttributeTargets.Field )] public sealed class SerializeField : Attribute { }
	[AttributeUsage( AttributeTargets.Field )] public sealed class HideInInspector : Attribute { }
	[AttributeUsage( AttributeTargets.Field, AllowMultiple = true )] public sealed class HeaderAttribute : Attribute { public HeaderAttribute( string header ) { } }
	[AttributeUsage( AttributeTargets.Field )] public sealed class TooltipAttribute : Attribute { public TooltipAttribute( string tooltip ) { } }
	[AttributeUsage( AttributeTargets.Field )] public sealed class RangeAttribute : Attribute { public RangeAttribute( float min, float max ) { } }

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true, Inherited = true )]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type;
		public RequireComponent( Type requiredComponent ) { m_Type = requiredComponent; }
	}
}
