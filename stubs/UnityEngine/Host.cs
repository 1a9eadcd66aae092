// The host program's side of the engine stand-in (not Unity API): registers the scene builders,
// loads scenes, runs frames, finds objects by name or path and turns typed commands into taps,
// touches and keys, as DESIGN.md describes. The example and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Host
    {
        public static void RegisterScene(int level, Action builder)
        {
            Engine.scenes[level] = builder;
        }

        /// <summary>Loads a scene now, destroying what is not kept.</summary>
        public static void Load(int level)
        {
            Engine.LoadNow(level);
        }

        /// <summary>Places objects outside a scene load: components wake once the builder returns.</summary>
        public static void Build(Action builder)
        {
            Engine.Build(builder);
        }

        public static bool HasQuit
        {
            get { return Engine.quitRequested; }
        }

        /// <summary>A quit asked for between frames (the typed quit) ends with the next frame's teardown.</summary>
        public static void Frame()
        {
            if (!Engine.quitRequested || Engine.objects.Count > 0) Engine.Frame();
        }

        /// <summary>Runs frames for that many seconds of real frames (1/30 s each).</summary>
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.FrameSeconds - 1e-3);
            for (int i = 0; i < frames && !Engine.quitRequested; i++) Engine.Frame();
        }

        /// <summary>The first active object of that name, or of that "a/b" path.</summary>
        public static GameObject Find(string path)
        {
            return Engine.FindActive(path);
        }

        /// <summary>NGUI's press, release and click (and the double click) on an active object.</summary>
        public static bool Click(GameObject go, bool doubleClick)
        {
            if (!Press(go, true)) return false;
            Press(go, false);
            if (doubleClick) Engine.Send(go, "OnDoubleClick", null, false, false);
            return true;
        }

        /// <summary>NGUI's press (OnPress true) or release (OnPress false, then OnClick) on an active object.</summary>
        public static bool Press(GameObject go, bool pressed)
        {
            if (go == null || !go.activeInHierarchy) return false;
            Engine.Send(go, "OnPress", pressed, true, false);
            if (!pressed) Engine.Send(go, "OnClick", null, false, false);
            return true;
        }

        /// <summary>A one-frame touch at the object's screen point, for the next frame.</summary>
        public static bool Touch(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            Camera cam = Camera.main;
            Input.SetTouch(cam != null ? cam.WorldToScreenPoint(go.transform.position) : go.transform.position);
            return true;
        }

        public static void Key(KeyCode key)
        {
            Input.SetKey(key);
        }

        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        /// <summary>The screen: each active label as "path: text", each active bar as "path: value".</summary>
        public static List<string> Show()
        {
            var lines = new List<string>();
            foreach (Behaviour b in Engine.behaviours.ToArray())
                if (b is UILabel label && label.isActiveAndEnabled)
                    lines.Add(PathOf(label.gameObject) + ": " + label.text);
                else if (b is UIProgressBar bar && bar.isActiveAndEnabled)
                    lines.Add(PathOf(bar.gameObject) + ": " + bar.value.ToString("0.00", CultureInfo.InvariantCulture));
            return lines;
        }

        /// <summary>Starts over: no objects, time 0, PlayerPrefs read again from that file.</summary>
        public static void Reset(string prefsFile, int seed)
        {
            Engine.Reset();
            Application.loadedLevelValue = 0;
            PlayerPrefs.Reopen(prefsFile);
            Random.InitState(seed);
            Social.Active = null;
            Debug.errors = 0;
            ChartboostSDK.Chartboost.Reset();
            IAP.Reset();
            GooglePlayGames.PlayGamesPlatform.Reset();
            NotificationMAnager.Scheduled.Clear();
        }
    }
}
