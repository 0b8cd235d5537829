// Stand-in for the Unity engine's values, settings, sound, physics and immediate-mode GUI: not Unity,
// only the members that the game's scripts call. Nothing is drawn or heard; physics is plain.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            return Vector3.MoveTowards(current, target, maxDistanceDelta);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        // Lands exactly on the target once it is within one step.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float distance = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            return distance <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / distance);
        }
    }

    // Rotations are only handed on, never computed.
    public struct Quaternion
    {
    }

    // Nothing is drawn, so a colour and a GUI rectangle are only handed on, never read.
    public struct Color
    {
        public Color(float r, float g, float b, float a) { }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // Both ends can come out.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * random.Next(int.MaxValue) / (float)(int.MaxValue - 1);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    // A frame is 0.02 s of game time, scaled.
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;
        public static int frameCount;

        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue; }

        public static float GetFloat(string key) { return prefs.TryGetValue(key, out object value) && value is float f ? f : 0; }

        public static void SetInt(string key, int value) { prefs[key] = value; }

        public static void SetFloat(string key, float value) { prefs[key] = value; }

        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Input
    {
        /// <summary>
        /// A field the host writes to here, while Unity's is read-only and comes from the device.
        /// </summary>
        public static Vector3 acceleration;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed values here, while Unity reports the device's screen.
        /// </summary>
        public static int width = 1280, height = 720, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // This logs the address instead of opening it, unlike Unity, which hands it to the
            // system to open.
            Debug.Log("Open URL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;

        public void Play() { }

        public void Stop() { }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetTrigger(string name) { }
    }

    public class Camera : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class RectTransform
    {
        public Vector2 sizeDelta;
    }

    // Collisions and triggers are not computed: the host delivers them.
    public class Collider : Component
    {
    }

    public class Collision
    {
    }

    public class WheelCollider : Collider
    {
        /// <summary>
        /// Setting these moves nothing here, unlike Unity, where they drive, brake and steer the
        /// wheel.
        /// </summary>
        public float motorTorque, brakeTorque, steerAngle;

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            // This gives the collider object's own place and rotation, while Unity's pose follows
            // suspension travel and wheel spin.
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    public enum RigidbodyConstraints
    {
        None
    }

    // Each fixed step a body that is not kinematic moves by its velocity; its mass is 1.
    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>
        /// The place changes at once here, while Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { this.position = position; }

        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
    }

    public enum TextAnchor
    {
        LowerRight
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    // The host presses a button by its label; the labels of the frame are kept for its screen.
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static string pressed;
        public static readonly List<string> labels = new List<string>();

        public static bool Button(Rect position, string text)
        {
            if (text != pressed) return false;
            pressed = null;
            return true;
        }

        public static void Label(Rect position, string text, GUIStyle style = null)
        {
            labels.Add(text);
        }
    }
}
