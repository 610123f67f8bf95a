// Plain stand-in of the Unity engine, which cannot run here: not the engine, only the members that the
// game's scripts in src/ and the example call, and the engine's own part of running scripts (Engine):
// components on objects, a frame step that runs Start and Update, messages by method name, and one line
// written out for each thing that leaves the screen. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies a GameObject with its components into the scene.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = position;
            foreach (var c in source.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            Engine.say("spawn " + copy.name + " at " + position);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public bool active = true;
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName)
        {
            if (!Engine.send(this, methodName)) Engine.say("no receiver for " + methodName + " on " + name);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;

        // Angles add up, as they do for turns about one axis at a time.
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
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

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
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

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    // Nothing here turns a spawned object, so a rotation carries no values.
    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public enum Space { World }

    public class Texture2D : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.say("sound " + clip.name);
        }
    }

    public class GUITexture : Behaviour
    {
        public Texture2D texture;
        public Rect pixelInset;

        public bool HitTest(Vector2 screenPosition)
        {
            return pixelInset.Contains(screenPosition);
        }
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    // Clips by name with the length in seconds that the scene gives each.
    public class Animation : Behaviour
    {
        public Dictionary<string, float> clips = new Dictionary<string, float>();
        string playing;
        float end;

        public void Play(string animation)
        {
            playing = animation;
            end = Time.time + clips[animation];
        }

        public bool IsPlaying(string name)
        {
            return playing == name && Time.time < end;
        }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum TouchPhase { Began, Ended }

    public enum KeyCode { Escape }

    // The host sets what is touched and pressed during a frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static List<KeyCode> keys_down = new List<KeyCode>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys_down.Contains(key);
        }
    }

    // Ints by key. Where PLAYERPREFS_FILE names a file they are read from it at start and written to it,
    // as key=value lines, on each change; else they stay in memory.
    public static class PlayerPrefs
    {
        public static Dictionary<string, int> ints = new Dictionary<string, int>();
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");

        static PlayerPrefs()
        {
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
                foreach (var line in File.ReadAllLines(file))
                {
                    var kv = line.Split('=');
                    ints[kv[0]] = int.Parse(kv[1]);
                }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            if (!string.IsNullOrEmpty(file)) File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key);
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        // The host opens the level once the frame has ended.
        public static void LoadLevel(string name)
        {
            Engine.say("load level " + name);
            Engine.level = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel("" + index);
        }

        public static void OpenURL(string url)
        {
            Engine.say("open url " + url);
        }

        public static void Quit()
        {
            Engine.say("quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.say("log " + message);
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public static class Mathf
    {
        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The engine's part of running scripts: the scene's objects, the frame step, messages, and the lines
    // that leave the screen.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static TextWriter output = Console.Out;
        public static string level;
        public static bool quit;
        static List<Routine> routines = new List<Routine>();

        class Routine
        {
            public IEnumerator steps;
            public float wake;
        }

        public static void say(string line)
        {
            output.WriteLine(line);
        }

        public static void clear()
        {
            objects.Clear();
            routines.Clear();
            level = null;
        }

        // One frame: Start once for each script that has not had it (as a coroutine where it returns
        // IEnumerator), then Update, then the coroutines whose wait is over, all in scaled time and only
        // for enabled scripts on objects that are active with their parents.
        public static void frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var s in scripts().Where(s => !s.started))
            {
                s.started = true;
                var steps = call(s, "Start") as IEnumerator;
                if (steps != null) step(new Routine { steps = steps });
            }
            foreach (var s in scripts()) call(s, "Update");
            foreach (var r in routines.Where(r => r.wake <= Time.time).ToList())
            {
                routines.Remove(r);
                step(r);
            }
        }

        static void step(Routine r)
        {
            if (!r.steps.MoveNext()) return;
            var wait = r.steps.Current as WaitForSeconds;
            r.wake = Time.time + (wait != null ? wait.seconds : 0);
            routines.Add(r);
        }

        static List<MonoBehaviour> scripts()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
        }

        static MethodInfo find(MonoBehaviour script, string method)
        {
            return script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        }

        static object call(MonoBehaviour script, string method)
        {
            var m = find(script, method);
            return m == null ? null : m.Invoke(script, null);
        }

        // Calls the method, public or not, on each script of the object; false when none has it.
        public static bool send(GameObject target, string method)
        {
            bool received = false;
            foreach (var s in target.components.OfType<MonoBehaviour>().ToList())
            {
                var m = find(s, method);
                if (m == null) continue;
                m.Invoke(s, null);
                received = true;
            }
            return received;
        }
    }
}
