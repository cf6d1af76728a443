// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): only the members that the
// game's scripts and the start (example/) call. Nothing is drawn, animated or simulated; Engine runs the
// frames that the start asks for, and sound, URLs and the social service are said on the console.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public class Object {
		public string name;

		public static void Destroy(GameObject obj) {
			Engine.destroyed.Add(obj);
		}

		public static void DontDestroyOnLoad(GameObject obj) {
			Engine.kept.Add(obj);
		}

		/// <summary>
		/// Copies only the name with (Clone), the tag and the active flag: the copy has a fresh
		/// Transform at the origin and no parent, children or other components, unlike Unity, which
		/// clones the whole object with its components, children and position.
		/// </summary>
		public static GameObject Instantiate(GameObject original) {
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		// What the engine does for button clicks, animation events and trigger contacts.
		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach (Component component in components.ToList()) {
				MethodInfo method = component.GetType().GetMethod(methodName, Engine.Members);
				if (method != null) {
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
					received = true;
				}
			}
			if (!received) {
				Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print(object message) {
			Console.WriteLine(message ?? "Null");
		}

		public void StartCoroutine(IEnumerator routine) {
			Engine.Run(this, routine, null);
		}

		public void StartCoroutine(string methodName, object value) {
			Engine.Run(this, (IEnumerator)GetType().GetMethod(methodName, Engine.Members).Invoke(this, new[] { value }), methodName);
		}

		public void StopCoroutine(string methodName) {
			Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
		}
	}

	public class Transform : Component, IEnumerable {
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		private List<Transform> children = new List<Transform>();

		/// <summary>
		/// The world position is the parent's plus the local one, with no rotation or scale, unlike
		/// Unity, where the parent's rotation and scale also apply.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform FindChild(string name) {
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		/// <summary>
		/// localPosition is kept, so the world position moves with the new parent, and the old
		/// parent keeps the object among its children; Unity's SetParent keeps the world position
		/// by default and takes the object out of the old parent.
		/// </summary>
		public void SetParent(Transform newParent) {
			parent = newParent;
			newParent.children.Add(this);
		}

		public void Translate(Vector3 translation) {
			localPosition += translation;
		}

		public IEnumerator GetEnumerator() {
			return children.GetEnumerator();
		}
	}

	// The engine's loop, driven by the start: scenes, frames, coroutines, destruction.
	public static class Engine {
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static List<GameObject> kept = new List<GameObject>();
		internal static List<Routine> coroutines = new List<Routine>();
		internal static string sceneToLoad;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public int frame;
		}

		public static void LoadScene(string scene) {
			objects.RemoveAll(o => !Within(o, kept));
			coroutines.RemoveAll(c => !objects.Contains(c.owner.gameObject));
			Time.timeSinceLevelLoad = 0;
			scenes[scene]();
		}

		public static void Touch(float x, float y) {
			Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
		}

		public static void Click(float x, float y) {
			Input.mouseButtonDown = true;
			Input.mousePosition = new Vector3(x, y, 0);
		}

		public static void Frame(float step) {
			Time.frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours()) {
				Call(behaviour, "Update");
			}
			foreach (Routine routine in coroutines.ToList()) {
				if (coroutines.Contains(routine) && routine.frame < Time.frameCount && routine.owner.gameObject.activeInHierarchy) {
					(routine.body.Current as WWW)?.Wait();
					Step(routine);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours()) {
				Call(behaviour, "OnGUI");
			}
			Input.touches.Clear();
			Input.mouseButtonDown = false;
			objects.RemoveAll(o => Within(o, destroyed));
			destroyed.Clear();
			if (sceneToLoad != null) {
				string scene = sceneToLoad;
				sceneToLoad = null;
				LoadScene(scene);
			}
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body, string name) {
			Routine routine = new Routine { owner = owner, body = body, name = name };
			coroutines.Add(routine);
			Step(routine);
		}

		private static void Step(Routine routine) {
			routine.frame = Time.frameCount;
			if (!routine.body.MoveNext()) {
				coroutines.Remove(routine);
			}
		}

		private static bool Within(GameObject o, List<GameObject> roots) {
			return roots.Contains(o) || (o.transform.parent != null && Within(o.transform.parent.gameObject, roots));
		}

		private static List<MonoBehaviour> Behaviours() {
			return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		private static void Call(MonoBehaviour behaviour, string methodName) {
			if (behaviour.started && behaviour.gameObject.activeInHierarchy) {
				behaviour.GetType().GetMethod(methodName, Members, Type.EmptyTypes)?.Invoke(behaviour, null);
			}
		}
	}

	public class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) {
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad { get; internal set; }
		internal static int frameCount;
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		internal static List<Touch> touches = new List<Touch>();
		internal static bool mouseButtonDown;

		public static Vector3 mousePosition { get; internal set; }

		public static int touchCount {
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		/// <summary>
		/// Only the left button, 0, can read as pressed in this stub.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseButtonDown;
		}
	}

	public static class Screen {
		public static int width { get; set; }
		public static int height { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			Console.WriteLine("Screen.SetResolution " + width + " x " + height);
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Sign(float f) {
			return f >= 0 ? 1f : -1f;
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Random {
		private static System.Random generator = new System.Random();

		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public void Set(float newX, float newY, float newZ) {
			x = newX;
			y = newY;
			z = newZ;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion {
		public Vector3 eulerAngles { get; set; }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}

		public static Color green {
			get { return new Color(0f, 1f, 0f); }
		}

		public static Color gray {
			get { return new Color(0.5f, 0.5f, 0.5f); }
		}
	}

	public struct Rect {
		/// <summary>
		/// The rectangle keeps none of its values here, unlike Unity's Rect.
		/// </summary>
		public Rect(float x, float y, float width, float height) {
		}
	}

	// Ints only, kept in memory for the life of the process.
	public static class PlayerPrefs {
		public static SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) {
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	// Remembers the bools and triggers; nothing is animated.
	public class Animator : Component {
		public SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();
		public SortedSet<string> triggers = new SortedSet<string>();

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		/// <summary>
		/// A trigger stays set until ResetTrigger; in Unity, a transition that uses a trigger also
		/// clears it.
		/// </summary>
		public void SetTrigger(string name) {
			triggers.Add(name);
		}

		public void ResetTrigger(string name) {
			triggers.Remove(name);
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public float volume = 1f;
		public float panStereo;
		public AudioClip clip;

		public void Play() {
			Console.WriteLine(gameObject.name + " plays " + clip?.name + " at volume " + volume);
		}

		public void Stop() {
			Console.WriteLine(gameObject.name + " stops");
		}

		public void PlayOneShot(AudioClip oneShot) {
			Console.WriteLine(gameObject.name + " plays " + oneShot.name + " once at volume " + volume);
		}
	}

	public class Texture2D : Object {
		public int width;
		public int height;
	}

	public class Sprite : Object {
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { name = "sprite of " + texture.width + " x " + texture.height };
		}
	}

	public static class Resources {
		// No art ships: each sprite is a blank placeholder named after its path.
		public static Object Load(string path, Type systemTypeInstance) {
			return new Sprite { name = path };
		}
	}

	public class Material : Object {
	}

	public class Renderer : Component {
		public Material material;
	}

	public class SpriteRenderer : Renderer {
	}

	public class Collider : Component {
	}

	public class Camera : Component {
		public static Camera main {
			get { return Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>(); }
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.sceneToLoad = name;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("Application.OpenURL " + url);
		}
	}

	// Fetches with HttpClient, which takes its proxy from http_proxy.
	public class WWW {
		private static HttpClient client = new HttpClient();
		private Task fetch;
		private byte[] bytes = new byte[0];
		public string error;

		public WWW(string url) {
			fetch = Fetch(url);
		}

		private async Task Fetch(string url) {
			try {
				HttpResponseMessage response = await client.GetAsync(url);
				bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) {
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.Message;
			}
		}

		internal void Wait() {
			fetch.Wait();
		}

		public string text {
			get { return Encoding.UTF8.GetString(bytes); }
		}

		// Width and height come from the PNG header.
		public Texture2D texture {
			get { return new Texture2D { width = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)) }; }
		}
	}

	// The sign-in, leaderboard and achievement service: signs in at once and says what it is given.
	public static class Social {
		public static LocalUser localUser = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Console.WriteLine("Social.ReportScore " + score + " " + board);
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Console.WriteLine("Social.ReportProgress " + achievementID + " " + progress);
			callback(true);
		}

		public static void ShowAchievementsUI() {
			Console.WriteLine("Social.ShowAchievementsUI");
		}
	}

	public class LocalUser {
		public bool authenticated;

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			Console.WriteLine("Social: signed in");
			callback(true);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.sceneToLoad = sceneName;
		}
	}
}
