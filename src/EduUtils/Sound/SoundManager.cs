using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Keeps the registered sounds in named layers and plays them through the AudioSources of a
    /// "SoundManager" GameObject, made when needed.
    /// </summary>
    public class SoundManager
    {
        private static SoundManager instance;
        private static GameObject host;
        private static List<AudioSource> sources = new List<AudioSource>();

        private List<SoundLayer> layers = new List<SoundLayer>();

        /// <summary>
        /// Forgets the registered sounds, so that sounds registered by an earlier scene are not
        /// kept. What plays goes on playing.
        /// </summary>
        public static void reset()
        {
            instance = null;
        }

        public static SoundManager getInstance()
        {
            if (instance == null)
            {
                instance = new SoundManager();
            }
            return instance;
        }

        public SoundClip addSound(AudioClip clip, string layerName)
        {
            SoundLayer layer = getLayerByName(layerName);
            SoundClip sound = new SoundClip(clip, layer);
            layer.sounds.Add(sound);
            return sound;
        }

        /// <summary>
        /// Makes the layer when no layer has that name yet.
        /// </summary>
        public SoundLayer getLayerByName(string name)
        {
            foreach (SoundLayer layer in layers)
            {
                if (layer.name == name)
                {
                    return layer;
                }
            }
            SoundLayer newLayer = new SoundLayer(name);
            layers.Add(newLayer);
            return newLayer;
        }

        /// <summary>
        /// Plays the sound on an idle AudioSource, at its layer's volume.
        /// </summary>
        public AudibleSound Play(SoundClip sound)
        {
            AudioSource source = getIdleSource();
            source.clip = sound.clip;
            source.loop = false;
            source.volume = sound.layer.Volume;
            source.Play();
            return new AudibleSound(sound, source);
        }

        private static AudioSource getIdleSource()
        {
            if (host == null)
            {
                host = new GameObject("SoundManager");
                sources.Clear();
            }
            foreach (AudioSource source in sources)
            {
                if (!source.isPlaying)
                {
                    return source;
                }
            }
            AudioSource added = host.AddComponent<AudioSource>();
            sources.Add(added);
            return added;
        }
    }
}
