// Stand-in for the Unity engine: plain physics (Rigidbody, box/sphere colliders as world boxes, trigger and collision messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1 }

	public sealed class Rigidbody : Component
	{
		[SerializeField] float m_Mass = 1f;
		[SerializeField] bool m_IsKinematic;
		[SerializeField] bool m_UseGravity = true;
		Vector3 m_Velocity, m_Pending;

		public float mass { get { return m_Mass; } set { m_Mass = value; } }
		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

		// Applied at the next physics step, as Unity does.
		public void AddForce( Vector3 force, ForceMode mode ) { m_Pending = m_Pending + force * ( mode == ForceMode.Impulse ? 1f : Time.deltaTime ) / m_Mass; }
		public void AddForce( float x, float y, float z, ForceMode mode ) { AddForce( new Vector3( x, y, z ), mode ); }

		internal bool Dynamic { get { return !m_IsKinematic && !m_Destroyed && m_GameObject.activeInHierarchy; } }
		internal Vector3 V { get { return m_Velocity; } set { m_Velocity = value; } }
		// Forces added since the last step; a kinematic body ignores them.
		internal bool ApplyPending()
		{
			if ( Dynamic ) m_Velocity = m_Velocity + m_Pending;
			m_Pending = Vector3.zero;
			return Dynamic;
		}
	}

	public abstract class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;
		[SerializeField] Vector3 m_Center;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }

		internal abstract Vector3 LocalExtents( Vector3 absScale );

		internal Rigidbody Body
		{
			get
			{
				for ( Transform t = transform; t != null; t = t.m_Parent ) { Rigidbody r = t.m_GameObject.GetComponent<Rigidbody>(); if ( r != null ) return r; }
				return null;
			}
		}

		// World axis-aligned box: centre and half extents (rotation taken into account by |R|).
		internal void WorldBox( out Vector3 c, out Vector3 e )
		{
			Transform t = transform;
			c = t.TransformPoint( m_Center );
			Vector3 s = t.lossyScale, l = LocalExtents( new Vector3( Math.Abs( s.x ), Math.Abs( s.y ), Math.Abs( s.z ) ) );
			Quaternion q = t.rotation;
			Vector3 ax = q * new Vector3( 1, 0, 0 ), ay = q * new Vector3( 0, 1, 0 ), az = q * new Vector3( 0, 0, 1 );
			e = new Vector3( Math.Abs( ax.x ) * l.x + Math.Abs( ay.x ) * l.y + Math.Abs( az.x ) * l.z,
				Math.Abs( ax.y ) * l.x + Math.Abs( ay.y ) * l.y + Math.Abs( az.y ) * l.z,
				Math.Abs( ax.z ) * l.x + Math.Abs( ay.z ) * l.y + Math.Abs( az.z ) * l.z );
		}

		public bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance )
		{
			hitInfo = default( RaycastHit );
			if ( !m_Enabled || !m_GameObject.activeInHierarchy ) return false;
			WorldBox( out Vector3 c, out Vector3 e );
			float tmin = 0, tmax = maxDistance;
			for ( int i = 0; i < 3; i++ )
			{
				float o = ray.origin[ i ], d = ray.direction[ i ], lo = c[ i ] - e[ i ], hi = c[ i ] + e[ i ];
				if ( Math.Abs( d ) < 1e-8f ) { if ( o < lo || o > hi ) return false; continue; }
				float t1 = ( lo - o ) / d, t2 = ( hi - o ) / d;
				if ( t1 > t2 ) { float x = t1; t1 = t2; t2 = x; }
				tmin = Math.Max( tmin, t1 );
				tmax = Math.Min( tmax, t2 );
				if ( tmin > tmax ) return false;
			}
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * tmin };
			return true;
		}
	}

	public sealed class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Size = new Vector3( 1, 1, 1 );

		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
		internal override Vector3 LocalExtents( Vector3 s ) { return Vector3.Scale( m_Size, s ) * 0.5f; }
	}

	public sealed class SphereCollider : Collider
	{
		[SerializeField] float m_Radius = 0.5f;

		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		internal override Vector3 LocalExtents( Vector3 s ) { float r = m_Radius * Math.Max( s.x, Math.Max( s.y, s.z ) ); return new Vector3( r, r, r ); }
	}

	public class Collision
	{
		internal Collision( Collider other, Rigidbody body ) { collider = other; rigidbody = body; }

		public Collider collider { get; private set; }
		public Rigidbody rigidbody { get; private set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
	}

	public static class Physics
	{
		const float Friction = 0.6f;
		static readonly Vector3 s_Gravity = new Vector3( 0, -9.81f, 0 );
		static HashSet<(int, int)> s_Contacts = new HashSet<(int, int)>();

		internal static void Reset() { s_Contacts = new HashSet<(int, int)>(); }

		sealed class Shape
		{
			public Collider c;
			public Rigidbody body;
			public Vector3 center, ext;
		}

		// Bodies move (in sub-steps when fast), dynamic bodies are pushed out of static/kinematic colliders,
		// then each new overlapping pair gets OnTriggerEnter or OnCollisionEnter on both sides.
		internal static void Simulate( Component[] components, float dt )
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<Shape> shapes = new List<Shape>();
			foreach ( Component c in components )
			{
				if ( !c.m_EnableSent || c.m_Destroyed ) continue;
				if ( c is Rigidbody rb && rb.ApplyPending() ) bodies.Add( rb );
				if ( c is Collider col && col.enabled ) shapes.Add( new Shape { c = col, body = col.Body } );
			}
			int steps = 1;
			foreach ( Rigidbody rb in bodies ) steps = Math.Max( steps, (int)Math.Ceiling( Math.Sqrt( rb.V.sqrMagnitude ) * dt / 0.1f ) );
			steps = Math.Min( steps, 16 );
			float h = dt / steps;

			HashSet<(int, int)> now = new HashSet<(int, int)>();
			List<(Shape, Shape)> fresh = new List<(Shape, Shape)>();
			for ( int s = 0; s < steps; s++ )
			{
				foreach ( Rigidbody rb in bodies )
				{
					if ( rb.useGravity ) rb.V = rb.V + s_Gravity * h;
					rb.transform.position = rb.transform.position + rb.V * h;
				}
				foreach ( Shape sh in shapes ) sh.c.WorldBox( out sh.center, out sh.ext );
				for ( int i = 0; i < shapes.Count; i++ )
				{
					for ( int j = i + 1; j < shapes.Count; j++ )
					{
						Shape a = shapes[ i ], b = shapes[ j ];
						if ( ( a.body == null && b.body == null ) || ( a.body != null && ReferenceEquals( a.body, b.body ) ) ) continue;
						bool trigger = a.c.isTrigger || b.c.isTrigger;
						bool da = a.body != null && a.body.Dynamic, db = b.body != null && b.body.Dynamic;
						if ( !trigger && !da && !db ) continue;
						if ( !Overlap( a, b ) ) continue;
						var key = a.c.m_Id < b.c.m_Id ? (a.c.m_Id, b.c.m_Id) : (b.c.m_Id, a.c.m_Id);
						if ( now.Add( key ) && !s_Contacts.Contains( key ) ) fresh.Add( (a, b) );
						if ( !trigger && da != db ) Resolve( da ? a : b, da ? b : a, shapes );
					}
				}
			}
			s_Contacts = now;
			foreach ( var p in fresh )
			{
				if ( !Alive( p.Item1.c ) || !Alive( p.Item2.c ) ) continue;
				bool trigger = p.Item1.c.isTrigger || p.Item2.c.isTrigger;
				Notify( p.Item1, p.Item2, trigger );
				Notify( p.Item2, p.Item1, trigger );
			}
		}

		static bool Alive( Collider c ) { return !c.m_Destroyed && c.enabled && c.m_GameObject.activeInHierarchy; }

		static bool Overlap( Shape a, Shape b )
		{
			for ( int k = 0; k < 3; k++ ) if ( Math.Abs( a.center[ k ] - b.center[ k ] ) > a.ext[ k ] + b.ext[ k ] ) return false;
			return true;
		}

		// Push the dynamic shape out along the axis of least penetration, stop its velocity into the other, apply friction.
		static void Resolve( Shape d, Shape other, List<Shape> shapes )
		{
			int axis = 0;
			float best = float.MaxValue;
			for ( int k = 0; k < 3; k++ )
			{
				float pen = d.ext[ k ] + other.ext[ k ] - Math.Abs( d.center[ k ] - other.center[ k ] );
				if ( pen < best ) { best = pen; axis = k; }
			}
			float sign = d.center[ axis ] < other.center[ axis ] ? -1f : 1f;
			Vector3 push = Vector3.zero;
			push[ axis ] = sign * best;
			Transform t = d.body.transform;
			t.position = t.position + push;
			foreach ( Shape s in shapes ) if ( ReferenceEquals( s.body, d.body ) ) s.center = s.center + push;
			Vector3 v = d.body.V;
			if ( v[ axis ] * sign >= 0 ) return;
			float vn = Math.Abs( v[ axis ] );
			v[ axis ] = 0;
			float vt = (float)Math.Sqrt( v.sqrMagnitude );
			d.body.V = vt > 0 ? v * ( Math.Max( 0, vt - Friction * vn ) / vt ) : v;
		}

		static void Notify( Shape self, Shape other, bool trigger )
		{
			object arg = trigger ? (object)other.c : new Collision( other.c, other.body );
			string message = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
			Engine.SendToObject( self.c.m_GameObject, message, arg );
			if ( self.body != null && !ReferenceEquals( self.body.m_GameObject, self.c.m_GameObject ) ) Engine.SendToObject( self.body.m_GameObject, message, arg );
		}
	}
}
