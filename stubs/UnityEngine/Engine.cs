// Stand-in for the Unity engine (not Unity): the world of objects, the frame loop, coroutines,
// deferred destroys, scenes, prefabs and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private static List<GameObject> objects = new List<GameObject>();
        private static List<GameObject> toDestroy = new List<GameObject>();
        private static List<GameObject> building = new List<GameObject>();
        private static int buildDepth;
        private static List<Coroutine> routines = new List<Coroutine>();
        private static List<Action> later = new List<Action>();
        private static readonly Dictionary<string, Scene> scenes = new Dictionary<string, Scene>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;

        internal static int frameCount;
        internal static float time;
        internal static Scene activeScene;
        internal static UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes[name] = new Scene { name = name, buildIndex = buildIndex };
            sceneBuilders[name] = build;
        }

        // A prefab made by build; with a path, Resources.Load finds it there.
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            GameObject template = new GameObject(path, build);
            if (path != null) prefabs[path] = template;
            return template;
        }

        internal static GameObject LoadPrefab(string path)
        {
            GameObject p;
            return prefabs.TryGetValue(path, out p) ? p : null;
        }

        // Builds objects the way a scene or prefab is deserialized: every field is set before the
        // objects wake (Awake, OnEnable).
        private static GameObject Build(Func<GameObject> build)
        {
            buildDepth++;
            GameObject root;
            try { root = build(); }
            finally { buildDepth--; }
            if (buildDepth == 0)
            {
                List<GameObject> made = building;
                building = new List<GameObject>();
                foreach (GameObject go in made) go.waking = false;
                foreach (GameObject go in made)
                    if (go.activeInHierarchy && !go.destroyed)
                        foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            }
            return root;
        }

        internal static Object Clone(Object original)
        {
            GameObject go = original as GameObject;
            // Unity's Instantiate copies any object or component. This stub throws for anything
            // that is not a prefab made by Prefab, and it runs the prefab's build function again
            // instead of copying the template's current state.
            if (go == null || go.prefab == null) throw new NotSupportedException("Only prefabs are instantiated here.");
            return Build(go.prefab);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (buildDepth > 0)
            {
                go.waking = true;
                building.Add(go);
            }
        }

        // The object and its descendants, depth first; null walks every root of the world.
        internal static IEnumerable<GameObject> Hierarchy(GameObject top)
        {
            List<GameObject> roots = top != null ? new List<GameObject> { top } : objects.Where(o => ReferenceEquals(o.transform.parent, null)).ToList();
            foreach (GameObject root in roots)
            {
                yield return root;
                foreach (Transform child in root.transform.children.ToList())
                    foreach (GameObject go in Hierarchy(child.gameObject)) yield return go;
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.gameObject.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject top, bool nowActive)
        {
            List<GameObject> changed = Hierarchy(top).Where(go => !go.waking && go.activeInHierarchy == nowActive).ToList();
            if (!nowActive) Disable(changed);
            else
                foreach (GameObject go in changed)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
        }

        private static void Disable(List<GameObject> gos)
        {
            foreach (GameObject go in gos)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
        }

        internal static void Destroy(Object obj)
        {
            // Passing a component here destroys its whole GameObject. Unity's Destroy on a
            // component removes only that component.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go == null || go.destroyed || go.pendingDestroy) return;
            go.pendingDestroy = true;
            toDestroy.Add(go);
        }

        private static void DestroyNow(GameObject top)
        {
            if (top.destroyed) return;
            List<GameObject> all = Hierarchy(top).ToList();
            Disable(all.Where(go => go.activeInHierarchy).ToList());
            foreach (GameObject go in all)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (mb.awoken) Send(mb, "OnDestroy");
            foreach (GameObject go in all)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            if (top.transform.parent != null) top.transform.parent.children.Remove(top.transform);
        }

        // Calls a message found by reflection on the most derived class first, any access; an
        // exception is logged and the game goes on, as in Unity.
        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMessage(mb.GetType(), message);
            if (m == null) return;
            try
            {
                if (m.Invoke(mb, null) is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            MethodInfo found;
            if (messages.TryGetValue((type, message), out found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
            messages[(type, message)] = found;
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Step(c)) routines.Add(c);
            return c;
        }

        // Runs the routine to its next yield; false once it has ended.
        private static bool Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            c.frame = frameCount;
            // Only WaitForSeconds sets a delay in this stub. Any other yielded value resumes the
            // routine on the next frame, including a Coroutine returned by StartCoroutine. Unity
            // instead waits for a yielded Coroutine to finish.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = wait != null ? time + wait.seconds : 0f;
            return true;
        }

        internal static void Later(Action action) { later.Add(action); }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(o => ReferenceEquals(o.transform.parent, null) && !o.keep).ToList()) DestroyNow(go);
            activeScene = scenes[name];
            Build(() => { sceneBuilders[name](); return null; });
            if (sceneLoaded == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try { handler(activeScene, LoadSceneMode.Single); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Hierarchy(null).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        private static bool Running(MonoBehaviour mb)
        {
            return !mb.gameObject.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        public static void Frame()
        {
            List<Action> due = later;
            later = new List<Action>();
            foreach (Action a in due)
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started || !mb.awoken || mb.gameObject.pendingDestroy || !Running(mb)) continue;
                mb.started = true;
                Send(mb, "Start");
            }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Running(mb)) Send(mb, "Update");
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Running(mb)) Send(mb, "LateUpdate");
            // Coroutines step here after LateUpdate. Unity resumes routines that yielded null or
            // WaitForSeconds after Update and before LateUpdate.
            foreach (Coroutine c in routines.ToList())
            {
                if (c.owner.gameObject.destroyed || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (c.frame < frameCount && time >= c.resumeAt && !Step(c)) routines.Remove(c);
            }
            List<GameObject> doomed = toDestroy;
            toDestroy = new List<GameObject>();
            foreach (GameObject go in doomed) DestroyNow(go);
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            frameCount++;
            time += Time.deltaTime;
        }

        public static void RunSeconds(float seconds)
        {
            for (float t = 0; t < seconds; t += Time.deltaTime) Frame();
        }

        // A clean world: every object destroyed, no scene, nothing pending.
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => ReferenceEquals(o.transform.parent, null)).ToList()) DestroyNow(go);
            objects = new List<GameObject>();
            toDestroy = new List<GameObject>();
            routines = new List<Coroutine>();
            later = new List<Action>();
            pendingScene = null;
            sceneLoaded = null;
            activeScene = default(Scene);
            Advertisements.Advertisement.Reset();
            PlayerPrefs.Reset();
        }

        // What a player sees: active, not scaled to zero, on the screen and not transparent.
        public static bool Shown(GameObject go)
        {
            if (!go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.localScale.x == 0f || t.localScale.y == 0f) return false;
            Vector3 p = go.transform.position;
            if (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) return false;
            UI.Graphic g = go.GetComponent<UI.Graphic>();
            return g == null || g.color.a > 0f;
        }

        public static IEnumerable<GameObject> World() { return Hierarchy(null); }
    }
}
