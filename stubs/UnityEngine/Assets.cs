// Stand-in for the Unity engine (UnityEngine): plain, no rendering, no sound.
// Asset and media types that only keep their state: AudioSource, AudioClip, Texture, Texture2D,
// Material, GUIText and ParticleSystem.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    // Plays nothing; a clip ends at once, so isPlaying is true only for a looping play until Stop.
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public AudioClip clip { get; set; }
        private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = loop;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class GUIText : Behaviour
    {
        private Material materialValue;

        public string text { get; set; }

        public Material material
        {
            get
            {
                if ((object)materialValue == null)
                {
                    materialValue = new Material();
                }
                return materialValue;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;

        public void Play()
        {
        }
    }
}
