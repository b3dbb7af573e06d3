// Stand-in for the rest of the Unity engine that src/ calls: time, keys, animator, sound (written
// to standard output), UI text, scenes, quitting and saved ints. No rendering and no sound device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.FRAME;
    }

    public enum KeyCode
    {
        None,
        Space,
        Escape,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public class Event
    {
        public static Event current;

        public bool isKey;
        public KeyCode keyCode;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        internal static readonly List<Event> Events = new List<Event>();

        public static bool GetKey(KeyCode key) => _held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);

        // Host: the key goes down for the next frame.
        public static void Press(KeyCode key)
        {
            _held.Add(key);
            _down.Add(key);
            Events.Add(new Event { isKey = true, keyCode = key });
        }

        // Host: the key goes up for the next frame.
        public static void Release(KeyCode key)
        {
            _held.Remove(key);
            Events.Add(new Event { isKey = true, keyCode = key });
        }

        internal static void EndFrame()
        {
            _down.Clear();
            Events.Clear();
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Component
    {
        private Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private List<StateMachineBehaviour> _behaviours = new List<StateMachineBehaviour>();

        public void SetBool(string name, bool value) => _bools[name] = value;

        public bool GetBool(string name) => _bools.TryGetValue(name, out var value) && value;

        // Enters the state: its behaviours are told.
        public void Play(string stateName, int layer, float normalizedTime)
        {
            foreach (var behaviour in _behaviours)
            {
                behaviour.OnStateEnter(this, new AnimatorStateInfo(), layer);
            }
        }

        // Host: a behaviour of the animator's states.
        public void AddBehaviour(StateMachineBehaviour behaviour) => _behaviours.Add(behaviour);

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy._bools = new Dictionary<string, bool>(_bools);
            copy._behaviours = new List<StateMachineBehaviour>(_behaviours);
            return copy;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                Console.WriteLine("sound: " + clip.name);
            }
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);

        internal bool _visible;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SpaceAttribute : Attribute
    {
    }

    public static class Application
    {
        // Host: Quit has been called.
        public static bool QuitCalled { get; private set; }

        public static void Quit() => QuitCalled = true;
    }

    // Ints kept as key=value lines in a small text file, written at once.
    public static class PlayerPrefs
    {
        // Host: where the file is.
        public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".v1-playerprefs");

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Read().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            var values = Read();
            values[key] = value;
            File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        private static Dictionary<string, int> Read()
        {
            return File.Exists(FilePath)
                ? File.ReadAllLines(FilePath).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static string _pending;

        // Host: the scene that is loaded.
        public static string SceneName { get; private set; }

        // Host: the builder that makes the scene's objects.
        public static void Register(string sceneName, Action builder) => _builders[sceneName] = builder;

        // The scene replaces the current one at the end of the frame.
        public static void LoadScene(string sceneName) => _pending = sceneName;

        internal static void Apply()
        {
            if (_pending != null)
            {
                SceneName = _pending;
                _pending = null;
                Engine.LoadScene(_builders[SceneName]);
            }
        }
    }
}
