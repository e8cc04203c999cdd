using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// A registered AudioClip and the layer it belongs to.
    /// </summary>
    public class SoundClip
    {
        internal AudioClip clip;
        internal SoundLayer layer;

        internal SoundClip(AudioClip clip, SoundLayer layer)
        {
            this.clip = clip;
            this.layer = layer;
        }

        public float Length
        {
            get { return clip.length; }
        }

        public AudibleSound Play()
        {
            return SoundManager.getInstance().Play(this);
        }
    }
}
