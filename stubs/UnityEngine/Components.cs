// A plain stand-in for the Unity engine, not Unity itself: sound, sprites, lights, colliders and UI,
// with only the members that the game's scripts and its host call. Nothing is drawn and no sound
// is made: a sound that starts prints its clip's name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds.</summary>
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        AudioClip playing;
        float startTime;

        /// <summary>True from Play until the clip's length has passed; never for no clip.</summary>
        public bool isPlaying => playing != null && Time.time - startTime < playing.length;

        public void Play()
        {
            playing = clip;
            startTime = Time.time;
            if (clip != null)
            {
                Console.WriteLine("sound " + clip.name);
            }
        }

        public void Stop()
        {
            playing = null;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out var value) && value;
        }
    }

    public class Light : Behaviour
    {
        public Color color;
        public float intensity;
    }

    public class Camera : Behaviour
    {
    }

    /// <summary>A trigger box of the given size around the object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size;
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public bool enabled = true;
        public bool flipX;
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("quit");
            Host.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.pending = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue;
        public float value;
    }

    public class Image : Behaviour
    {
        public Color color;
    }
}

namespace UnityEngine.Rendering
{
    // Boiler.cs names this namespace and uses nothing from it; a namespace needs a type to exist.
    internal static class Placeholder
    {
    }
}

namespace TMPro
{
    public class TextMeshPro : Behaviour
    {
        public string text;
    }
}
