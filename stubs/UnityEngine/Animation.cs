// Stand-in for the Unity engine: legacy Animation (named clips, states advanced each frame, optional float curves on components).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public class AnimationClip : Object
	{
		[SerializeField] float m_Length;
		internal readonly List<(string path, Type type, string property, AnimationCurve curve)> m_Curves = new List<(string, Type, string, AnimationCurve)>();

		// Stand-in extra: a clip with a name, a length in seconds and a wrap mode.
		public AnimationClip( string name, float length, WrapMode wrapMode = WrapMode.Default ) { this.name = name; m_Length = length; this.wrapMode = wrapMode; }

		public float length { get { return m_Length; } }
		public WrapMode wrapMode { get; set; }

		// Unity's legacy API: animates a float field or property of a component, or one field of a struct one ("localPosition.x");
		// relativePath "" is the Animation's object, "child/grandchild" one below it.
		public void SetCurve( string relativePath, Type type, string propertyName, AnimationCurve curve )
		{
			m_Curves.Add( (relativePath, type, propertyName, curve) );
			m_Length = Math.Max( m_Length, curve.lastTime );
		}
	}

	public sealed class AnimationState
	{
		internal AnimationState( string name, AnimationClip clip, WrapMode wrapMode ) { this.name = name; this.clip = clip; this.wrapMode = wrapMode; }

		public string name { get; private set; }
		public AnimationClip clip { get; private set; }
		public WrapMode wrapMode { get; set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	public sealed class Animation : Behaviour
	{
		[SerializeField] AnimationClip m_Clip;
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		[SerializeField] List<string> m_Names = new List<string>();
		[SerializeField] bool m_PlayAutomatically = true;
		List<AnimationState> m_States;

		public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; m_States = null; } }
		public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }

		List<AnimationState> States
		{
			get
			{
				if ( m_States != null ) return m_States;
				m_States = new List<AnimationState>();
				for ( int i = 0; i < m_Clips.Count; i++ ) AddState( m_Names[ i ], m_Clips[ i ] );
				if ( m_Clip != null && State( m_Clip.name ) == null ) AddState( m_Clip.name, m_Clip );
				return m_States;
			}
		}

		void AddState( string name, AnimationClip clip )
		{
			m_States.Add( new AnimationState( name, clip, clip.wrapMode == WrapMode.Default ? WrapMode.Once : clip.wrapMode ) );
		}

		AnimationState State( string name ) { return States.Find( s => s.name == name ); }

		public void AddClip( AnimationClip clip, string newName )
		{
			m_Clips.Add( clip );
			m_Names.Add( newName );
			if ( m_States != null ) AddState( newName, clip );
		}

		public AnimationClip GetClip( string name ) { return State( name )?.clip; }
		public AnimationState this[ string name ] { get { return State( name ); } }
		public bool isPlaying { get { return States.Exists( s => s.enabled ); } }
		public bool IsPlaying( string name ) { AnimationState s = State( name ); return s != null && s.enabled; }

		public bool Play() { return m_Clip != null && Play( m_Clip.name ); }

		// Stops the other states; a state already playing is not rewound.
		public bool Play( string animation )
		{
			AnimationState state = State( animation );
			if ( state == null )
			{
				Debug.LogError( "The animation state " + animation + " could not be played because it couldn't be found!" );
				return false;
			}
			foreach ( AnimationState s in States ) if ( s != state ) Stop( s );
			state.enabled = true;
			return true;
		}

		public void Stop() { foreach ( AnimationState s in States ) Stop( s ); }

		static void Stop( AnimationState s ) { s.enabled = false; s.time = 0; }

		// The fade is not modelled: the state plays at once; blending to 0 stops it.
		public void Blend( string animation, float targetWeight, float fadeLength )
		{
			AnimationState state = State( animation );
			if ( state == null ) return;
			if ( targetWeight <= 0 ) { Stop( state ); return; }
			state.enabled = true;
		}

		internal override void EngineEnable() { if ( m_PlayAutomatically && !isPlaying ) Play(); }
		internal override void EngineDisable() { Stop(); }

		// Once stops at its end (time back to 0); Loop and ClampForever keep counting time.
		internal override void EngineTick( float dt )
		{
			foreach ( AnimationState s in States.ToArray() )
			{
				if ( !s.enabled ) continue;
				s.time += dt * s.speed;
				bool ends = s.wrapMode == WrapMode.Once && s.time >= s.length;
				Sample( s.clip, ends ? s.length : Wrapped( s ) );
				if ( ends ) Stop( s );
			}
		}

		static float Wrapped( AnimationState s )
		{
			float len = s.length;
			if ( len <= 0 || s.wrapMode == WrapMode.ClampForever || s.wrapMode == WrapMode.Once ) return Math.Min( s.time, len );
			float t = s.time % len;
			return t < 0 ? t + len : t;
		}

		static object Get( MemberInfo m, object target ) { return m is FieldInfo f ? f.GetValue( target ) : ( (PropertyInfo)m ).GetValue( target ); }

		void Sample( AnimationClip clip, float t )
		{
			foreach ( var c in clip.m_Curves )
			{
				Transform target = transform;
				foreach ( string part in c.path.Split( '/', StringSplitOptions.RemoveEmptyEntries ) )
				{
					target = target == null ? null : target.m_Children.Find( ch => ch.name == part );
				}
				Component comp = target?.m_GameObject.m_Components.Find( x => c.type.IsInstanceOfType( x ) );
				if ( comp == null ) continue;
				string[] parts = c.property.Split( '.' );
				MemberInfo[] members = c.type.GetMember( parts[ 0 ], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
				if ( members.Length == 0 ) continue;
				object value = c.curve.Evaluate( t );
				if ( parts.Length > 1 )   // e.g. "localPosition.x": one field of a struct member
				{
					object box = Get( members[ 0 ], comp );
					box.GetType().GetField( parts[ 1 ] ).SetValue( box, value );
					value = box;
				}
				if ( members[ 0 ] is FieldInfo f ) f.SetValue( comp, value );
				else ( (PropertyInfo)members[ 0 ] ).SetValue( comp, value );
			}
		}
	}
}
