// Stand-in for Unity's engine: sprites, the camera and sound. Nothing is drawn; what a sound
// source plays is printed.
namespace UnityEngine
{
    public sealed class Sprite : Object { }

    public class Renderer : Component { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public int sortingOrder { get; set; }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Fixed at 16:9 unless set, unlike Unity, which takes it from the screen size.
        /// </summary>
        public float aspect { get; set; } = 16f / 9f;
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        float level = 1f;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }

        public void PlayOneShot(AudioClip clip) { Print("plays " + clip?.name); }

        public void Play()
        {
            isPlaying = true;
            Print("plays " + clip?.name + (loop ? ", looping" : ""));
        }

        public void Stop()
        {
            if (isPlaying) Print("stops " + clip?.name);
            isPlaying = false;
        }

        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() { isPlaying = false; }

        void Print(string what)
        {
            UnityPlayer.Print("sound: " + name + " " + what + " (volume " + volume.ToString("0.##") + ")");
        }
    }
}
