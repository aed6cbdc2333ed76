// Stand-in for Unity's engine (not Unity): the built-in components that the scripts and scenes use.
// Nothing is drawn or heard: a sound prints its source's name when it plays unmuted, and a sprite
// is a blank placeholder with a name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first camera of the loaded objects.</summary>
        public static Camera main =>
            Engine.roots.Select(r => r.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioSource : Behaviour
    {
        bool muted;

        /// <summary>A playing source that is unmuted is heard from then on, so it prints as Play does.</summary>
        public bool mute
        {
            get => muted;
            set
            {
                if (muted && !value && isPlaying)
                    Console.WriteLine("[sound] " + name);
                muted = value;
            }
        }
        public bool loop;
        public bool playOnAwake;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // A placeholder clip has no length: only a looping source goes on playing.
            isPlaying = loop;
            if (!mute)
                Console.WriteLine("[sound] " + name);
        }

        public void Stop() => isPlaying = false;

        internal override void OnWake()
        {
            if (playOnAwake)
                Play();
        }
    }

    public sealed class Sprite : Object
    {
        /// <summary>A blank placeholder for the art that the name tells of.</summary>
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>
    /// Plays clips of a given length and sends each clip's animation events, by method name, to the
    /// object's scripts once the clip reaches their time.
    /// </summary>
    public class Animator : Behaviour
    {
        sealed class Clip
        {
            public float length;
            public (float time, string method)[] events;
        }

        readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        public string defaultClip;
        Clip playing;
        double elapsed;
        int startFrame;
        int nextEvent;

        public void AddClip(string name, float length, params (float time, string method)[] events) =>
            clips[name] = new Clip { length = length, events = events.OrderBy(e => e.time).ToArray() };

        public void Play(string stateName)
        {
            if (!clips.TryGetValue(stateName, out playing))
                return;
            elapsed = 0;
            nextEvent = 0;
            startFrame = Engine.frameCount;
        }

        internal override void OnWake()
        {
            if (defaultClip != null)
                Play(defaultClip);
        }

        internal void Tick()
        {
            if (playing == null || startFrame == Engine.frameCount)
                return;
            Clip clip = playing;
            elapsed += Engine.FrameTime;
            while (playing == clip && nextEvent < clip.events.Length && clip.events[nextEvent].time <= elapsed + 1e-6)
                gameObject.SendMessage(clip.events[nextEvent++].method);
            if (playing == clip && elapsed >= clip.length - 1e-6)
                playing = null;
        }
    }
}
