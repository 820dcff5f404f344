// Stand-in for the Unity engine: only the members that the scripts call, with Unity's order of
// events (Awake, Start, Update, coroutines, SendMessage, Destroy) in fixed frames that the host
// runs through Engine.Run. No renderer and no sound device: screenshots and sounds are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static int frame;
		public static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Object> doomed = new List<Object>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public int frame;
		}

		public static float time => frame * frameTime;

		public static void NewScene()
		{
			scene.Clear();
			routines.Clear();
			doomed.Clear();
			Resources.assets.Clear();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--)
			{
				frame++;
				MonoBehaviour[] live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
				foreach (MonoBehaviour b in live.Where(b => !b.awoken))
				{
					Awake(b);
				}
				foreach (MonoBehaviour b in live.Where(b => !b.started && Active(b)))
				{
					b.started = true;
					Call(b, "Start");
				}
				foreach (MonoBehaviour b in live.Where(Active))
				{
					Call(b, "Update");
				}
				foreach (Routine r in routines.ToArray().Where(r => r.frame <= frame && Active(r.owner)))
				{
					Resume(r);
				}
				routines.RemoveAll(r => r.owner.destroyed);
				foreach (Object o in doomed.ToArray())
				{
					Kill(o);
				}
				doomed.Clear();
			}
		}

		static bool Active(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

		internal static void Awake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.Invoke(b, m.GetParameters().Length == 0 ? null : args) is IEnumerator e)
			{
				b.StartCoroutine(e);
			}
		}

		internal static void Start(MonoBehaviour owner, IEnumerator it)
		{
			Routine r = new Routine { owner = owner, it = it };
			routines.Add(r);
			Resume(r);
		}

		static void Resume(Routine r)
		{
			if (!r.it.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds w = r.it.Current as WaitForSeconds;
			r.frame = frame + (w == null ? 1 : Math.Max(1, (int)Math.Ceiling(w.seconds / frameTime - 0.001f)));
		}

		static void Kill(Object o)
		{
			o.gone = true;
			if (o is GameObject g)
			{
				scene.Remove(g);
				g.transform.parent = null;
				foreach (Transform t in g.transform.children.ToArray())
				{
					Kill(t.gameObject);
				}
			}
			else
			{
				((Component)o).gameObject.components.Remove((Component)o);
			}
		}

		internal static void Unlist(GameObject g)
		{
			scene.Remove(g);
			foreach (Transform t in g.transform.children)
			{
				Unlist(t.gameObject);
			}
		}
	}

	public class Object
	{
		internal bool gone;

		public virtual string name { get; set; }

		internal virtual bool destroyed => this.gone;

		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object o) => base.Equals(o);

		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o)
		{
			Engine.doomed.Add(o);
		}

		/// <summary>
		/// The rotation argument is ignored here, and anything but a GameObject fails the cast;
		/// Unity applies the rotation and can clone any Object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject go = Clone((GameObject)original, null, map);
			go.name += "(Clone)";
			go.transform.position = position;
			MonoBehaviour[] made = map.Values.OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in made)
			{
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(b) is Object v && map.TryGetValue(v, out Object w))
						{
							f.SetValue(b, w);
						}
					}
				}
			}
			foreach (MonoBehaviour b in made.Where(b => b.gameObject.activeInHierarchy))
			{
				Engine.Awake(b);
			}
			return go;
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name) { layer = src.layer, activeSelf = src.activeSelf };
			go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.eulerAngles = src.transform.eulerAngles;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components.Where(c => !(c is Transform)))
			{
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = go;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform t in src.transform.children)
			{
				Clone(t.gameObject, go.transform, map);
			}
			return go;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy => this.activeSelf && !this.gone && (this.transform.parent is null || this.transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			this.activeSelf = value;
		}

		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			this.components.Add(c);
			return c;
		}

		public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();

		public Component GetComponent(string type) => this.components.FirstOrDefault(c => c.GetType().Name == type);

		/// <summary>
		/// A message that no component handles does nothing here, whereas Unity's SendMessage
		/// reports an error for a missing receiver by default.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (this.activeInHierarchy)
			{
				foreach (MonoBehaviour b in this.components.OfType<MonoBehaviour>().ToArray())
				{
					Engine.Call(b, methodName, value);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => this.gameObject.transform;

		public override string name { get => this.gameObject.name; set => this.gameObject.name = value; }

		internal override bool destroyed => this.gone || this.gameObject.gone;

		public T GetComponent<T>() => this.gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Start(this, routine);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 eulerAngles;

		public Transform parent
		{
			get => this.up;
			set
			{
				this.up?.children.Remove(this);
				this.up = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Parent rotation and scale are ignored here, unlike Unity, where world position goes
			// through the whole parent transform.
			get => this.up is null ? this.localPosition : this.up.position + this.localPosition;
			set => this.localPosition = this.up is null ? value : value - this.up.position;
		}

		public Vector3 right => this.Turn(new Vector3(1f, 0f, 0f));

		public Vector3 forward => this.Turn(new Vector3(0f, 0f, 1f));

		public void Rotate(Vector3 eulers)
		{
			this.eulerAngles = this.eulerAngles + eulers;
		}

		Vector3 Turn(Vector3 v)
		{
			double x = this.eulerAngles.x * Math.PI / 180, y = this.eulerAngles.y * Math.PI / 180, z = this.eulerAngles.z * Math.PI / 180;
			v = new Vector3((float)(v.x * Math.Cos(z) - v.y * Math.Sin(z)), (float)(v.x * Math.Sin(z) + v.y * Math.Cos(z)), v.z);
			v = new Vector3(v.x, (float)(v.y * Math.Cos(x) - v.z * Math.Sin(x)), (float)(v.y * Math.Sin(x) + v.z * Math.Cos(x)));
			return new Vector3((float)(v.x * Math.Cos(y) + v.z * Math.Sin(y)), v.y, (float)(v.z * Math.Cos(y) - v.x * Math.Sin(y)));
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index other than 0 or 1 gives z here; Unity throws for an index outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? this.x : i == 1 ? this.y : this.z;

		/// <summary>
		/// A zero vector gives NaN components here; Unity's normalized returns the zero vector.
		/// </summary>
		public Vector3 normalized => this * (1f / (float)Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z));

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);

		public override string ToString() => "(" + this.x + ", " + this.y + ", " + this.z + ")";
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;

		public static void Add(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject g)
			{
				Engine.Unlist(g);
			}
		}
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>
		/// A ray that starts inside a box hits it at distance 0, and hits come back sorted by
		/// distance. Unity's RaycastAll misses colliders the ray starts inside and gives no set
		/// order. Boxes here also ignore rotation and scale.
		/// </summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			foreach (GameObject g in Engine.scene.Where(g => g.activeInHierarchy && (layerMask >> g.layer & 1) == 1))
			{
				foreach (Collider c in g.components.OfType<Collider>())
				{
					float near = 0f, far = distance;
					for (int k = 0; k < 3; k++)
					{
						float o = origin[k] - g.transform.position[k], h = c.size[k] / 2f;
						if (d[k] == 0f)
						{
							far = Math.Abs(o) > h ? -1f : far;
						}
						else
						{
							near = Math.Max(near, Math.Min((-h - o) / d[k], (h - o) / d[k]));
							far = Math.Min(far, Math.Max((-h - o) / d[k], (h - o) / d[k]));
						}
					}
					if (near <= far)
					{
						hits.Add(new RaycastHit { collider = c, distance = near });
					}
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
	}

	public class Camera : Component
	{
		public float orthographicSize = 5f;
		public float pixelWidth = 1000f;
		public float pixelHeight = 500f;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = 2f * this.orthographicSize / this.pixelHeight;
			return this.transform.position + new Vector3((p.x - this.pixelWidth / 2f) * k, (p.y - this.pixelHeight / 2f) * k, p.z);
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static int downFrame = -2;

		public static void Tap(Vector3 screenPoint)
		{
			mousePosition = screenPoint;
			downFrame = Engine.frame + 1;
		}

		/// <summary>
		/// The button number is ignored, so every button reports the tap, unlike Unity, which
		/// tracks each button apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => Engine.frame == downFrame;

		public static bool GetMouseButtonUp(int button) => Engine.frame == downFrame + 1;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;

		public void Play()
		{
			this.PlayOneShot(this.clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Only prints the name; Unity writes an image file.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			Console.WriteLine("screenshot: " + filename);
		}
	}
}
