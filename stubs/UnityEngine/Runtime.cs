// Stand-in for the Unity engine's services (UnityEngine), not the engine: time, input, the
// application and screen, PlayerPrefs (kept in a file in the working directory), Resources (the
// bundled JSON beside the program), logging, the camera, renderers, 2D colliders and ray hits,
// audio, animators, WWW and Social. Plain parts that let the game's scripts run headless.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 30f;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            // Each frame lasts exactly FrameSeconds here, scaled by timeScale (a timeScale of 0.5
            // gives 1/60 s). Unity instead measures deltaTime from the real time between frames.
            deltaTime = FrameSeconds * timeScale;
            time += deltaTime;
            unscaledDeltaTime = FrameSeconds;
            unscaledTime += FrameSeconds;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            deltaTime = time = unscaledTime = unscaledDeltaTime = 0;
            frameCount = 0;
        }
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
    }

    public static class Input
    {
        private static Touch? touch;
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount
        {
            get { return touch.HasValue ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            if (!touch.HasValue || index != 0) throw new ArgumentException("Index out of bounds.");
            return touch.Value;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>A tap at a screen point for the next frame (one frame long).</summary>
        internal static void SetTouch(Vector3 screenPoint)
        {
            touch = new Touch { position = screenPoint };
            mousePosition = screenPoint;
        }

        internal static void SetKey(KeyCode key)
        {
            keys.Add(key);
        }

        internal static void Clear()
        {
            touch = null;
            keys.Clear();
        }

        /// <summary>A tap also goes to the 2D collider under it as OnMouseDown.</summary>
        internal static void DispatchMouseDown()
        {
            if (!touch.HasValue || Camera.main == null) return;
            RaycastHit2D hit = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(touch.Value.position));
            if (hit.collider) Engine.Send(hit.collider.gameObject, "OnMouseDown", null, false, false);
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
        Space,
        Return,
        Backspace
    }

    public enum ScreenOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        AutoRotation
    }

    public enum SystemLanguage
    {
        English,
        Russian,
        Ukrainian,
        Unknown
    }

    public static class Application
    {
        internal static int loadedLevelValue;

        public static int loadedLevel
        {
            get { return loadedLevelValue; }
        }

        public static SystemLanguage systemLanguage
        {
            // Always English in this stub, whereas Unity reports the language of the system.
            get { return SystemLanguage.English; }
        }

        /// <summary>The scene changes at the end of the frame, as in Unity.</summary>
        public static void LoadLevel(int index)
        {
            Engine.levelToLoad = index;
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These default to 1280 by 720 and are settable here. In Unity they are read-only and come
        /// from the actual display.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            // Only writes a log line; Unity vibrates the device.
            Debug.Log("Handheld.Vibrate");
        }
    }

    /// <summary>Kept in a file in the working directory, so a second start continues the saved game.</summary>
    public static class PlayerPrefs
    {
        internal static string path = "PlayerPrefs.prefs";
        private static Dictionary<string, string> values;
        private static bool dirty;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path)
                        ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Reopen(string file)
        {
            path = file;
            values = null;
            dirty = false;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            dirty = true;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            if (!dirty) return;
            File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(Values));
            dirty = false;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;name&gt;.json beside the program; null when there is none.</summary>
        public static Object Load(string name)
        {
            // Unity loads assets built from Resources folders. This stub only finds a file named
            // after the asset plus .json, and it always returns that file as a TextAsset.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json");
            if (!File.Exists(file)) return null;
            return new TextAsset { name = name, text = File.ReadAllText(file) };
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            errors++;
            Console.Error.WriteLine("Error: " + message);
        }

        /// <summary>How many errors were logged (the host's count; not Unity API).</summary>
        public static int errors;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Behaviour b in Engine.behaviours)
                    if (b is Camera c && c.isActiveAndEnabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        // The screen is the world's x/y plane seen head-on: a screen point is the world point.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Unity converts to pixel coordinates through the camera's projection. This stub
            // ignores orthographicSize, rect and the Screen size, so x and y pass through
            // unchanged.
            return new Vector3(position.x, position.y, position.z - transform.position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        private Material _material;
        public bool enabled = true;
        public int sortingOrder;

        public Material material
        {
            get { return _material ?? (_material = new Material()); }
            set { _material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal virtual Vector2 Size
        {
            get { return Vector2.one; }
        }

        internal bool Contains(Vector3 point)
        {
            Vector3 c = transform.position + (Vector3)offset;
            Vector2 s = Size;
            // Rotation and scale of the transform are ignored here, while Unity's 2D colliders
            // turn and scale with their transform. A plain Collider2D counts as a 1 by 1 box.
            return Math.Abs(point.x - c.x) <= s.x / 2 && Math.Abs(point.y - c.y) <= s.y / 2;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size
        {
            get { return size; }
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        /// <summary>The active 2D collider under the ray, nearest the camera.</summary>
        public static RaycastHit2D GetRayIntersection(Ray ray)
        {
            Collider2D best = null;
            foreach (Behaviour b in Engine.behaviours)
                if (b is Collider2D c && c.isActiveAndEnabled && c.Contains(ray.origin) && c.transform.position.z >= ray.origin.z
                    && (best == null || c.transform.position.z < best.transform.position.z))
                    best = c;
            return new RaycastHit2D { collider = best, point = ray.origin };
        }

        public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
        {
            // The distance is ignored in this stub; Unity only reports colliders within that
            // distance along the ray.
            return GetRayIntersection(ray);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // No sound plays, and isPlaying stays true until Stop. In Unity it turns false once a
            // non-looping clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Does nothing here; Unity plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot)
        {
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Only the last value set for each name is recorded. No states or transitions run, unlike
        /// Unity's Animator.
        /// </summary>
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void ResetTrigger(string name)
        {
            parameters[name] = false;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        /// <summary>
        /// The clip name is ignored and the call always returns true. Unity plays the named clip
        /// and returns false when there is none.
        /// </summary>
        public bool Play(string name)
        {
            return Play();
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>Fetches its address in the background; a coroutine that yields it waits until it is done.</summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<string> fetch;

        public WWW(string url)
        {
            this.url = url;
            fetch = client.GetStringAsync(url);
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return fetch.IsCompleted; }
        }

        public string text
        {
            get { return fetch.IsCompletedSuccessfully ? fetch.Result : ""; }
        }

        public string error
        {
            get { return fetch.IsFaulted ? fetch.Exception.GetBaseException().Message : null; }
        }

        public void Dispose()
        {
        }
    }

    public static class Social
    {
        private static ISocialPlatform active;

        /// <summary>Until a platform is activated, a local one whose player is signed out.</summary>
        public static ISocialPlatform Active
        {
            get { return active ?? (active = new SocialPlatforms.Impl.LocalPlatform()); }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void SetAuthenticated(bool value)
        {
            authenticated = value;
        }
    }

    public class LocalPlatform : ISocialPlatform
    {
        private readonly LocalUser user = new LocalUser();

        public ILocalUser localUser
        {
            get { return user; }
        }
    }
}

namespace UnityEngine.UI
{
    // Only imported by the game's scripts; no type of it is used.
    internal static class Namespace
    {
    }
}
