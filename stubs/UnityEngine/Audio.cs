// Stand-in for the Unity engine: AudioClip and AudioSource (no sound: a source plays for its clip's length).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		[SerializeField] float m_Length;

		public float length { get { return m_Length; } }

		// Unity's way to make a clip in code: lengthSamples / frequency seconds long.
		public static AudioClip Create( string name, int lengthSamples, int channels, int frequency, bool stream )
		{
			return new AudioClip { name = name, m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Pitch = 1f, m_Volume = 1f;
		[SerializeField] bool m_Loop;
		bool m_Playing, m_Paused;
		float m_Time, m_OneShot;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01( value ); } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool isPlaying { get { return ( m_Playing && !m_Paused ) || m_OneShot > 0; } }

		public void Play() { m_Playing = m_Clip != null; m_Paused = false; m_Time = 0; }
		public void PlayOneShot( AudioClip clip ) { if ( clip != null ) m_OneShot = Mathf.Max( m_OneShot, clip.length ); }
		public void Stop() { m_Playing = m_Paused = false; m_Time = m_OneShot = 0; }
		public void Pause() { m_Paused = m_Playing; }
		public void UnPause() { m_Paused = false; }

		internal override void EngineDisable() { Stop(); }

		internal override void EngineTick( float dt )
		{
			m_OneShot -= dt * m_Pitch;
			if ( !m_Playing || m_Paused ) return;
			m_Time += dt * m_Pitch;
			if ( m_Time < m_Clip.length ) return;
			if ( m_Loop && m_Clip.length > 0 ) m_Time %= m_Clip.length;
			else m_Playing = false;
		}
	}
}
