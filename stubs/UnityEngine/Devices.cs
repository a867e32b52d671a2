// Stand-in for the Unity engine: drawing, sound and input devices that keep their state, and the
// inspector attributes. Nothing is drawn; a sound that plays prints its clip's name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool enabled = true;
    }

    public class LineRenderer : Component
    {
        /// <summary>
        /// Holds exactly two points and has no positionCount, unlike Unity's LineRenderer, whose
        /// point count can be set.
        /// </summary>
        readonly Vector3[] positions = new Vector3[2];
        public Color startColor = Color.white, endColor = Color.white;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> floats = new();
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + clip.name);
        }

        public void Stop() => isPlaying = false;
    }

    public enum KeyCode { Escape }

    /// <summary>Input state that the start sets; a press or release shows in the frame after it.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new();
        static readonly Dictionary<string, bool> held = new();
        static readonly Dictionary<string, int> changedFrame = new();

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void Set(string name, bool down)
        {
            if (held.GetValueOrDefault(name) == down) return;
            held[name] = down;
            changedFrame[name] = Engine.frame + 1;
        }

        static bool Changed(string name) => changedFrame.GetValueOrDefault(name) == Engine.frame;
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => held.GetValueOrDefault(buttonName) && Changed(buttonName);
        public static bool GetButtonUp(string buttonName) => !held.GetValueOrDefault(buttonName) && Changed(buttonName);
        public static bool GetKeyDown(string name) => GetButtonDown(name);
        /// <summary>
        /// Looks up the held table under the key's lower-case name, such as "escape", rather than
        /// reading the keyboard as Unity does.
        /// </summary>
        public static bool GetKey(KeyCode key) => held.GetValueOrDefault(key.ToString().ToLower());
    }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Drops both bounds, while Unity's RangeAttribute keeps them in its min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.Audio
{
    // Empty in use: the scripts only name the namespace, which needs a type to exist.
    class Placeholder { }
}
