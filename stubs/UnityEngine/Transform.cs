// Stand-in for the Unity engine: Transform and RectTransform (hierarchy and its TRS math).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[SerializeField] internal Vector3 m_LocalPosition;
		[SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] internal Vector3 m_LocalScale = new Vector3( 1, 1, 1 );
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler( value ); } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint( m_LocalPosition ); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint( value ); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse( m_Parent.rotation ) * value; }
		}

		internal Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale( m_Parent.lossyScale, m_LocalScale ); } }

		// world = parent TRS * local TRS, applied recursively.
		internal Vector3 TransformPoint( Vector3 p )
		{
			Vector3 q = m_LocalPosition + m_LocalRotation * Vector3.Scale( m_LocalScale, p );
			return m_Parent == null ? q : m_Parent.TransformPoint( q );
		}

		internal Vector3 InverseTransformPoint( Vector3 p )
		{
			Vector3 q = Quaternion.Inverse( m_LocalRotation ) * ( ( m_Parent == null ? p : m_Parent.InverseTransformPoint( p ) ) - m_LocalPosition );
			return new Vector3( Div( q.x, m_LocalScale.x ), Div( q.y, m_LocalScale.y ), Div( q.z, m_LocalScale.z ) );
		}

		static float Div( float a, float b ) { return b == 0 ? 0 : a / b; }

		public Transform parent { get { return m_Parent; } set { SetParent( value, true ); } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild( int index ) { return m_Children[ index ]; }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
		internal Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

		public void SetSiblingIndex( int index )
		{
			List<Transform> list = m_Parent != null ? m_Parent.m_Children : null;
			if ( list == null ) return;
			list.Remove( this );
			list.Insert( Mathf.Clamp( index, 0, list.Count ), this );
		}

		public void Rotate( Vector3 axis, float angle ) { m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis( angle, axis ); }

		public void SetParent( Transform parent ) { SetParent( parent, true ); }

		public void SetParent( Transform parent, bool worldPositionStays )
		{
			if ( parent == m_Parent ) return;
			for ( Transform p = parent; p != null; p = p.m_Parent ) if ( p == this ) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = m_GameObject.activeInHierarchy;
			if ( m_Parent != null )
			{
				m_GameObject.m_DontDestroy = root.m_GameObject.m_DontDestroy;   // a new root stays in its scene
				m_Parent.m_Children.Remove( this );
			}
			m_Parent = parent;
			if ( parent != null ) parent.m_Children.Add( this );
			if ( worldPositionStays )
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? new Vector3( 1, 1, 1 ) : parent.lossyScale;
				m_LocalScale = new Vector3( Div( scale.x, ps.x ), Div( scale.y, ps.y ), Div( scale.z, ps.z ) );
			}
			Engine.ActiveChanged( m_GameObject, wasActive );
		}
	}

	public sealed class RectTransform : Transform
	{
		[SerializeField] Vector2 m_SizeDelta = new Vector2( 100, 100 );

		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
	}

	public static class RectTransformUtility
	{
		// The rect's position (x, y) is taken as its centre in screen pixels and sizeDelta as its size.
		public static bool RectangleContainsScreenPoint( RectTransform rect, Vector2 screenPoint, Camera cam )
		{
			Vector3 c = rect.position;
			Vector2 s = rect.sizeDelta;
			return Mathf.Abs( screenPoint.x - c.x ) <= s.x * 0.5f && Mathf.Abs( screenPoint.y - c.y ) <= s.y * 0.5f;
		}
	}
}
