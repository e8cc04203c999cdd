using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// A sound that was started, with the AudioSource playing it.
    /// </summary>
    public class AudibleSound
    {
        private AudioSource source;

        internal AudibleSound(SoundClip sound, AudioSource source)
        {
            Sound = sound;
            this.source = source;
        }

        public SoundClip Sound { get; private set; }

        public bool loop
        {
            set { source.loop = value; }
        }

        /// <summary>
        /// Stops the source unless it has since been given another clip.
        /// </summary>
        public void Stop()
        {
            if (source != null && source.clip == Sound.clip)
            {
                source.Stop();
            }
        }
    }
}
