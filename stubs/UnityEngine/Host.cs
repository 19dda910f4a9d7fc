// Not Unity's API: the host side of the engine stand-in, with which the example and the tests do
// Unity's part: build a scene's objects in code, register scenes by name and index, step frames,
// hold and release keys and buttons, move the mouse, type and click GUI buttons, and read what the
// frame drew, what was printed, the errors and whether the game quit. It also holds the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		sealed class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public float resumeAt;
			public int startFrame;
			public Coroutine handle = new Coroutine();
		}

		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static string pendingLevel, typed = "", clicked;
		static int frame;

		// What the last frame's OnGUI drew: texts, and textures by name.
		public static readonly List<string> Drawn = new List<string>();
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static bool Quit;
		public static string DataPath = AppContext.BaseDirectory + "Data";

		// Empties the world and the engine's state, for a new run.
		public static void Reset()
		{
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			destroyQueue.Clear();
			routines.Clear();
			scenes.Clear();
			Drawn.Clear();
			Log.Clear();
			Errors.Clear();
			Input.held.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Input.mouse = Vector3.zero;
			Physics.Forget();
			PlayerPrefs.Forget();
			Quit = false;
			Application.loadedLevelName = null;
			pendingLevel = clicked = null;
			typed = "";
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1;
			GUI.color = Color.white;
		}

		// Registers the scene under its name, in place of one registered before.
		public static void AddScene(string name, Action build)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0) scenes.Add((name, build));
			else scenes[index] = (name, build);
		}

		internal static string SceneName(int index) => index < scenes.Count ? scenes[index].name : null;

		// A prefab: an object outside the scene, for the scripts to instantiate.
		public static GameObject Prefab(string name, params Type[] components)
		{
			GameObject prefab = new GameObject(name, true);
			foreach (Type t in components) prefab.AddComponent(t);
			return prefab;
		}

		public static void Press(string key)
		{
			Input.held.Add(key);
			Input.down.Add(key);
		}

		public static void Release(string key)
		{
			Input.held.Remove(key);
			Input.up.Add(key);
		}

		public static void MoveMouse(float x, float y) => Input.mouse = new Vector3(x, y, 0);
		public static void TypeText(string text) => typed += text;
		public static void Click(string buttonText) => clicked = buttonText;
		public static bool Shows(string text) => Drawn.Any(d => d.Contains(text));

		internal static void Print(string message) => Log.Add(message);

		internal static void Error(string message)
		{
			Errors.Add(message);
			Console.Error.WriteLine(message);
		}

		// Destroys every object not kept by DontDestroyOnLoad, builds the scene, then sends OnLevelWasLoaded.
		public static void LoadLevel(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0)
			{
				Error("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject o in objects.ToList()) if (!Root(o).kept) Remove(o);
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			scenes[index].build();
			foreach (GameObject o in objects.ToList()) if (o.live) Send(o, "OnLevelWasLoaded", index);
		}

		static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);

		// Steps frames of 1/60 s for the given seconds.
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-6f; t += 1 / 60f) Step();
		}

		// One frame: Start, the physics step and its contact messages, Update, coroutines, LateUpdate,
		// OnGUI, destroys and a pending LoadLevel.
		public static void Step(float seconds = 1 / 60f)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			StartScripts();
			Physics.Step(Time.deltaTime);
			StartScripts();
			Call("Update");
			foreach (Routine r in routines.ToList())
				if (r.startFrame < frame && r.owner && Ready(r)) Advance(r);
			routines.RemoveAll(r => r.handle.done || !r.owner);
			Call("LateUpdate");
			Drawn.Clear();
			Call("OnGUI");
			typed = "";
			clicked = null;
			foreach (AudioSource a in Scripts().OfType<AudioSource>()) a.Advance(seconds);
			foreach (Object o in destroyQueue.ToList())
			{
				if (o is GameObject g) Remove(g);
				else if (o is Component c) { c.destroyed = true; c.owner.components.Remove(c); }
			}
			destroyQueue.Clear();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
			Input.down.Clear();
			Input.up.Clear();
		}

		static void Remove(GameObject o)
		{
			foreach (Transform child in o.transform.children.ToList()) Remove(child.gameObject);
			o.destroyed = true;
			foreach (Component c in o.components) c.destroyed = true;
			o.transform.parent = null;
			objects.Remove(o);
		}

		static IEnumerable<Component> Scripts() => objects.ToList().Where(o => o.live).SelectMany(o => o.components.ToList());

		static void StartScripts()
		{
			foreach (MonoBehaviour b in Scripts().OfType<MonoBehaviour>().Where(b => b.awoken && !b.started && b.enabled))
			{
				b.started = true;
				if (Invoke(b, "Start", null) is IEnumerator routine) StartCoroutine(b, routine);
			}
		}

		static void Call(string method)
		{
			foreach (MonoBehaviour b in Scripts().OfType<MonoBehaviour>().Where(b => b.started && b.enabled))
				if (!b.destroyed && b.gameObject.live) Invoke(b, method, null);
		}

		internal static void Awake(Component c)
		{
			if (c.awoken || c is not MonoBehaviour) return;
			c.awoken = true;
			Invoke(c, "Awake", null);
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out MethodInfo[] found))
				methods[(t, name)] = found = t.GetMethods(AnyInstance).Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
			return found;
		}

		// Calls the method on the script with the value, or with none where it takes none; an
		// exception is printed and recorded, and the caller goes on.
		static object Invoke(Component c, string name, object value)
		{
			MethodInfo[] found = Methods(c.GetType(), name);
			MethodInfo m = found.FirstOrDefault(f => f.GetParameters().Length == 1 && value != null && f.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				?? found.FirstOrDefault(f => f.GetParameters().Length == 0)
				?? found.FirstOrDefault(f => value == null && !f.GetParameters()[0].ParameterType.IsValueType);
			if (m == null) return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException.GetType().Name + " in " + c.GetType().Name + "." + name + ": " + e.InnerException.Message);
				return null;
			}
		}

		// SendMessage: calls the method on every script of the object, public or not; one that
		// returns IEnumerator is started as a coroutine. Tells whether any script took it.
		internal static bool Send(GameObject o, string name, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
			{
				if (Methods(b.GetType(), name).Length == 0) continue;
				received = true;
				if (Invoke(b, name, value) is IEnumerator routine) StartCoroutine(b, routine);
			}
			return received;
		}

		// Coroutines run to their first yield at once.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, startFrame = frame };
			r.stack.Push(routine);
			Advance(r);
			if (!r.handle.done) routines.Add(r);
			return r.handle;
		}

		static bool Ready(Routine r)
		{
			switch (r.wait)
			{
				case WaitForSeconds _: return Time.time >= r.resumeAt;
				case WWW w: w.Wait(); return true;
				default: return true;
			}
		}

		static void Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				try
				{
					if (!top.MoveNext()) { r.stack.Pop(); continue; }
				}
				catch (Exception e)
				{
					Error(e.GetType().Name + " in coroutine of " + r.owner.GetType().Name + ": " + e.Message);
					break;
				}
				if (top.Current is IEnumerator inner) { r.stack.Push(inner); continue; }
				r.wait = top.Current;
				if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
				return;
			}
			r.handle.done = true;
		}

		// Unity's serializer fills a script's unset public strings, arrays and serializable classes.
		internal static void SetSerializedDefaults(Component c)
		{
			if (c is not MonoBehaviour) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) != null) continue;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, System.Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsDefined(typeof(SerializableAttribute), false) && t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		// Copies the object with its children and every component's fields; references inside the
		// copied tree point at the copies. Then Awake on active copies.
		internal static GameObject Instantiate(GameObject original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, copies);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies)
				if (pair.Key is Component from && from is not Transform)
					for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
						{
							object value = f.GetValue(from);
							f.SetValue(pair.Value, value is Object o && copies.TryGetValue(o, out Object mapped) ? mapped : value);
						}
			foreach (GameObject o in copies.Values.OfType<GameObject>().ToList())
				if (o.live) foreach (Component c in o.components.ToList()) Awake(c);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => c is not Transform))
			{
				Component made = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(made);
				copies[c] = made;
			}
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, copies).transform.parent = copy.transform;
			return copy;
		}
	}
}
