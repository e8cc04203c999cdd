using System.Collections.Generic;

namespace EduUtils.Sound
{
    /// <summary>
    /// A named group of sounds sharing one volume, such as "BACKGROUND" or "SFX".
    /// </summary>
    public class SoundLayer
    {
        internal string name;
        internal List<SoundClip> sounds = new List<SoundClip>();

        /// <summary>
        /// 0..1, given to each sound of the layer when it starts playing.
        /// </summary>
        public float Volume = 1f;

        internal SoundLayer(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Finds a sound by its AudioClip's name; null when there is none.
        /// </summary>
        public SoundClip getSoundByName(string name)
        {
            foreach (SoundClip sound in sounds)
            {
                if (sound.clip.name == name)
                {
                    return sound;
                }
            }
            return null;
        }
    }
}
