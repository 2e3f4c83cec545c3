// Stand-in for the Unity engine's player loop and static services (UnityEngine): frames of 1/60 s, the scripts' messages called by name, box triggers, Invoke, coroutines, destroys and scene loading from the list that the host gives.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Frame = 1 / 60f;
		public static readonly List<GameObject> Objects = new List<GameObject>();
		/// <summary>The build's scene list, filled by the host: each scene's name and what builds its objects.</summary>
		public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
		public static readonly List<string> Lines = new List<string>();
		public static bool Echo, Quit;
		internal static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float until)> routines = new List<(MonoBehaviour, IEnumerator, int, float)>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly HashSet<string> errors = new HashSet<string>();
		static int frame, pending = -1;
		internal static int level;

		public static void Print(string line)
		{
			Lines.Add(line);
			if (Echo)
				Console.WriteLine(line);
		}

		/// <summary>
		/// Starts a run: time, sign-in and ads as on a fresh start, then the named scene's first frame.
		/// </summary>
		public static void Begin(string scene)
		{
			Time.time = 0;
			Time.timeScale = 1;
			frame = 0;
			Quit = AudioListener.pause = false;
			Lines.Clear();
			Social.Reset();
			admob.Admob.instance = null;
			Application.LoadLevel(scene);
			Step();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)MathF.Round(seconds / Frame); i > 0 && !Quit; i--)
				Step();
		}

		public static void Press(KeyCode key)
		{
			Input.held.Add(key);
			Step();
			Input.held.Clear();
		}

		/// <summary>
		/// One frame: a scene load that was asked for, then the scripts' messages, physics, due
		/// Invokes, coroutines and destroys.
		/// </summary>
		public static void Step()
		{
			if (pending >= 0)
				Open();
			frame++;
			Time.deltaTime = Frame * Time.timeScale;
			Time.time += Time.deltaTime;
			Pass(b => !b.awoken, b =>
			{
				b.awoken = true;
				Call(b, "Awake");
			});
			Pass(b => b.enabled && !b.started, b =>
			{
				b.started = true;
				Call(b, "Start");
			});
			Physics();
			Pass(b => b.enabled && b.started, b =>
			{
				Call(b, "FixedUpdate");
				Call(b, "Update");
			});
			foreach (var i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
			{
				invokes.Remove(i);
				if (!i.target.gameObject.destroyed)
					Call(i.target, i.method);
			}
			foreach (var r in routines.ToList())
			{
				if (!r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (frame >= r.frame && Time.time >= r.until)
				{
					routines.Remove(r);
					Advance(r.owner, r.routine);
				}
			}
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				d.obj.destroyed = true;
				if (d.obj is GameObject go)
					Objects.Remove(go);
				else if (d.obj is Component c)
					c.gameObject.components.Remove(c);
			}
		}

		/// <summary>
		/// Calls a script's method by name, private ones too; an exception is logged once a scene
		/// and the frame goes on. A method that returns IEnumerator runs as a coroutine.
		/// </summary>
		public static void Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				if (m?.Invoke(target, m.GetParameters().Length == 0 ? null : args) is IEnumerator routine)
					((MonoBehaviour)target).StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
			}
		}

		internal static void Advance(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					routines.Add((owner, routine, frame + 1, routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0));
			}
			catch (Exception e)
			{
				Fail(e);
			}
		}

		internal static void Destroy(Object obj, float t) => destroys.Add((obj, Time.time + t));

		internal static void Load(int index) => pending = index;

		static void Fail(Exception e)
		{
			if (errors.Add(e.GetType().Name + e.Message))
				Print($"{e.GetType().Name}: {e.Message}");
		}

		/// <summary>
		/// Unloads the scene, each script that woke getting OnDestroy, and builds the one asked for.
		/// </summary>
		static void Open()
		{
			foreach (var b in Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList())
				Call(b, "OnDestroy");
			Objects.Clear();
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			touching.Clear();
			errors.Clear();
			level = pending;
			pending = -1;
			Print("Scene " + Scenes[level].name);
			Scenes[level].build();
		}

		static void Pass(Func<MonoBehaviour, bool> ready, Action<MonoBehaviour> run)
		{
			foreach (var b in Objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()))
				if (b.gameObject.activeInHierarchy && ready(b))
					run(b);
		}

		/// <summary>
		/// Moves each body by its velocity on the axes that its constraints leave free, then tells a
		/// trigger's scripts when one of the body's boxes starts to overlap it.
		/// </summary>
		static void Physics()
		{
			foreach (var go in Objects.Where(o => o.activeInHierarchy).ToList())
			{
				var body = go.GetComponent<Rigidbody>();
				if (body == null)
					continue;
				int c = (int)body.constraints;
				Vector3 v = body.velocity * Time.deltaTime;
				go.transform.position += new Vector3((c & 2) == 0 ? v.x : 0, (c & 4) == 0 ? v.y : 0, (c & 8) == 0 ? v.z : 0);
				foreach (var box in go.components.OfType<BoxCollider>())
					foreach (var trigger in Objects.Where(o => o != go && o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(t => t.isTrigger).ToList())
					{
						Vector3 d = box.transform.position - trigger.transform.position, s = (box.size + trigger.size) / 2;
						if (MathF.Abs(d.x) >= s.x || MathF.Abs(d.y) >= s.y || MathF.Abs(d.z) >= s.z)
							touching.Remove((box, trigger));
						else if (touching.Add((box, trigger)))
							foreach (var script in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
								Call(script, "OnTriggerEnter", box);
					}
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);

		/// <summary>A key is held for one frame here, the frame it goes down.</summary>
		public static bool GetKeyDown(KeyCode key) => held.Contains(key);

		/// <summary>No virtual buttons are mapped here.</summary>
		public static bool GetButtonDown(string buttonName) => false;
	}

	/// <summary>
	/// Kept in the file that Open names (none: in memory only), rewritten on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> All = new SortedDictionary<string, int>();
		static string file;

		public static void Open(string path)
		{
			file = path;
			All.Clear();
			if (path != null && File.Exists(path))
				foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split('=')))
					All[kv[0]] = int.Parse(kv[1]);
		}

		public static int GetInt(string key) => All.TryGetValue(key, out int v) ? v : 0;

		public static void SetInt(string key, int value)
		{
			if (All.TryGetValue(key, out int old) && old == value)
				return;
			All[key] = value;
			if (file != null)
				File.WriteAllLines(file, All.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static int loadedLevel => Engine.level;
		public static string loadedLevelName => Engine.Scenes[Engine.level].name;

		public static void LoadLevel(string name) => LoadLevel(Engine.Scenes.FindIndex(s => s.name == name), name);

		public static void LoadLevel(int index) => LoadLevel(index, index.ToString());

		static void LoadLevel(int index, string name)
		{
			if (index < 0 || index >= Engine.Scenes.Count)
				Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
			else
				Engine.Load(index);
		}

		public static void Quit()
		{
			Engine.Quit = true;
			Engine.Print("Application quit");
		}

		public static void OpenURL(string url) => Engine.Print("Open URL " + url);
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message.ToString());
		public static void LogError(object message) => Engine.Print("Error: " + message);
	}
}
