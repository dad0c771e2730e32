// Stands in for the Unity engine, which can't run here: sound, animation and images. There is no
// speaker and no renderer: an AudioSource keeps what it played and an Animator its parameters, so
// that a host can tell.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        float volumeLevel = 1, playingUntil = float.NegativeInfinity;
        public readonly List<AudioClip> played = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public float volume { get => volumeLevel; set => volumeLevel = Mathf.Clamp(value, 0, 1); }
        public bool isPlaying => Time.time < playingUntil;

        public void Play()
        {
            played.Add(clip);
            playingUntil = Time.time + clip.length;
        }

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Animator : Behaviour
    {
        // With no controller to consume them, a trigger stays set.
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    }

    public sealed class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture) => new Sprite { texture = texture, name = texture.name };
    }
}
