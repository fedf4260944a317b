// Stand-in for the Unity engine's own part, which the scripts rely on without calling it: the
// open scene, scene loading, and the frame (Start, FixedUpdate, Update, coroutines, OnGUI,
// deferred destroys, then a pending level load). The host registers the scenes and prefabs and
// runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static bool buildingPrefab;
        internal static string pendingLevel;
        static List<Coroutine> coroutines = new List<Coroutine>();
        static float time;
        static int frame;

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
            public int frame;
        }

        /// <summary>Closes the open scene and builds the one of that name.</summary>
        public static void Load(string level)
        {
            objects.Clear();
            coroutines.Clear();
            destroyed.Clear();
            pendingLevel = null;
            Application.loadedLevelName = level;
            // A name not in scenes throws KeyNotFoundException here, unlike Unity, which logs an
            // error and loads nothing.
            scenes[level]();
        }

        public static void Frame()
        {
            frame++;
            StartNew();
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            // FixedUpdate runs exactly once per frame here, and deltaTime is fixed at 0.02 s times
            // timeScale. Unity instead varies deltaTime with real time and may run FixedUpdate
            // zero or several times a frame.
            if (Time.timeScale > 0)
                Send("FixedUpdate");
            Send("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (coroutine.frame < frame && coroutine.resumeAt <= time && coroutines.Remove(coroutine))
                    Resume(coroutine);
            GUI.drawn.Clear();
            Send("OnGUI");
            GUI.clicked = null;
            foreach (GameObject gone in destroyed)
            {
                objects.Remove(gone);
                foreach (Transform child in gone.transform.Descendants())
                    objects.Remove(child.gameObject);
            }
            destroyed.Clear();
            coroutines.RemoveAll(c => !objects.Contains(c.owner.gameObject));
            if (pendingLevel != null)
                Load(pendingLevel);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>Start runs once for each new script of an active object, before its first update.</summary>
        static void StartNew()
        {
            for (bool any = true; any; )
            {
                any = false;
                foreach (MonoBehaviour script in Scripts())
                    if (!script.started)
                    {
                        script.started = any = true;
                        Call(script, "Start");
                    }
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject obj in objects.ToArray())
                if (obj.activeInHierarchy)
                    foreach (Component component in obj.components)
                        if (component is MonoBehaviour)
                            scripts.Add((MonoBehaviour)component);
            return scripts;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour script in Scripts())
                if (script.started && script.gameObject.activeInHierarchy)
                    Call(script, message);
        }

        /// <summary>Calls the named method if the script has it; one that returns IEnumerator runs as a coroutine.</summary>
        internal static void Call(Component target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            // A missing method, or one with a different parameter count, is skipped silently, so a
            // SendMessage that nothing receives does nothing. Unity's SendMessage by default logs
            // an error in that case.
            if (info == null || info.GetParameters().Length != args.Length)
                return;
            object result = info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (result is IEnumerator)
                ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
        }

        internal static void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
                return;
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = time + (wait == null ? 0 : wait.seconds);
            coroutine.frame = frame;
            coroutines.Add(coroutine);
        }
    }
}
