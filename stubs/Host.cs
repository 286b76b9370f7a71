// The stand-in's own host API, not the engine's: the console start and the tests drive the scene through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace StandIn
{
    public static class Host
    {
        /// <summary>Where the log lines go (audio, quit, Debug.Log).</summary>
        public static TextWriter Out = Console.Out;

        public static bool QuitRequested { get; internal set; }

        /// <summary>What the scripts threw; each is also written to standard error.</summary>
        public static IReadOnlyList<Exception> Errors { get { return Scene.Errors; } }

        /// <summary>Records what a script threw outside the frame, as the frame records its own.</summary>
        public static void Report(Exception e) { Scene.Report(e); }

        /// <summary>A fresh scene: every object gone, time at 0, input clear, the random sequence seeded, prefs read from the file (or empty).</summary>
        public static void NewScene(int seed = 1, string prefsFile = null)
        {
            Scene.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.EndFrame();
            Input.sMouseHeld = false;
            Input.mousePosition = Vector3.zero;
            QuitRequested = false;
            UnityEngine.Random.InitState(seed);
            PlayerPrefs.Load(prefsFile);
        }

        /// <summary>A template object: it and its children never run scripts until copied or loaded.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name) { m_Prefab = true }; }

        /// <summary>Puts a template hierarchy into the scene as it is, and wakes its scripts.</summary>
        public static void Load(GameObject root) { Scene.Load(root); }

        /// <summary>One frame of dt seconds.</summary>
        public static void Step(float dt) { Scene.Step(dt); }

        public static void SetMouse(Vector3 position) { Input.mousePosition = position; }

        /// <summary>The mouse button goes down (or up) in the coming frame.</summary>
        public static void MouseButton(bool down)
        {
            if (down)
                Input.sMouseDown = true;
            else
                Input.sMouseUp = true;
            Input.sMouseHeld = down;
        }

        public static void PressKey(KeyCode key) { Input.sKeysDown.Add(key); }

        /// <summary>Every object in the scene, active or not.</summary>
        public static IEnumerable<GameObject> Objects() { return Scene.AllObjects(); }

        /// <summary>An object of the scene by name or path, active or not: the active one first, then the newest.</summary>
        public static GameObject Find(string name)
        {
            return Objects().Reverse().Where(g => g.name == name || PathOf(g) == name || PathOf(g).EndsWith("/" + name))
                .OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        public static string PathOf(GameObject go)
        {
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }
    }
}
