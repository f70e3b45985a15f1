// Stand-in for the Unity engine: game objects and components (AddComponent runs Awake),
// coroutines, input, time, maths types and IMGUI labels. PlayerLoop.Step runs one frame:
// Update, coroutines, then OnGUI, whose labels GUI.Drawn records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Il2CppInterop.Runtime.InteropTypes;

namespace UnityEngine
{
    public class Object : Il2CppObjectBase
    {
        public string name = "";

        public static void DontDestroyOnLoad(Object target)
        {
            if ((target as GameObject ?? (target as Component)?.gameObject) is GameObject go) go.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> Live = new();
        internal readonly List<Component> components = new();
        internal bool keepOnLoad;

        public GameObject() => Live.Add(this);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            PlayerLoop.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>Every live component of type T, for the example and tests.</summary>
        public static T[] FindAll<T>() where T : Component => Live.SelectMany(go => go.components).OfType<T>().ToArray();
    }

    public class Component : Object
    {
        /// <summary>A plug-in's component can be made, by AddComponent or new, only once its type is registered in Il2Cpp.</summary>
        public Component()
        {
            if (GetType().Assembly != typeof(Component).Assembly && !Il2CppInterop.Runtime.Injection.ClassInjector.IsRegistered(GetType()))
                throw new InvalidOperationException(GetType().Name + " is not registered in Il2Cpp");
        }

        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        public void StopCoroutine(Coroutine routine) => Coroutine.Running.Remove(routine);
    }

    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> Running = new();
        private readonly IEnumerator _routine;
        internal readonly MonoBehaviour Owner;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        /// <summary>Runs to the first yield at once, as Unity does.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            Running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal void Step()
        {
            if (!_routine.MoveNext()) Running.Remove(this);
        }
    }

    /// <summary>Stand-in's own frame driver, called by the example and the tests.</summary>
    public static class PlayerLoop
    {
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (var behaviour in GameObject.FindAll<MonoBehaviour>()) Send(behaviour, "Update");
            foreach (var coroutine in Coroutine.Running.ToArray())
                if (Coroutine.Running.Contains(coroutine)) coroutine.Step();
            GUI.Drawn.Clear();
            foreach (var behaviour in GameObject.FindAll<MonoBehaviour>()) Send(behaviour, "OnGUI");
            Input.EndFrame();
        }

        /// <summary>Destroys every game object not kept by DontDestroyOnLoad, with its coroutines.</summary>
        public static void LoadScene()
        {
            foreach (var go in GameObject.Live.Where(go => !go.keepOnLoad).ToArray())
            {
                GameObject.Live.Remove(go);
                Coroutine.Running.RemoveAll(c => c.Owner.gameObject == go);
                foreach (var component in go.components) Send(component, "OnDestroy");
            }
        }

        internal static void Send(Component component, string message)
            => component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_held = new(), s_down = new(), s_up = new();

        /// <summary>Stand-in's own: presses or releases a key; down/up read true until the frame ends.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held ? s_held.Add(key) : s_held.Remove(key)) (held ? s_down : s_up).Add(key);
        }

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);

        internal static void EndFrame()
        {
            s_down.Clear();
            s_up.Clear();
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

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    /// <summary>Named by DamagePatch's using alias only.</summary>
    public static class Random
    {
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class GUI
    {
        /// <summary>Stand-in's own: the labels drawn in the last frame's OnGUI.</summary>
        public static List<(Rect rect, string text)> Drawn { get; } = new();

        public static void Label(Rect position, string text) => Drawn.Add((position, text));
    }
}
