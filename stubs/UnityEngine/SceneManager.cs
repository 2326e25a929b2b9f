// Stand-in for Unity's scene loading and player loop: scenes come from registered builders, frames run when the host asks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static string loadedScene;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        static string pending;

        // as in Unity, the scene is loaded on the next frame
        public static void LoadScene(string sceneName) { pending = sceneName; }
        /// <summary>
        /// Returns nothing in this stub, unlike Unity, which returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) { pending = sceneName; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            loadedScene = pending;
            pending = null;
            foreach (GameObject obj in objects.Where(o => o.transform.parent == null && o.activeInHierarchy).ToList())
                obj.Propagate(false);
            foreach (GameObject obj in objects)
            {
                obj.destroyed = true;
                obj.components.ForEach(c => c.destroyed = true);
            }
            objects = new List<GameObject>();
            building = true;
            // A scene name with no registered builder throws here, unlike Unity, which logs an
            // error and loads nothing.
            builders[loadedScene]();
            building = false;
            foreach (GameObject obj in objects.Where(o => o.transform.parent == null && o.activeSelf).ToList())
                obj.Propagate(true);
        }
    }
}

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Writable fields in this stub, unlike Unity, where deltaTime, time and frameCount are
        /// read-only properties.
        /// </summary>
        public static float deltaTime;
        public static float time;
        public static int frameCount;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;

        internal void Step()
        {
            if (!routine.MoveNext()) { PlayerLoop.coroutines.Remove(this); return; }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            // Only WaitForSeconds delays here, and anything else resumes next frame, unlike Unity,
            // where yielding a Coroutine waits until it finishes.
            resumeAt = wait == null ? 0f : Time.time + wait.seconds;
            frame = Time.frameCount;
        }
    }

    // what Unity's player loop does each frame: scene load, Start, Update, coroutines on scaled time
    public static class PlayerLoop
    {
        public const float frameTime = 0.02f;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            SceneManagement.SceneManager.LoadPending();
            Time.frameCount++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> running = SceneManagement.SceneManager.objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in running.Where(b => b.live && b.enabled && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in running.Where(b => b.live && b.enabled && b.started)) behaviour.Call("Update");
            foreach (Coroutine c in coroutines.Where(c => c.frame < Time.frameCount && Time.time >= c.resumeAt).ToList())
                if (coroutines.Contains(c)) c.Step();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void Stop(MonoBehaviour owner) { coroutines.RemoveAll(c => c.owner == owner); }
    }
}
