// Stands in for Unity's audio types. No sound is played here; clips carry no audio data, a source
// keeps the name of what it plays.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>Seconds of audio: none here.</summary>
        public float length { get { return 0f; } }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        /// <summary>Set by Play, cleared by Stop and Pause; nothing ends a clip on its own here.</summary>
        public bool isPlaying { get; private set; }
        /// <summary>The name of what plays: the clip's, or, for a sound prefab carrying no clip here, the prefab's.</summary>
        public string playingName { get { return clip != null ? clip.name : gameObject.name.Replace("(Clone)", ""); } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = true; }
    }
}
