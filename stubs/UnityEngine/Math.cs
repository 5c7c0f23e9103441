// Stand-in for the Unity engine: math types (Vector2, Vector3, Quaternion, Color, Mathf, Random, AnimationCurve, Ray, Resolution).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2( float x, float y ) { this.x = x; this.y = y; }

		public float sqrMagnitude { get { return x * x + y * y; } }

		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.x - b.x, a.y - b.y ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
		public override string ToString() { return "(" + x.ToString( "F2" ) + ", " + y.ToString( "F2" ) + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { float m = (float)Math.Sqrt( sqrMagnitude ); return m > 1e-5f ? this / m : zero; } }

		public void Set( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { t = Mathf.Clamp01( t ); return a + ( b - a ) * t; }
		internal static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		internal float this[ int i ] { get { return i == 0 ? x : i == 1 ? y : z; } set { if ( i == 0 ) x = value; else if ( i == 1 ) y = value; else z = value; } }

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public override string ToString() { return "(" + x.ToString( "F2" ) + ", " + y.ToString( "F2" ) + ", " + z.ToString( "F2" ) + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		public static Quaternion AngleAxis( float angle, Vector3 axis )
		{
			Vector3 n = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin( h );
			return new Quaternion( n.x * s, n.y * s, n.z * s, (float)Math.Cos( h ) );
		}

		// Unity order: rotate about Z, then X, then Y.
		public static Quaternion Euler( Vector3 e )
		{
			return AngleAxis( e.y, new Vector3( 0, 1, 0 ) ) * AngleAxis( e.x, new Vector3( 1, 0, 0 ) ) * AngleAxis( e.z, new Vector3( 0, 0, 1 ) );
		}

		public Vector3 eulerAngles
		{
			get
			{
				float r12 = 2 * ( y * z - w * x ), ex, ey, ez;
				if ( Math.Abs( r12 ) < 0.99999f )
				{
					ex = (float)Math.Asin( -r12 );
					ey = (float)Math.Atan2( 2 * ( x * z + w * y ), 1 - 2 * ( x * x + y * y ) );
					ez = (float)Math.Atan2( 2 * ( x * y + w * z ), 1 - 2 * ( x * x + z * z ) );
				}
				else
				{
					ex = r12 < 0 ? Mathf.PI / 2 : -Mathf.PI / 2;
					ey = (float)Math.Atan2( -2 * ( x * z - w * y ), 1 - 2 * ( y * y + z * z ) );
					ez = 0;
				}
				return new Vector3( Wrap360( ex * Mathf.Rad2Deg ), Wrap360( ey * Mathf.Rad2Deg ), Wrap360( ez * Mathf.Rad2Deg ) );
			}
		}

		static float Wrap360( float a ) { a %= 360f; return a < 0 ? a + 360f : a; }

		internal static Quaternion Inverse( Quaternion q ) { return new Quaternion( -q.x, -q.y, -q.z, q.w ); }

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion( a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			// v + 2w(u x v) + 2u x (u x v)
			float tx = 2 * ( q.y * v.z - q.z * v.y ), ty = 2 * ( q.z * v.x - q.x * v.z ), tz = 2 * ( q.x * v.y - q.y * v.x );
			return new Vector3( v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx );
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color( float r, float g, float b ) : this( r, g, b, 1f ) { }

		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }

		public static Color Lerp( Color a, Color b, float t )
		{
			t = Mathf.Clamp01( t );
			return new Color( a.r + ( b.r - a.r ) * t, a.g + ( b.g - a.g ) * t, a.b + ( b.b - a.b ) * t, a.a + ( b.a - a.a ) * t );
		}

		public static bool operator ==( Color l, Color r ) { return l.r == r.r && l.g == r.g && l.b == r.b && l.a == r.a; }
		public static bool operator !=( Color l, Color r ) { return !( l == r ); }
		public override string ToString() { return "RGBA(" + r.ToString( "F3" ) + ", " + g.ToString( "F3" ) + ", " + b.ToString( "F3" ) + ", " + a.ToString( "F3" ) + ")"; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin( float f ) { return (float)Math.Sin( f ); }
		public static float Abs( float f ) { return Math.Abs( f ); }
		public static float Min( float a, float b ) { return a < b ? a : b; }
		public static int Min( int a, int b ) { return a < b ? a : b; }
		public static float Max( float a, float b ) { return a > b ? a : b; }
		public static float Clamp( float v, float min, float max ) { return v < min ? min : v > max ? max : v; }
		public static int Clamp( int v, int min, int max ) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01( float v ) { return Clamp( v, 0f, 1f ); }
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Clamp01( t ); }
		public static int FloorToInt( float f ) { return (int)Math.Floor( f ); }
	}

	public static class Random
	{
		internal static System.Random s_Rng = new System.Random( 0 );

		public static float value { get { return (float)s_Rng.NextDouble(); } }
		public static int Range( int min, int max ) { return max > min ? s_Rng.Next( min, max ) : min; }
		public static float Range( float min, float max ) { return min + ( max - min ) * value; }

		public static Vector3 insideUnitSphere
		{
			get
			{
				while ( true )
				{
					Vector3 v = new Vector3( Range( -1f, 1f ), Range( -1f, 1f ), Range( -1f, 1f ) );
					if ( v.sqrMagnitude <= 1f ) return v;
				}
			}
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe( float time, float value ) : this( time, value, 0, 0 ) { }
		public Keyframe( float time, float value, float inTangent, float outTangent ) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve( params Keyframe[] keys ) { this.keys = keys ?? new Keyframe[ 0 ]; }

		public static AnimationCurve Linear( float timeStart, float valueStart, float timeEnd, float valueEnd )
		{
			float s = timeEnd != timeStart ? ( valueEnd - valueStart ) / ( timeEnd - timeStart ) : 0;
			return new AnimationCurve( new Keyframe( timeStart, valueStart, s, s ), new Keyframe( timeEnd, valueEnd, s, s ) );
		}

		// Cubic Hermite between keys, clamped outside them.
		public float Evaluate( float t )
		{
			if ( keys.Length == 0 ) return 0;
			if ( t <= keys[ 0 ].time ) return keys[ 0 ].value;
			for ( int i = 1; i < keys.Length; i++ )
			{
				Keyframe k0 = keys[ i - 1 ], k1 = keys[ i ];
				if ( t > k1.time ) continue;
				float d = k1.time - k0.time;
				if ( d <= 0 ) return k1.value;
				float s = ( t - k0.time ) / d, s2 = s * s, s3 = s2 * s;
				return ( 2 * s3 - 3 * s2 + 1 ) * k0.value + ( s3 - 2 * s2 + s ) * d * k0.outTangent + ( -2 * s3 + 3 * s2 ) * k1.value + ( s3 - s2 ) * d * k1.inTangent;
			}
			return keys[ keys.Length - 1 ].value;
		}

		internal float lastTime { get { return keys.Length > 0 ? keys[ keys.Length - 1 ].time : 0; } }
	}

	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }

		public Ray( Vector3 origin, Vector3 direction ) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}
}
