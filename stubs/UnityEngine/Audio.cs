// Stand-in for the Unity engine's AudioSource: plays nothing, only keeps the playback state.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        bool playing, paused;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        /// <summary>Clamped to 0..1, as Unity does.</summary>
        public float volume { get { return m_Volume; } set { m_Volume = value < 0f ? 0f : value > 1f ? 1f : value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        /// <summary>True from Play until Stop or Pause (there is no sound, so a clip never ends by itself).</summary>
        public bool isPlaying { get { return playing && !paused; } }

        public void Play() { playing = true; paused = false; }
        public void Pause() { if (playing) paused = true; }
        public void UnPause() { paused = false; }
        public void Stop() { playing = false; paused = false; }
    }
}
