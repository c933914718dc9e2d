// Plain stand-in for the Unity engine's audio (AudioSource, AudioClip), written for this project. Nothing is heard;
// the source keeps its settings and a record of the clips it was asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool mute { get; set; }

        /// <summary>Host-facing: every clip played, by Play or PlayOneShot, in order.</summary>
        public List<AudioClip> PlayedClips { get; } = new List<AudioClip>();

        public void Play()
        {
            if (clip != null) PlayedClips.Add(clip);
        }

        public void Stop() { }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) PlayedClips.Add(clip);
        }
    }
}
