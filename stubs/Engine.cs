/*
 * Stand-in for the game engine's object model (namespace UnityEngine), which no registry serves:
 * Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines and Invoke, Instantiate and
 * Destroy, Application.LoadLevel, and the frame loop. Only what the game's scripts call is here,
 * with the old meanings they rely on (a GameObject's own active flag, Awake after the whole scene
 * is built, messages found by reflection). Engine is the host's side: it registers and loads
 * scenes, steps frames, and keeps what was drawn and played for the host to read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;

		public virtual string name { get; set; } = string.Empty;

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other is Object o && this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal readonly bool m_asset;
		bool m_active = true;

		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity gives an error when a tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) : this(name, Engine.buildingAssets) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_asset = asset;
			transform = new Transform();
			Engine.Attach(this, transform, false);
			if (!asset)
				Engine.s_objects.Add(this);
		}

		/// <summary>The object's own flag: a child of an inactive object still runs.</summary>
		public bool active
		{
			get { return m_active; }
			set
			{
				if (m_active == value)
					return;
				m_active = value;
				if (!value)
					Engine.StopCoroutines(this);
				foreach (Component c in m_components.ToArray())
					if (c is MonoBehaviour b && b.enabled && b.m_awoken)
						Engine.Send(b, value ? "OnEnable" : "OnDisable");
			}
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return Engine.Attach(this, (Component)Activator.CreateInstance(type), true);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			return null;
		}

		/// <summary>By the type's name, subclasses included.</summary>
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type && !c.m_destroyed)
						return c;
			return null;
		}

		/// <summary>This object's and its active descendants' components of that type.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			foreach (Component c in go.m_components)
				if (c is T t && !c.m_destroyed)
					found.Add(t);
			foreach (Transform child in go.transform.m_children)
			{
				if (child.gameObject.m_active)
					Collect(child.gameObject, found);
			}
		}

		/// <summary>An active scene object by name, or by a "Parent/Child" path.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.s_objects)
			{
				if (!go.m_active || go.m_destroyed)
					continue;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == path[i])
				{
					t = t.parent;
					i--;
				}
				if (i < 0)
					return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that no active object carries gives null here; Unity's FindWithTag throws instead
		/// when the tag is not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.s_objects)
				if (go.m_active && !go.m_destroyed && go.tag == tag)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (this is MonoBehaviour b && b.m_awoken && gameObject.active)
					Engine.Send(b, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;

		internal bool Runs
		{
			get { return !m_destroyed && m_enabled && gameObject.active; }
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		/// <summary>Stops only coroutines started by name, which the scripts never do.</summary>
		public void StopCoroutine(string methodName) { }

		public void StopCoroutine(Coroutine routine)
		{
			routine.m_done = true;
		}

		public void Invoke(string methodName, float time)
		{
			Engine.s_invokes.Add(new Engine.Pending { target = this, method = methodName, due = Time.s_time + time });
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal object m_wait;
		internal double m_until;
		internal int m_frame;
		internal bool m_done;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public static class Application
	{
		/// <summary>Rebuilds the named scene at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.s_levelToLoad = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			// Messages go to standard error, not to Unity's console, so they never mix with the
			// host's report on standard output.
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>A thing drawn by GUI in the last frame: a box's text or a texture's name.</summary>
	public struct Drawn
	{
		public Rect rect;
		public string text;
		public string texture;
	}

	public static class Engine
	{
		internal struct Pending
		{
			public Object target;
			public string method;
			public double due;
		}

		/// <summary>While set, new GameObjects are assets (prefabs): no messages, not found, not hit.</summary>
		public static bool buildingAssets;
		/// <summary>What GUI drew in the last frame, in draw order.</summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();
		/// <summary>The names of the clips played, appended as they play; the host clears it.</summary>
		public static readonly List<string> played = new List<string>();

		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<Component> s_components = new List<Component>();
		internal static readonly List<Action> s_tickers = new List<Action>();
		internal static readonly List<Pending> s_invokes = new List<Pending>();
		internal static string s_levelToLoad;

		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Pending> s_destroys = new List<Pending>();
		static List<MonoBehaviour> s_awaiting;
		static Collider s_mouseOver, s_mouseDown;

		public static void RegisterScene(string name, Action build)
		{
			s_scenes[name] = build;
		}

		/// <summary>Destroys every scene object and builds the named scene; Awake runs once it is built.</summary>
		public static void LoadScene(string name)
		{
			s_levelToLoad = null;
			foreach (GameObject go in s_objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_awaiting = new List<MonoBehaviour>();
			s_scenes[name]();
			List<MonoBehaviour> built = s_awaiting;
			s_awaiting = null;
			foreach (MonoBehaviour b in built)
				Awake(b);
		}

		/// <summary>One frame: Start, mouse messages, Update, tweens, coroutines, Invoke, Destroy, OnGUI.</summary>
		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.s_time += deltaTime;

			bool started = true;
			while (started)
			{
				started = false;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.m_started && b.Runs)
					{
						b.m_started = started = true;
						Send(b, "Start");
					}
			}

			MouseMessages();

			foreach (MonoBehaviour b in Behaviours())
				if (b.m_started && b.Runs)
					Send(b, "Update");

			foreach (Action tick in s_tickers.ToArray())
				tick();

			foreach (Coroutine c in s_coroutines.ToArray())
				if (!c.m_done && c.m_frame != Time.frameCount && Ready(c))
					Advance(c);
			s_coroutines.RemoveAll(c => c.m_done);

			foreach (Pending p in Due(s_invokes))
				if (p.target)
					Send((MonoBehaviour)p.target, p.method);
			foreach (Pending p in Due(s_destroys))
				DestroyNow(p.target);

			drawn.Clear();
			GUI.color = Color.white;
			GUI.matrix = Matrix4x4.identity;
			foreach (MonoBehaviour b in Behaviours())
				if (b.m_started && b.Runs)
					Send(b, "OnGUI");

			Input.EndFrame();
			if (s_levelToLoad != null)
				LoadScene(s_levelToLoad);
		}

		static MonoBehaviour[] Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in s_components)
				if (c is MonoBehaviour b)
					list.Add(b);
			return list.ToArray();
		}

		static List<Pending> Due(List<Pending> list)
		{
			List<Pending> due = list.FindAll(p => p.due <= Time.s_time + 1e-5);
			list.RemoveAll(p => p.due <= Time.s_time + 1e-5);
			return due;
		}

		static void MouseMessages()
		{
			Collider over = null;
			Camera cam = Camera.main;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.PositiveInfinity))
				over = hit.collider;
			if (s_mouseOver != null && s_mouseOver != over)
				SendAll(s_mouseOver.gameObject, "OnMouseExit");
			s_mouseOver = over;

			if (Input.GetMouseButtonDown(0))
			{
				s_mouseDown = over;
				if (over != null)
					SendAll(over.gameObject, "OnMouseDown");
			}
			else if (Input.GetMouseButton(0) && s_mouseDown != null)
				SendAll(s_mouseDown.gameObject, "OnMouseDrag");

			if (Input.GetMouseButtonUp(0) && s_mouseDown != null)
			{
				SendAll(s_mouseDown.gameObject, "OnMouseUp");
				s_mouseDown = null;
			}
		}

		static void SendAll(GameObject go, string message)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour b && b.Runs)
					Send(b, message);
		}

		/// <summary>Calls the named parameterless method, public or not, most-derived first.</summary>
		internal static void Send(MonoBehaviour target, string message)
		{
			Type type = target.GetType();
			if (!s_methods.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				s_methods[(type, message)] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		static void Awake(MonoBehaviour b)
		{
			b.m_awoken = true;
			Send(b, "Awake");
			if (b.Runs)
				Send(b, "OnEnable");
		}

		internal static Component Attach(GameObject go, Component c, bool awake)
		{
			c.gameObject = go;
			go.m_components.Add(c);
			Serialization.FillEmpty(c);
			if (go.m_asset)
				return c;
			s_components.Add(c);
			if (c is MonoBehaviour b && awake)
			{
				if (s_awaiting != null)
					s_awaiting.Add(b);
				else
					Awake(b);
			}
			return c;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_owner = owner, m_routine = routine };
			s_coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine c in s_coroutines)
				if (ReferenceEquals(c.m_owner.gameObject, go))
					c.m_done = true;
		}

		static bool Ready(Coroutine c)
		{
			if (!c.m_owner.gameObject.active || c.m_owner.m_destroyed)
			{
				c.m_done = true;
				return false;
			}
			if (c.m_wait is WaitForSeconds)
				return Time.s_time + 1e-5 >= c.m_until;
			if (c.m_wait is Coroutine inner)
				return inner.m_done;
			return true;
		}

		static void Advance(Coroutine c)
		{
			c.m_frame = Time.frameCount;
			try
			{
				if (c.m_routine.MoveNext())
				{
					c.m_wait = c.m_routine.Current;
					if (c.m_wait is WaitForSeconds w)
						c.m_until = Time.s_time + w.m_seconds;
				}
				else
					c.m_done = true;
			}
			catch (Exception e)
			{
				c.m_done = true;
				Debug.Log(e);
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj)
				s_destroys.Add(new Pending { target = obj, due = Time.s_time + t });
		}

		/// <summary>Destroys at once, children too, calling OnDisable and OnDestroy.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			if (obj is Component component)
			{
				Discard(component);
				component.gameObject.m_components.Remove(component);
				return;
			}
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform.m_children.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component c in go.m_components.ToArray())
				Discard(c);
			go.m_destroyed = true;
			go.transform.SetParent(null, false);
			s_objects.Remove(go);
			StopCoroutines(go);
		}

		static void Discard(Component c)
		{
			if (c is MonoBehaviour b && b.m_awoken)
			{
				if (b.Runs)
					Send(b, "OnDisable");
				Send(b, "OnDestroy");
			}
			c.m_destroyed = true;
			s_components.Remove(c);
		}

		/// <summary>
		/// Copies a GameObject's hierarchy (or a component's GameObject) as a new active scene object
		/// named "name(Clone)": each component new, its serialized fields copied, and references into
		/// the copied hierarchy pointed at the copies. Awake runs on the copies at once.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					Serialization.CopyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			// The copy's root is made active whatever the original's flag, unlike Unity, where a
			// copy of an inactive object stays inactive.
			copy.active = true;
			foreach (Object o in map.Values)
				if (o is MonoBehaviour b)
					Awake(b);
			return map.TryGetValue(original, out Object result) ? result : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false) { tag = source.tag };
			go.active = source.active;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.m_components)
				if (!(c is Transform))
					map[c] = Attach(go, (Component)Activator.CreateInstance(c.GetType()), false);
			foreach (Transform child in source.transform.m_children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}
	}

	/// <summary>The engine's serializer as the scripts see it: no null serialized fields, and copies.</summary>
	static class Serialization
	{
		static bool Serialized(FieldInfo f, bool all)
		{
			return !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute)) && (all || f.IsPublic || f.IsDefined(typeof(SerializeField)));
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f, t.Assembly == typeof(Engine).Assembly))
						yield return f;
		}

		/// <summary>Gives each null serialized string, array, list or serializable class an empty value.</summary>
		internal static void FillEmpty(object target)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (f.GetValue(target) != null || f.IsInitOnly)
					continue;
				Type t = f.FieldType;
				if (t == typeof(string))
					f.SetValue(target, string.Empty);
				else if (t.IsArray && t.GetArrayRank() == 1)
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || IsSerializableClass(t))
				{
					object value = Activator.CreateInstance(t);
					f.SetValue(target, value);
					if (IsSerializableClass(t))
						FillEmpty(value);
				}
			}
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				if (!f.IsInitOnly)
					f.SetValue(to, Copy(f.GetValue(from), map));
			if (from is Behaviour b)
				((Behaviour)to).m_enabled = b.m_enabled;
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			if (value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array array)
			{
				Array result = (Array)array.Clone();
				if (array.Rank == 1)
					for (int i = 0; i < array.Length; i++)
						result.SetValue(Copy(array.GetValue(i), map), i);
				return result;
			}
			Type t = value.GetType();
			if (value is IList list && t.IsGenericType)
			{
				IList result = (IList)Activator.CreateInstance(t);
				foreach (object item in list)
					result.Add(Copy(item, map));
				return result;
			}
			if (IsSerializableClass(t))
			{
				object result = Activator.CreateInstance(t);
				CopyFields(value, result, map);
				return result;
			}
			return value;
		}
	}
}
