// Stand-in for the Unity engine's player loop, not the engine itself: wakes components, runs
// frames (Start, Update, coroutines, Invoke, LateUpdate, end of frame), SendMessage, Destroy,
// Instantiate and scene loads, by the rules in DESIGN.md. Host is the host program's side: it
// registers scene builders, runs frames and turns typed commands into taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static List<Component> building;
        internal static int levelToLoad = -1;
        internal static bool quitRequested;

        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        /// <summary>Drops every object (as gone, without callbacks) and starts time again.</summary>
        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            building = null;
            levelToLoad = -1;
            quitRequested = false;
            Time.Reset();
            Input.Clear();
        }

        // ---- waking ----

        internal static void Added(Component c)
        {
            if (c is Behaviour b) behaviours.Add(b);
            if (building != null)
            {
                building.Add(c);
                return;
            }
            Fill(c);
            if (c is Behaviour w && c.gameObject.activeInHierarchy) Wake(w);
        }

        private static bool IsGameType(Type t)
        {
            return t.Assembly != typeof(Object).Assembly;
        }

        private static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        private static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                    yield return f;
        }

        /// <summary>
        /// What Unity's serializer gives a game component's empty fields: "" for strings, empty
        /// arrays and lists, and a blank child named after the field for an engine or NGUI part.
        /// </summary>
        private static void Fill(Component c)
        {
            if (!IsGameType(c.GetType())) return;
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (!Serialized(f) || f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !IsGameType(t) && !t.IsAbstract))
                {
                    // Unity leaves an unassigned reference field null. Here a Transform field
                    // named title gets a new child object named title under the component's object
                    // and that child's Transform, so the game's script finds an object where Unity
                    // would give null.
                    var child = new GameObject(f.Name);
                    child.transform.SetParent(c.transform, false);
                    if (t == typeof(GameObject)) f.SetValue(c, child);
                    else if (t == typeof(Transform)) f.SetValue(c, child.transform);
                    else f.SetValue(c, child.AddComponent(t));
                }
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (b.awake || b.destroyed) return;
            b.awake = true;
            Call(b, "Awake");
            if (b.enabledValue && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        /// <summary>Builds a scene: components wake once the builder has placed and wired them.</summary>
        internal static void Build(Action builder)
        {
            building = new List<Component>();
            try
            {
                builder();
            }
            finally
            {
                List<Component> added = building;
                building = null;
                foreach (Component c in added) Fill(c);
                foreach (Component c in added)
                    if (c is Behaviour b && !b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building != null) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || b.destroyed) continue;
                if (nowActive)
                {
                    if (!b.awake) Wake(b);
                    else if (b.enabledValue) Call(b, "OnEnable");
                }
                else if (b.awake)
                {
                    if (b.enabledValue) Call(b, "OnDisable");
                    if (b is MonoBehaviour m) StopCoroutines(m, r => true);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfValue) ActiveChanged(child.gameObject, nowActive);
        }

        // ---- calls ----

        internal static MethodInfo FindMethod(Type t, string name, bool withArg)
        {
            string key = t.FullName + ":" + name + ":" + withArg;
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo best = null;
            for (Type k = t; k != null && k != typeof(object) && best == null; k = k.BaseType)
                foreach (MethodInfo m in k.GetMethods(All))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n > 1) continue;
                    if (best == null || (n == 1) == withArg) best = m;
                }
            methodCache[key] = best;
            return best;
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogError(e.ToString());
        }

        internal static void Invoke(Object target, MethodInfo m, object value)
        {
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, null);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Call(Behaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, false);
            if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
        }

        internal static bool Send(GameObject go, string name, object value, bool hasValue, bool require)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo m = FindMethod(c.GetType(), name, hasValue);
                if (m == null) continue;
                found = true;
                Invoke(mb, m, value);
            }
            if (!found && require) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
            return found;
        }

        internal static void SendUpwards(GameObject go, string name, object value, bool hasValue)
        {
            bool found = false;
            for (Transform t = go.transform; t != null; t = t.parent)
                found |= Send(t.gameObject, name, value, hasValue, false);
            if (!found) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = name, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner && which(c))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
        }

        private static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    moved = false;
                    c.stack.Clear();
                }
                if (c.done) return;
                if (!moved)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        coroutines.Remove(c);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingOn = y is WaitForSeconds w ? (object)(Time.time + w.seconds) : y;
                c.lastStep = Time.frameCount;
                return;
            }
        }

        private static bool Ready(Coroutine c)
        {
            if (c.owner.destroyed) return false;
            object w = c.waitingOn;
            if (w is float due) return Time.time >= due - 1e-4f;
            if (w is WaitForEndOfFrame) return false;
            if (w is Coroutine other) return other.done;
            if (w is WWW www) return www.isDone;
            return c.lastStep < Time.frameCount;
        }

        // ---- frames ----

        internal static void Frame()
        {
            Time.Advance();
            Input.DispatchMouseDown();
            foreach (Behaviour b in behaviours.ToArray())
                if (b is MonoBehaviour m && !m.started && m.awake && m.isActiveAndEnabled)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            foreach (Behaviour b in behaviours.ToArray())
                if (b is MonoBehaviour m && m.started && m.isActiveAndEnabled) Call(m, "Update");
            foreach (Invocation i in invokes.ToArray())
                if (Time.time >= i.due - 1e-4f && invokes.Remove(i) && !i.target.destroyed)
                {
                    MethodInfo m = FindMethod(i.target.GetType(), i.method, false);
                    if (m != null) Invoke(i.target, m, null);
                    else Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Ready(c)) Step(c);
            foreach (Behaviour b in behaviours.ToArray())
                if (b is MonoBehaviour m && m.started && m.isActiveAndEnabled) Call(m, "LateUpdate");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.waitingOn is WaitForEndOfFrame && !c.owner.destroyed) Step(c);
            EndOfFrame();
        }

        private static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                if (Time.time >= d.Value - 1e-4f && destroys.Remove(d)) DestroyNow(d.Key);
            Input.Clear();
            if (quitRequested)
            {
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parent == null) DestroyNow(go);
                PlayerPrefs.Save();
                return;
            }
            if (levelToLoad >= 0)
            {
                int level = levelToLoad;
                levelToLoad = -1;
                LoadNow(level);
            }
            // PlayerPrefs are written out at the end of every frame. Unity writes them on quit or
            // on an explicit PlayerPrefs.Save, not each frame.
            PlayerPrefs.Save();
        }

        internal static void LoadNow(int level)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            Application.loadedLevelValue = level;
            if (scenes.TryGetValue(level, out Action builder)) Build(builder);
            else Debug.LogError("Level " + level + " has no scene builder");
        }

        // ---- destroying ----

        internal static void Destroy(Object obj, float t)
        {
            if (Object.IsNull(obj)) return;
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            // A Transform passed here takes its whole object with it. Unity refuses to destroy a
            // Transform component and logs an error instead.
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (b.awake)
                {
                    if (b.enabledValue && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                behaviours.Remove(b);
                if (b is MonoBehaviour m)
                {
                    StopCoroutines(m, r => true);
                    invokes.RemoveAll(i => i.target == (object)m);
                }
            }
            c.destroyed = true;
        }

        // ---- instantiating ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var added = new List<Component>();
            GameObject copy = CopyTree(source, null, map, added);
            copy.name = source.name + "(Clone)";
            foreach (Component c in added) Remap((Component)map[c], c, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Component c in added)
            {
                var clone = (Component)map[c];
                Fill(clone);
                if (clone is Behaviour b && !b.destroyed && clone.gameObject.activeInHierarchy) Wake(b);
            }
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> added)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfValue = source.activeSelfValue;
            map[source] = go;
            map[source.transform] = go.transform;
            Transform t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (parent != null)
            {
                t.parentValue = parent;
                parent.children.Add(t);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.attachedTo = go;
                if (c is Behaviour b)
                {
                    ((Behaviour)clone).enabledValue = b.enabledValue;
                    behaviours.Add((Behaviour)clone);
                }
                go.components.Add(clone);
                map[c] = clone;
                added.Add(c);
            }
            foreach (Transform child in source.transform.children)
                if (!child.destroyed) CopyTree(child.gameObject, t, map, added);
            return go;
        }

        private static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(MapValue(e, map));
                return copy;
            }
            return v;
        }

        /// <summary>Copies the serialized fields; references inside the copied tree point to the copies.</summary>
        private static void Remap(Component clone, Component source, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
                if (Serialized(f) || (!IsGameType(f.DeclaringType) && !f.IsStatic && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)))
                    f.SetValue(clone, MapValue(f.GetValue(source), map));
        }

        internal static GameObject FindActive(string path)
        {
            // A leading '/' is trimmed, so "/a" matches an active "a" at any depth. In Unity a
            // leading '/' matches only a root object.
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match) return go;
            }
            return null;
        }
    }
}
