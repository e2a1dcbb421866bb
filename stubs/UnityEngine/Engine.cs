// Stand-in for Unity's player loop and scene loading, with the host's side of it: the registries
// that the start code fills (scene builders, prefab builders) and the calls its console makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool makingPrefab;
		internal static double time;
		internal static int frame;
		static int building;
		static string pendingScene;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static string sceneName { get; private set; }
		// Frames run since the scene was loaded: a scene shows after its first frame.
		public static int sceneFrames { get; private set; }
		public static TextWriter output = Console.Out;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

		// The prefab's template: made once by its builder, never woken or updated.
		internal static GameObject Prefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject go)) return go;
			if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
			makingPrefab = true;
			try { go = build(); } finally { makingPrefab = false; }
			return prefabs[path] = go;
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		// Loads a scene now: every object not kept is destroyed, the builder makes the new ones,
		// then the active ones wake.
		public static void LoadScene(string name)
		{
			pendingScene = null;
			if (!scenes.ContainsKey(name))
			{
				output.WriteLine("no such scene: " + name);
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) Kill(go);
			coroutines.RemoveAll(c => c.owner.destroyed);
			sceneName = name;
			sceneFrames = 0;
			building++;
			try { scenes[name](); }
			finally { building--; }
			foreach (GameObject go in objects.ToArray()) WakeOne(go, false);
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame()
		{
			frame++;
			sceneFrames++;
			time += FrameTime;
			foreach (MonoBehaviour m in Live())
				if (!m.started && Alive(m)) { m.started = true; Send(m, "Start"); }
			// FixedUpdate and Update each run once per frame here, with physics stepped once
			// between them; Unity runs FixedUpdate once per fixed timestep, so zero or several
			// times in one rendered frame.
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
				else if (Ready(co) && !Step(co)) coroutines.Remove(co);
			}
			Each("LateUpdate");
			Input.EndFrame();
			foreach (Object o in destroyQueue.ToArray())
			{
				// Destroyed objects and components get no OnDisable or OnDestroy here; Unity sends
				// both to their behaviours when it destroys them.
				if (o is GameObject go) Kill(go);
				else if (o is Component c && !c.destroyed) { c.gameObject.components.Remove(c); c.destroyed = true; }
			}
			destroyQueue.Clear();
			coroutines.RemoveAll(c => c.owner.destroyed);
			if (pendingScene != null) LoadScene(pendingScene);
		}

		// Active objects of the scene, in the order they were made.
		public static IEnumerable<GameObject> ActiveObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy) yield return go;
		}

		public static T Find<T>() where T : Component
		{
			foreach (GameObject go in ActiveObjects())
				if (go.GetComponent<T>() is T t) return t;
			return null;
		}

		// Console input: a key down, or the mouse at a screen point, for this frame.
		public static void Key(KeyCode key) { Input.keysDown.Add(key); }
		public static void Mouse(Vector2 point, bool down, bool held, bool up)
		{
			Input.mousePosition = new Vector3(point.x, point.y, 0);
			Input.down = down; Input.held = held; Input.up = up;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour m && m.awakened) yield return m;
		}

		static bool Alive(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

		static void Each(string message)
		{
			foreach (MonoBehaviour m in Live())
				if (m.started && Alive(m)) Send(m, message);
		}

		internal static Component Attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add(c);
			return c;
		}

		// Awake and OnEnable for each behaviour of the object and those below it that has not woken
		// yet; on activation, OnEnable again for those that have.
		internal static void Wake(GameObject root, bool activation = false)
		{
			foreach (GameObject go in root.transform.Tree()) WakeOne(go, activation);
		}

		static void WakeOne(GameObject go, bool activation)
		{
			if (building > 0 || go.prefab || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour m) || c.destroyed) continue;
				if (!m.awakened)
				{
					m.awakened = true;
					Send(m, "Awake");
					if (m.enabled) Send(m, "OnEnable");
				}
				else if (activation && m.enabled) Send(m, "OnEnable");
			}
		}

		static void Kill(GameObject root)
		{
			root.transform.SetParent(null);
			foreach (GameObject go in root.transform.Tree())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
		}

		// Calls a Unity message by name: the most derived declaration wins, private ones too.
		internal static void Send(MonoBehaviour m, string message, object arg = null)
		{
			Type type = m.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo mi))
			{
				Type[] args = arg == null ? Type.EmptyTypes : new[] { arg.GetType() };
				for (Type t = type; mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
					mi = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
				messages[(type, message)] = mi;
			}
			if (mi == null) return;
			// A Start or other message that returns IEnumerator is only called, and its result
			// dropped, so its body never runs as a coroutine; Unity starts such a Start as a
			// coroutine.
			try { mi.Invoke(m, arg == null ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(type.Name + "." + message, e.InnerException); }
		}

		internal static void Report(string where, Exception e)
		{
			Console.Error.WriteLine("error in " + where + ": " + e);
		}

		static bool Ready(Coroutine co)
		{
			if (co.wait is WaitForSeconds) return time >= co.until - 1e-6;
			if (co.wait is CustomYieldInstruction y) return !y.keepWaiting;
			if (co.wait is AsyncOperation a) return a.isDone;
			// Any other yielded value waits one frame here, including a nested IEnumerator or
			// Coroutine; Unity waits for a yielded coroutine to finish before resuming.
			return frame > co.frame;
		}

		// Runs a coroutine to its next yield; false when it has ended.
		internal static bool Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Report(co.owner.GetType().Name + " coroutine", e);
				return false;
			}
			co.wait = co.routine.Current;
			co.frame = frame;
			if (co.wait is WaitForSeconds w) co.until = time + w.seconds;
			return true;
		}

		// Instantiate: a copy of the whole tree and its components' fields, references into the
		// tree pointing at the copy's own objects.
		internal static GameObject Clone(GameObject source)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> from = new List<Component>();
			GameObject copy = CloneTree(source, null, map, from);
			foreach (Component c in from) CopyFields(c, map[c], map);
			return copy;
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> from)
		{
			bool making = makingPrefab;
			makingPrefab = false;
			GameObject c = s.transform is RectTransform ? new GameObject(s.name, typeof(RectTransform)) : new GameObject(s.name);
			makingPrefab = making;
			c.tag = s.tag;
			c.layer = s.layer;
			c.activeSelf_ = s.activeSelf_;
			map[s] = c;
			foreach (Component sc in s.components)
			{
				Component cc = sc is Transform ? c.transform : Attach(c, (Component)Activator.CreateInstance(sc.GetType(), true));
				map[sc] = cc;
				from.Add(sc);
			}
			c.transform.SetParent(parent);
			foreach (Transform child in s.transform.children) CloneTree(child.gameObject, c.transform, map, from);
			return c;
		}

		static readonly HashSet<string> unique = new HashSet<string> { "destroyed", "parent_", "children", "awakened", "started", "<gameObject>k__BackingField" };

		// Engine components copy their whole state; a script copies what Unity serializes of it:
		// its public fields.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || unique.Contains(f.Name)) continue;
					// Script fields are copied only when public; Unity also copies private fields
					// marked SerializeField, and skips public ones marked NonSerialized, which
					// this stub copies.
					if (!engine && (!f.IsPublic || !Serialized(f.FieldType))) continue;
					f.SetValue(dst, Map(f.GetValue(src), map));
				}
			}
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray) return Serialized(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Serializable(t) || (t.IsValueType && t.Assembly == typeof(Engine).Assembly);
		}

		static bool Serializable(Type t) { return (t.Attributes & TypeAttributes.Serializable) != 0; }

		static object Map(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(Map(e, map));
				return copy;
			}
			if (!Serializable(v.GetType())) return v;
			object c = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, c, map);
			return c;
		}
	}
}
