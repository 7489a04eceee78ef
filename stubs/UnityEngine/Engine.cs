// Stand-in for the Unity engine's core: objects and components, the frame loop on a simulated
// clock, coroutines, Application, Debug, audio and Resources. Engine is the host's side: it steps
// frames with a delta the host chooses and sends the app's pause and quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) {
      return o != null && !o.destroyed;
    }

    /// <summary>
    /// Unlike Unity, which destroys at the end of the current frame, this marks the object dead and
    /// removes it at once, so it tests false straight after the call.
    /// </summary>
    public static void Destroy(Object o) {
      if (!o) return;
      o.destroyed = true;
      if (o is GameObject go) {
        foreach (Component c in go.components) c.destroyed = true;
        Engine.objects.Remove(go);
      } else if (o is Component c) {
        c.gameObject.components.Remove(c);
      }
    }
  }

  public class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    public Transform transform { get; private set; }

    public GameObject(string name = "GameObject") {
      this.name = name;
      Engine.objects.Add(this);
      transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new() {
      T c = new T();
      c.gameObject = this;
      c.name = name;
      components.Add(c);
      // Unity sends OnEnable after Awake when a component is added to an active object; this stub
      // sends only Awake.
      Engine.Send(c, "Awake");
      return c;
    }

    public T GetComponent<T>() where T : Component {
      foreach (Component c in components) if (c is T t) return t;
      return null;
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
    public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
  }

  public class Transform : Component {
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
  }

  public class GUIElement : Component {
  }

  public class MonoBehaviour : Component {
    public Coroutine StartCoroutine(IEnumerator routine) {
      Coroutine co = new Coroutine { owner = this, routine = routine };
      Engine.Resume(co);
      return co;
    }
  }

  public class Coroutine {
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal float resumeAt;
  }

  public class WaitForSeconds {
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }

  /// <summary>The host's side of the engine: the scene's objects and the frame loop.</summary>
  public static class Engine {
    internal static readonly List<GameObject> objects = new List<GameObject>();
    static readonly HashSet<Component> started = new HashSet<Component>();
    static List<Coroutine> coroutines = new List<Coroutine>();
    static List<Action> later = new List<Action>();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

    /// <summary>Raised by Reset, so stand-ins with static state can drop it.</summary>
    public static event Action OnReset;

    /// <summary>Runs the action at the start of the next frame.</summary>
    public static void Later(Action action) {
      later.Add(action);
    }

    /// <summary>One frame: queued actions, Start and Update, due coroutines, then OnGUI.</summary>
    public static void Frame(float delta) {
      Time.deltaTime = delta;
      Time.time += delta;
      Time.frameCount++;
      List<Action> due = later;
      later = new List<Action>();
      foreach (Action a in due) a();
      foreach (Component c in Live()) {
        if (started.Add(c)) Send(c, "Start");
        if (c) Send(c, "Update");
      }
      List<Coroutine> waiting = coroutines;
      coroutines = new List<Coroutine>();
      foreach (Coroutine co in waiting) {
        if (co.resumeAt > Time.time) coroutines.Add(co);
        else Resume(co);
      }
      // Unity calls OnGUI several times a frame, once per GUI event; here it runs once per frame.
      foreach (Component c in Live()) Send(c, "OnGUI");
    }

    /// <summary>Steps frames of the given delta for the given simulated seconds.</summary>
    public static void Run(float seconds, float delta) {
      for (float t = 0; t < seconds - delta / 2; t += delta) Frame(delta);
    }

    public static void Pause(bool paused) {
      foreach (Component c in Live()) Send(c, "OnApplicationPause", paused);
    }

    public static void Quit() {
      foreach (Component c in Live()) Send(c, "OnApplicationQuit");
      Application.isPlaying = false;
    }

    /// <summary>Empties the scene and restarts the clock (for tests).</summary>
    public static void Reset() {
      foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
      started.Clear();
      coroutines.Clear();
      later.Clear();
      Time.time = Time.deltaTime = 0;
      Time.frameCount = 0;
      Application.isPlaying = true;
      Application.RegisterLogCallback(null);
      if (OnReset != null) OnReset();
    }

    static List<Component> Live() {
      List<Component> all = new List<Component>();
      foreach (GameObject go in objects.ToArray()) all.AddRange(go.components);
      return all.FindAll(c => c);
    }

    internal static void Resume(Coroutine co) {
      if (!co.owner || !co.routine.MoveNext()) return;
      WaitForSeconds wait = co.routine.Current as WaitForSeconds;
      // Any yielded value other than WaitForSeconds waits one frame here, whereas Unity waits for
      // a yielded Coroutine to finish.
      co.resumeAt = Time.time + (wait != null ? wait.seconds : 0);
      coroutines.Add(co);
    }

    internal static void Send(Component c, string message, params object[] args) {
      MethodInfo m;
      if (!methods.TryGetValue((c.GetType(), message), out m)) {
        m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        methods[(c.GetType(), message)] = m;
      }
      if (m != null) m.Invoke(c, m.GetParameters().Length == args.Length ? args : null);
    }
  }

  public static class Time {
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
    public static int frameCount { get; internal set; }
  }

  public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer, WindowsWebPlayer, OSXWebPlayer }

  public enum LogType { Error, Assert, Warning, Log, Exception }

  public static class Application {
    public delegate void LogCallback(string condition, string stackTrace, LogType type);
    internal static LogCallback logCallback;

    /// <summary>Read from the UNITY_PLATFORM setting; unset, the editor.</summary>
    public static RuntimePlatform platform {
      get {
        RuntimePlatform p;
        return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out p) ? p : RuntimePlatform.WindowsEditor;
      }
    }

    public static bool isPlaying { get; internal set; } = true;
    /// <summary>
    /// Unity caps the frame rate with this; the stub never reads it, since the host chooses when
    /// frames run.
    /// </summary>
    public static int targetFrameRate = -1;

    public static void RegisterLogCallback(LogCallback handler) {
      logCallback = handler;
    }

    public static void OpenURL(string url) {
      Console.WriteLine("OpenURL: " + url + " (nothing is opened)");
    }
  }

  public static class Debug {
    public static void Log(object message) {
      Console.WriteLine(message);
      if (Application.logCallback != null) Application.logCallback(message + "", new System.Diagnostics.StackTrace(1).ToString(), LogType.Log);
    }
  }

  public static class SystemInfo {
    public static string deviceUniqueIdentifier { get { return "device-" + Environment.MachineName; } }
  }

  public class AudioListener : Component {
    public static float volume = 1f;
  }

  public class AudioSource : Component {
    public bool mute;
  }

  public class Material : Object {
  }

  public class TextAsset : Object {
    public string text;
  }

  /// <summary>Reads the files of the game's Resources folder, copied beside the program.</summary>
  public static class Resources {
    public static Object Load(string path) {
      string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
      string[] found = Directory.GetFiles(dir, path + ".*");
      if (found.Length == 0) return null;
      if (found[0].EndsWith(".txt")) return new TextAsset { name = path, text = File.ReadAllText(found[0]) };
      // Unity returns the asset as its own type, with .bytes, .json and .csv files also loading as
      // TextAsset; here every file but .txt gives an empty Material.
      return new Material { name = path };
    }
  }
}
