// Stand-in for the Unity engine's animation, audio, particle, rendering, UI, tilemap and event
// types: plain replacements, not Unity, that keep the state src/ and the host read. Nothing is
// drawn or heard; sprites are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Parameters and playback mode only; a trigger stays set until it is read back and cleared
    // with SetBool.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetTrigger(string name) { SetBool(name, true); }
        public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
        public bool GetBool(string name) { return GetFloat(name) != 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        /// <summary>
        /// An unknown name reads as 0 here, where Unity also logs a warning.
        /// </summary>
        public float GetFloat(string name) { return parameters.GetValueOrDefault(name); }
        public AnimatorRecorderMode recorderMode { get; private set; }
        public void StartPlayback() { recorderMode = AnimatorRecorderMode.Playback; }
        public void StopPlayback() { recorderMode = AnimatorRecorderMode.Offline; }
    }

    public enum AnimatorRecorderMode
    {
        Offline,
        Playback
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // channels and stream are ignored and no samples are kept; length is lengthSamples /
            // frequency, e.g. 441000 at 44100 gives 10 seconds.
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // Plays in real time: a playing source stops once its clip's length has passed.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public float spatialBlend;
        bool playing;
        float startedAt;

        public bool isPlaying
        {
            // pitch is ignored: playback here always lasts the clip's length, while in Unity a
            // pitch of 2 ends it in half the time.
            get { return playing && clip != null && Engine.realtime - startedAt < clip.length; }
        }

        public void Play()
        {
            playing = true;
            startedAt = Engine.realtime;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class ParticleSystem : Component
    {
        float rate;
        Sprite sheetSprite;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public EmissionModule emission
        {
            get { return new EmissionModule { system = this }; }
        }

        public TextureSheetAnimationModule textureSheetAnimation
        {
            get { return new TextureSheetAnimationModule { system = this }; }
        }

        // A handle into its system, as in Unity: a copy still sets the live emission.
        public struct EmissionModule
        {
            internal ParticleSystem system;

            public float rateOverTime
            {
                get { return system.rate; }
                set { system.rate = value; }
            }
        }

        // One frame only: src/ sets frame 0.
        public struct TextureSheetAnimationModule
        {
            internal ParticleSystem system;

            public void SetSprite(int index, Sprite sprite) { system.sheetSprite = sprite; }
            public Sprite GetSprite(int index) { return system.sheetSprite; }
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.GetValueOrDefault(name); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public float widthMultiplier = 1;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    // Orthographic, over a fixed screen of PixelWidth x PixelHeight.
    public class Camera : Behaviour
    {
        public const int PixelWidth = 1920;
        public const int PixelHeight = 1080;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                Camera camera = FindObjectOfType<Camera>();
                // Only the first Camera found is checked, giving null if it is untagged even when
                // another has the MainCamera tag; Unity looks for an enabled camera with that tag.
                return camera != null && camera.tag == "MainCamera" ? camera : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2 / PixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - PixelWidth / 2f) * unitsPerPixel, centre.y + (position.y - PixelHeight / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tilemap : Component
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;

        public void AddListener(UnityAction call) { listeners += call; }
        public void Invoke() { listeners?.Invoke(); }
    }
}
