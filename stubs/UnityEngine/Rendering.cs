// Stand-in for the Unity engine: rendering values only, nothing is drawn (Renderer, Material, Shader, ParticleSystem, Light, Camera).
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1 }
}

namespace UnityEngine
{
	public class Shader : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D( int width, int height ) { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

		public Material( Shader shader ) { this.shader = shader; }
		public Material( Material source ) { name = source.name; shader = source.shader; m_Properties = new Dictionary<string, object>( source.m_Properties ); }

		public Shader shader { get; set; }

		public void SetFloat( string name, float value ) { m_Properties[ name ] = value; }
		public float GetFloat( string name ) { return m_Properties.TryGetValue( name, out object v ) && v is float f ? f : 0f; }
		public void SetColor( string name, Color value ) { m_Properties[ name ] = value; }
	}

	public sealed class MaterialPropertyBlock
	{
		internal readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

		public void SetFloat( string name, float value ) { m_Properties[ name ] = value; }
		public void SetColor( string name, Color value ) { m_Properties[ name ] = value; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[ 0 ];
		[SerializeField] ShadowCastingMode m_ShadowCastingMode = ShadowCastingMode.On;
		[SerializeField] bool m_ReceiveShadows = true;
		Material m_Instance;
		MaterialPropertyBlock m_Block;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public ShadowCastingMode shadowCastingMode { get { return m_ShadowCastingMode; } set { m_ShadowCastingMode = value; } }
		public bool receiveShadows { get { return m_ReceiveShadows; } set { m_ReceiveShadows = value; } }
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[ 0 ] : null; }
			set { if ( m_Materials.Length == 0 ) m_Materials = new Material[ 1 ]; m_Materials[ 0 ] = value; }
		}

		// The first get makes a copy owned by this renderer, as Unity does.
		public Material material
		{
			get
			{
				Material shared = sharedMaterial;
				if ( m_Instance != null && ReferenceEquals( shared, m_Instance ) ) return m_Instance;
				m_Instance = shared != null ? new Material( shared ) : new Material( (Shader)null ) { name = "Default-Material" };
				m_Instance.name += " (Instance)";
				sharedMaterial = m_Instance;
				return m_Instance;
			}
			set { sharedMaterial = value; }
		}

		public void SetPropertyBlock( MaterialPropertyBlock properties )
		{
			m_Block = new MaterialPropertyBlock();
			foreach ( KeyValuePair<string, object> p in properties.m_Properties ) m_Block.m_Properties[ p.Key ] = p.Value;
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		[SerializeField] float m_Time = 5f;

		public float time { get { return m_Time; } set { m_Time = value; } }
	}

	public sealed class ParticleSystem : Component
	{
		[SerializeField] float m_Duration = 5f;
		[SerializeField] bool m_EmissionEnabled = true;
		[SerializeField] float m_Rate = 10f;
		[SerializeField] Color m_StartColor = Color.white;

		public float duration { get { return m_Duration; } }
		public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
		public EmissionModule emission { get { return new EmissionModule( this ); } }

		// A copy of the module still writes through to its system, as in Unity.
		public struct EmissionModule
		{
			readonly ParticleSystem m_System;

			internal EmissionModule( ParticleSystem system ) { m_System = system; }

			public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
			public MinMaxCurve rate { get { return new MinMaxCurve( m_System.m_Rate ); } set { m_System.m_Rate = value.m_Constant; } }
		}

		public struct MinMaxCurve
		{
			internal float m_Constant;

			public MinMaxCurve( float constant ) { m_Constant = constant; }
		}
	}

	public sealed class Light : Behaviour { }

	public sealed class Camera : Behaviour
	{
		[SerializeField] bool m_Orthographic;
		[SerializeField] float m_OrthographicSize = 5f, m_FieldOfView = 60f, m_Near = 0.3f, m_Far = 1000f;

		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public float nearClipPlane { get { return m_Near; } set { m_Near = value; } }
		public float farClipPlane { get { return m_Far; } set { m_Far = value; } }

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach ( Component c in Engine.Components ) if ( c is Camera cam && cam.m_EnableSent && !cam.m_Destroyed && cam.CompareTag( "MainCamera" ) ) return cam;
				return null;
			}
		}

		// Screen pixels (x, y) and a distance z in front of the camera to a world point.
		public Vector3 ScreenToWorldPoint( Vector3 position )
		{
			float halfH = m_Orthographic ? m_OrthographicSize : position.z * (float)Math.Tan( m_FieldOfView * 0.5f * Mathf.Deg2Rad );
			float halfW = halfH * Screen.width / Screen.height;
			Vector3 local = new Vector3( ( position.x / Screen.width * 2f - 1f ) * halfW, ( position.y / Screen.height * 2f - 1f ) * halfH, position.z );
			return transform.position + transform.rotation * local;
		}
	}
}
