// Stand-in for the Unity engine's player loop, scene loading, messages, coroutines and Instantiate.
// Not an engine name: the host (the example, or a test) registers the scenes and runs the frames
// through it, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public Behaviour owner;
			public IEnumerator body;
			public string name;
			public float resumeAt;
			public int resumeFrame;
		}

		class Call
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		static List<Routine> routines = new List<Routine>();
		static List<Call> calls = new List<Call>();
		static List<GameObject> doomed = new List<GameObject>();
		static List<string> sceneOrder = new List<string>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;
		static float gameTime, fixedTime;
		static int frame;

		public static string SceneName { get; private set; }
		public static bool QuitRequested;

		/// <summary>Runs after each fixed step's FixedUpdate: the host delivers its physics contacts here.</summary>
		public static event Action FixedStep;

		/// <summary>The scene objects that lookups see, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => g.Live); } }

		internal static int SceneIndex { get { return sceneOrder.IndexOf(SceneName); } }

		/// <summary>Registers a scene's builder; the order of registering is the build order.</summary>
		public static void AddScene(string name, Action build)
		{
			if (!builders.ContainsKey(name))
				sceneOrder.Add(name);
			builders[name] = build;
		}

		internal static void RequestLoad(string name)
		{
			pendingScene = name;
		}

		internal static void RequestLoad(int index)
		{
			pendingScene = sceneOrder[index];
		}

		/// <summary>Takes the object out of the scene: no lookup or frame sees it; Instantiate copies it.</summary>
		public static GameObject Prefab(GameObject g)
		{
			g.prefab = true;
			return g;
		}

		/// <summary>Destroys all that is not kept, builds the scene, then wakes its objects in the order they were made.</summary>
		public static void Load(string name)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.Root.kept)
					Remove(g);
			SceneName = name;
			loading = true;
			builders[name]();
			loading = false;
			foreach (GameObject g in objects.ToArray())
				g.Refresh(false);
		}

		/// <summary>Forgets every object, kept ones too, and all timing: a clean engine.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				Remove(g);
			routines.Clear();
			calls.Clear();
			doomed.Clear();
			pendingScene = null;
			gameTime = fixedTime = 0;
			Time.timeScale = 1;
			QuitRequested = false;
			Input.Clear();
		}

		/// <summary>One frame: Start, fixed steps, Update, coroutines, Invokes, then destroys and a scene load.</summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			gameTime += Time.deltaTime;
			Behaviour[] running = Running();
			foreach (Behaviour b in running)
				if (b.on && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			for (fixedTime += Time.deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f)
			{
				foreach (Behaviour b in Running())
					Send(b, "FixedUpdate");
				FixedStep?.Invoke();
			}
			foreach (Behaviour b in running)
				if (b.on && b.started)
					Send(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && r.resumeFrame <= frame && r.resumeAt <= gameTime)
					Step(r);
			foreach (Call c in calls.ToArray())
				if (c.at <= gameTime)
				{
					calls.Remove(c);
					if (c.owner.Alive)
						Send(c.owner, c.method);
				}
			foreach (GameObject g in doomed)
				Remove(g);
			doomed.Clear();
			Input.EndFrame();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
		}

		/// <summary>Tells every running script that the application quits.</summary>
		public static void Quit()
		{
			foreach (Behaviour b in Running())
				Send(b, "OnApplicationQuit");
		}

		/// <summary>Sends a message with one argument to every script on the object.</summary>
		public static void SendMessage(GameObject g, string message, object argument)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour b)
					Send(b, message, argument);
		}

		static Behaviour[] Running()
		{
			return objects.SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.on).ToArray();
		}

		/// <summary>Calls the named method, looked up on the object's own class first, then its bases.</summary>
		internal static void Send(Behaviour b, string message, params object[] arguments)
		{
			Type type = b.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethod(message, Members);
				messages[(type, message)] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(b, method.GetParameters().Length == 0 ? null : arguments);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception in " + type.Name + "." + message + ": " + e.InnerException);
			}
		}

		internal static void Destroy(GameObject g)
		{
			if (g is not null)
				doomed.Add(g);
		}

		static void Remove(GameObject g)
		{
			if (g.destroyed)
				return;
			foreach (Transform child in g.transform.children.ToArray())
				Remove(child.gameObject);
			g.destroyed = true;
			objects.Remove(g);
			g.transform.parent?.children.Remove(g.transform);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			calls.Add(new Call { owner = owner, method = method, at = gameTime + time });
		}

		/// <summary>Runs to the first yield at once; the name is the iterator method's, for StopCoroutine.</summary>
		internal static void StartRoutine(Behaviour owner, IEnumerator body)
		{
			string type = body.GetType().Name;
			Routine r = new Routine { owner = owner, body = body, name = type.Substring(1, Math.Max(0, type.IndexOf('>') - 1)) };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.owner.Alive || !r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			r.resumeAt = gameTime + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			r.resumeFrame = frame + 1;
		}

		internal static void StopRoutines(Behaviour owner, string name)
		{
			routines.RemoveAll(r => ReferenceEquals(r.owner, owner) && (name == null || r.name == name));
		}

		/// <summary>
		/// Copies the hierarchy with its components. Fields that point into the original's hierarchy,
		/// also inside arrays, lists, serializable objects and the scene's button wiring, point into
		/// the copy; others stay shared.
		/// </summary>
		internal static GameObject Instantiate(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = loading;
			loading = true;
			GameObject copy = Copy(original, map);
			foreach (object o in map.Values.ToArray())
				RemapFields(o, map);
			copy.transform.parentTransform = null;
			copy.prefab = false;
			copy.name = original.name + "(Clone)";
			loading = wasLoading;
			copy.Refresh(true);
			return copy;
		}

		static GameObject Copy(GameObject g, Dictionary<object, object> map)
		{
			GameObject copy = (GameObject)memberwiseClone.Invoke(g, null);
			map[g] = copy;
			objects.Add(copy);
			foreach (Component c in g.components)
			{
				Component k = (Component)memberwiseClone.Invoke(c, null);
				if (k is Behaviour b)
					b.on = b.awoken = b.started = false;
				map[c] = k;
			}
			foreach (Transform child in g.transform.children)
				Copy(child.gameObject, map);
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			if (map.TryGetValue(value, out object mapped))
				return mapped;
			if (value is Object)
				return value;
			Type type = value.GetType();
			if (value is Delegate d)
			{
				object target = Remap(d.Target, map);
				return target == d.Target ? d : Delegate.CreateDelegate(type, target, d.Method);
			}
			object copy;
			if (value is Array array)
				copy = array.Clone();
			else if (value is IList && type.IsGenericType)
				copy = Activator.CreateInstance(type, value);
			else if ((type.Attributes & TypeAttributes.Serializable) != 0 || type.IsDefined(typeof(CompilerGeneratedAttribute), false))
				copy = memberwiseClone.Invoke(value, null);
			else
				return value;
			map[value] = copy;
			if (copy is IList list)
				for (int i = 0; i < list.Count; i++)
					list[i] = Remap(list[i], map);
			else
				RemapFields(copy, map);
			return copy;
		}

		static void RemapFields(object o, Dictionary<object, object> map)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Members))
					if (!f.FieldType.IsValueType)
						f.SetValue(o, Remap(f.GetValue(o), map));
		}
	}
}
