// Stand-in for the Unity engine: Animator over a controller of named states with StateMachineBehaviours.
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex ) { }
		public virtual void OnStateUpdate( Animator animator, AnimatorStateInfo stateInfo, int layerIndex ) { }
		public virtual void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex ) { }
	}

	public struct AnimatorStateInfo
	{
		internal float m_Time, m_Length;

		public float normalizedTime { get { return m_Length > 0 ? m_Time / m_Length : 0; } }
		public float length { get { return m_Length; } }
	}

	public class RuntimeAnimatorController : Object
	{
		internal sealed class State
		{
			public string name, next;
			public float length;
			public StateMachineBehaviour[] behaviours;
		}

		internal readonly List<State> m_States = new List<State>();

		// Stand-in extra: the first state added is the default one; a state with a length and a next state moves on
		// to it when its time has passed (an exit-time transition). SetTrigger/Play name the state to go to.
		public void AddState( string name, float length = 0f, string next = null, params StateMachineBehaviour[] behaviours )
		{
			m_States.Add( new State { name = name, length = length, next = next, behaviours = behaviours ?? new StateMachineBehaviour[ 0 ] } );
		}

		internal int IndexOf( string name ) { return m_States.FindIndex( s => s.name == name ); }
	}

	public class Animator : Behaviour
	{
		[SerializeField] RuntimeAnimatorController m_Controller;
		int m_Current = -1;
		float m_Time;
		readonly List<int> m_Requests = new List<int>();
		StateMachineBehaviour[][] m_Behaviours;   // this Animator's own copies

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set { m_Controller = value; m_Behaviours = null; m_Current = -1; m_Requests.Clear(); }
		}

		public bool isInitialized { get { return m_EnableSent && m_Controller != null; } }

		// Goes to the state of that name at the next animator update; ignored when there is none or the Animator is not playing.
		public void SetTrigger( string name )
		{
			int i = m_Controller != null ? m_Controller.IndexOf( name ) : -1;
			if ( i >= 0 && isInitialized ) m_Requests.Add( i );
		}

		internal override void EngineEnable() { m_Current = -1; m_Requests.Clear(); }

		internal override void EngineTick( float dt )
		{
			if ( m_Controller == null || m_Controller.m_States.Count == 0 ) return;
			if ( m_Behaviours == null )
			{
				m_Behaviours = new StateMachineBehaviour[ m_Controller.m_States.Count ][];
				for ( int i = 0; i < m_Behaviours.Length; i++ )
				{
					StateMachineBehaviour[] src = m_Controller.m_States[ i ].behaviours;
					m_Behaviours[ i ] = new StateMachineBehaviour[ src.Length ];
					for ( int j = 0; j < src.Length; j++ ) m_Behaviours[ i ][ j ] = (StateMachineBehaviour)Engine.CloneAsset( src[ j ] );
				}
			}
			bool entered = true;
			if ( m_Current < 0 ) Switch( 0 );
			else
			{
				m_Time += dt;
				RuntimeAnimatorController.State s = m_Controller.m_States[ m_Current ];
				int next = s.next != null && s.length > 0 && m_Time >= s.length ? m_Controller.IndexOf( s.next ) : -1;
				if ( next >= 0 ) Switch( next ); else entered = false;
			}
			int[] requests = m_Requests.ToArray();
			m_Requests.Clear();
			foreach ( int r in requests ) { if ( !m_EnableSent ) return; Switch( r ); entered = true; }
			if ( !entered ) Call( 1 );
		}

		void Switch( int state )
		{
			if ( m_Current >= 0 ) Call( 2 );
			m_Current = state;
			m_Time = 0;
			Call( 0 );
		}

		// 0 enter, 1 update, 2 exit; an exception in a behaviour is logged and the others still run.
		void Call( int what )
		{
			RuntimeAnimatorController.State s = m_Controller.m_States[ m_Current ];
			AnimatorStateInfo info = new AnimatorStateInfo { m_Time = m_Time, m_Length = s.length };
			foreach ( StateMachineBehaviour b in m_Behaviours[ m_Current ] )
			{
				try
				{
					if ( what == 0 ) b.OnStateEnter( this, info, 0 );
					else if ( what == 1 ) b.OnStateUpdate( this, info, 0 );
					else b.OnStateExit( this, info, 0 );
				}
				catch ( System.Exception e ) { Debug.LogException( e ); }
			}
		}
	}
}
