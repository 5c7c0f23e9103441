// Stand-in for the Unity engine: Input fed by the driver (keys, mouse button 0, no touches).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
		static readonly List<(KeyCode key, bool down)> s_KeyEvents = new List<(KeyCode, bool)>();
		static readonly List<(Vector2 pos, int button)> s_MouseEvents = new List<(Vector2, int)>();
		static bool s_MouseHeld, s_MouseDown, s_MouseUp;
		static Vector3 s_MousePosition;

		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[ 0 ]; } }
		public static Vector3 mousePosition { get { return s_MousePosition; } }

		public static bool GetKeyDown( KeyCode key ) { return s_Down.Contains( key ); }
		public static bool GetMouseButtonDown( int button ) { return button == 0 && s_MouseDown; }
		public static bool GetMouseButtonUp( int button ) { return button == 0 && s_MouseUp; }
		public static bool GetButtonDown( string buttonName ) { return buttonName == "Jump" && s_Down.Contains( KeyCode.Space ); }

		internal static void Queue( KeyCode key, bool down ) { s_KeyEvents.Add( (key, down) ); }
		internal static void QueueMouse( Vector2 pos, int button ) { s_MouseEvents.Add( (pos, button) ); }

		// Events fed since the last frame become this frame's edges, seen by every caller during the frame.
		internal static void BeginFrame()
		{
			s_Down.Clear();
			foreach ( var e in s_KeyEvents )
			{
				if ( e.down ) { if ( s_Held.Add( e.key ) ) s_Down.Add( e.key ); }
				else s_Held.Remove( e.key );
			}
			s_KeyEvents.Clear();
			s_MouseDown = s_MouseUp = false;
			foreach ( var e in s_MouseEvents )
			{
				s_MousePosition = new Vector3( e.pos.x, e.pos.y, 0 );
				if ( e.button > 0 && !s_MouseHeld ) s_MouseHeld = s_MouseDown = true;
				else if ( e.button < 0 && s_MouseHeld ) { s_MouseHeld = false; s_MouseUp = true; }
			}
			s_MouseEvents.Clear();
		}

		internal static void Reset()
		{
			s_Held.Clear(); s_Down.Clear(); s_KeyEvents.Clear(); s_MouseEvents.Clear();
			s_MouseHeld = s_MouseDown = s_MouseUp = false;
			s_MousePosition = Vector3.zero;
		}
	}
}
