// Stand-in for the Unity engine's scripting API (UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement): only the members that the game's scripts call. It is not Unity:
// nothing is drawn, simulated or heard. Engine.cs beside it runs the frames.
using System.Collections;
using System.Text;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get => _name; set => _name = value; }

		static bool Alive(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		/// <summary>
		/// Only GameObject originals work here, since a component passed in fails the cast. Unity's
		/// Instantiate also clones a component's object and returns the copy's component.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Engine.Clone((GameObject)(object)original);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.AwakeAll();
			return (T)(object)copy;
		}

		/// <summary>
		/// Destruction takes effect at once here, so the object tests false right away; Unity
		/// destroys it at the end of the current frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is GameObject g)
			{
				g.transform.Attach(null);
				Engine.Kill(g);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.all.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here, and Awake waits for the next AwakeAll. Unity also calls
		/// OnEnable or OnDisable in this call, and Awake on first activation.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			Engine.FreshLists(c);
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value, true);
		/// <summary>
		/// This matches the exact name only; Unity's Find also takes a hierarchy path with slashes.
		/// </summary>
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal Component CopyTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.awoken = c.started = false;
			Engine.FreshLists(c);
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.now + time, repeat = repeatRate });
		public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
		public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Timer { owner = this, routine = routine });
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		public Quaternion rotation;

		public Vector3 position
		{
			// This adds the parents' positions only; Unity's world position also applies the
			// parents' rotation and scale.
			get => _parent is null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent is null ? value : value - _parent.position;
		}

		public Transform parent
		{
			get => _parent;
			set { Vector3 p = position; Attach(value); position = p; }
		}

		internal void Attach(Transform p)
		{
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
		}

		public Transform root => _parent is null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
	}

	public struct Vector2
	{
		public Vector2(float x, float y) { }
	}

	public struct Quaternion
	{
		public static Quaternion identity => default;
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}

	public class Texture2D : Object
	{
		public int width, height;
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() => Debug.Log("Sound: " + (clip ? clip.name : "none"));
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Collider : Component { }

	public class Collision
	{
		public Collider collider;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process, and Engine.Reset clears them; Unity's
		/// PlayerPrefs are saved on the device.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => prefs[key] = value;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time => (float)Engine.now;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static float value => (float)random.NextDouble();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static int loadedLevel => Array.IndexOf(Engine.scenes, Engine.scene);
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void LoadLevel(int index) => Engine.pending = Engine.scenes[index];
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.resources.GetValueOrDefault(path);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Reads a file path or a file:// address at once, relative paths from the game's folder.</summary>
	public class WWW
	{
		public string error, text;
		public Texture2D texture;

		/// <summary>
		/// This reads a local file synchronously in the constructor, so it is done before any
		/// yield. Unity's WWW downloads in the background, while here an http address is treated as
		/// a file path.
		/// </summary>
		public WWW(string url)
		{
			string path = Path.Combine(AppContext.BaseDirectory, url.StartsWith("file://") ? url.Substring(7) : url);
			if (!File.Exists(path))
			{
				error = "Couldn't open file " + path;
				return;
			}
			byte[] data = File.ReadAllBytes(path);
			text = Encoding.UTF8.GetString(data);
			if (data.Length > 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				texture = new Texture2D { name = Path.GetFileName(path), width = BigEndian(data, 16), height = BigEndian(data, 20) };
			}
		}

		static int BigEndian(byte[] d, int at) => d[at] << 24 | d[at + 1] << 16 | d[at + 2] << 8 | d[at + 3];
	}

	/// <summary>The phone's Java side: each call writes a line and returns what was set for it in phone.</summary>
	public class AndroidJavaObject
	{
		public static Dictionary<string, object> phone = new Dictionary<string, object>();
		readonly string className;
		readonly object[] args;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args;
		}

		public T Call<T>(string methodName, params object[] callArgs)
		{
			T answer = Answer<T>(methodName, callArgs);
			if (className == "java.lang.String" && methodName == "hashCode")
			{
				int hash = 0;
				foreach (char ch in (string)args[0]) hash = unchecked(31 * hash + ch);
				return (T)(object)hash;
			}
			return answer;
		}

		protected T Answer<T>(string methodName, object[] callArgs)
		{
			string call = methodName + "(" + string.Join(", ", callArgs) + ")";
			Debug.Log("Java " + className + "." + call);
			return phone.TryGetValue(call, out object v) ? (T)v : default;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public void CallStatic(string methodName, params object[] args) => Answer<object>(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() => 0;
		public static int DetachCurrentThread() => 0;
	}

	/// <summary>No player is signed in to a game service here, so every report answers false.</summary>
	public static class Social
	{
		public static void ReportScore(long score, string board, Action<bool> callback) => callback(false);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
	}
}
