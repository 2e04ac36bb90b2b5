// Stand-in for the Unity engine's player loop: the scene's objects, Awake/Start/Update, scaled
// time with Invoke and coroutines, SendMessage, and loading scenes that the host builds in code.
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
			public float repeat;
		}

		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		public const float step = 0.02f;
		public static double now;
		public static List<GameObject> all = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		public static Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static string[] scenes = new string[0];
		public static Action<string> build;
		public static string scene, pending;
		public static bool quit;

		/// <summary>Puts every static of the game back as a new run has it, as Unity's domain reload does.</summary>
		public static void Reset()
		{
			Type[] types = typeof(Engine).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !t.Name.Contains('<')).ToArray();
			foreach (Type t in types)
				foreach (FieldInfo f in t.GetFields(Any & ~BindingFlags.Instance).Where(f => !f.IsLiteral && !f.IsInitOnly))
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			foreach (Type t in types.Where(t => t.TypeInitializer != null))
			{
				DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = init.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				init.Invoke(null, null);
			}
		}

		public static IEnumerable<GameObject> Live() => all.Where(g => g.activeInHierarchy);

		/// <summary>Takes an object and its children out of the scene: a prefab, an asset.</summary>
		public static GameObject Asset(GameObject g)
		{
			all.Remove(g);
			foreach (Transform child in g.transform) Asset(child.gameObject);
			return g;
		}

		public static void Load(string name)
		{
			foreach (GameObject g in all.ToList())
				if (!g.transform.root.gameObject.kept) Kill(g);
			scene = name;
			build(name);
			AwakeAll();
		}

		public static void AwakeAll()
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
			{
				b.awoken = true;
				Call(b, "Awake", null, true);
			}
		}

		/// <summary>
		/// Every frame here is a fixed 0.02 s of scaled time with no rendering, physics or
		/// FixedUpdate, whereas Unity's frames vary in length. Collisions and triggers arrive only
		/// through host commands.
		/// </summary>
		public static void Frame()
		{
			now += step * Time.timeScale;
			AwakeAll();
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start", null, true);
			}
			foreach (MonoBehaviour b in Behaviours()) Call(b, "Update", null, true);
			foreach (Timer t in timers.ToList().Where(t => t.due <= now + 1e-6 && timers.Contains(t)))
			{
				if (!t.owner) timers.Remove(t);
				else if (t.routine != null) { timers.Remove(t); Step(t); }
				else
				{
					if (t.repeat < 0) timers.Remove(t); else t.due += t.repeat;
					Call(t.owner, t.method, null);
				}
			}
			keys.Clear();
			if (pending != null)
			{
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		static List<MonoBehaviour> Behaviours() =>
			Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b).ToList();

		internal static void Step(Timer t)
		{
			try
			{
				if (!t.routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				LogException(e);
				return;
			}
			// Any yielded value other than WaitForSeconds resumes on the next frame. In Unity a
			// yielded WWW waits for its download; this WWW has already finished when it is
			// constructed.
			t.due = now + (t.routine.Current is WaitForSeconds w ? w.seconds : 0);
			timers.Add(t);
		}

		public static object Call(object target, string methodName, object value, bool optional = false)
		{
			MethodInfo m = target.GetType().GetMethods(Any).FirstOrDefault(x => x.Name == methodName);
			if (m == null)
			{
				if (!optional) Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
				return null;
			}
			return Run(m, target, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		/// <summary>Calls a script; what it throws is logged, as Unity logs it, and the game goes on.</summary>
		public static object Run(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0]);

		public static void Send(GameObject g, string methodName, object value, bool requireReceiver = false)
		{
			bool received = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (!b.GetType().GetMethods(Any).Any(x => x.Name == methodName)) continue;
				received = true;
				Call(b, methodName, value);
			}
			if (!received && requireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal static GameObject Clone(GameObject original)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.rotation = original.transform.rotation;
			// Components are copied member by member, so a field that pointed at an object inside
			// the original still points there. Unity's Instantiate redirects such references to
			// the matching objects of the copy.
			foreach (Component c in original.components.Where(c => c is not Transform)) copy.components.Add(c.CopyTo(copy));
			foreach (Transform child in original.transform) Clone(child.gameObject).transform.Attach(copy.transform);
			return copy;
		}

		internal static void Kill(GameObject g)
		{
			g.destroyed = true;
			all.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform) Kill(child.gameObject);
		}

		/// <summary>New lists in a new component's list fields: copies of the original's, or empty ones for public nulls.</summary>
		internal static void FreshLists(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if (!f.FieldType.IsGenericType || f.FieldType.GetGenericTypeDefinition() != typeof(List<>)) continue;
				object old = f.GetValue(c);
				if (old != null) f.SetValue(c, Activator.CreateInstance(f.FieldType, old));
				else if (f.IsPublic) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}
	}
}
