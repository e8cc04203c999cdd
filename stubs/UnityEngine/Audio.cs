// Stand-in for Unity's audio and particles, written for this project: no device plays; an
// AudioSource keeps clip, loop and volume and plays for the clip's length unless it loops, and a
// ParticleSystem is alive for its duration after it starts.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_Loop;
        [SerializeField] float m_Volume = 1f;
        float startedAt = -1f;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = value; }
        }

        public bool isPlaying
        {
            get { return startedAt >= 0 && m_Clip != null && (m_Loop || Time.time < startedAt + m_Clip.length); }
        }

        public void Play()
        {
            startedAt = Time.time;
        }

        public void Stop()
        {
            startedAt = -1f;
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 1f;
        float startedAt = -1f;

        /// <summary>Plays on awake.</summary>
        void Awake()
        {
            Play();
        }

        public void Play()
        {
            startedAt = Time.time;
        }

        public bool IsAlive()
        {
            return startedAt >= 0 && Time.time < startedAt + m_Duration;
        }
    }
}
