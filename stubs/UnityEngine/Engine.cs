// Stand-in for the Unity engine's player loop (UnityEngine 4.x): the scene's objects, Awake/Start/
// Update/OnGUI called by name, coroutines, delayed destruction, Instantiate's copy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, unscaledNow;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
	}

	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> handlers = new Dictionary<string, MethodInfo>();
		internal static int deferAwake;
		internal static int pendingLevel = -1;

		internal static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			pendingLevel = -1;
			deferAwake = 0;
			Time.now = Time.unscaledNow = 0;
			Time.frameCount = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
		}

		// ---- handlers by name ----

		static MethodInfo Handler(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (handlers.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			handlers[key] = found;
			return found;
		}

		/// <summary>Calls the named handler if the component has one; a returned IEnumerator runs as a coroutine.</summary>
		internal static bool Call(Component c, string name, object arg = null)
		{
			MethodInfo m = Handler(c.GetType(), name);
			if (m == null) return false;
			object[] args = new object[0];
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args = new object[] { arg != null && !p.IsInstanceOfType(arg) && arg is IConvertible ? Convert.ChangeType(arg, p) : arg };
			}
			try
			{
				IEnumerator routine = m.Invoke(c, args) as IEnumerator;
				if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
			}
			catch (TargetInvocationException e)
			{
				Host.ReportError(c.GetType().Name + "." + name, e.InnerException);
			}
			return true;
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken || deferAwake > 0) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			if (deferAwake > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeHierarchy(child.gameObject);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy && !go.destroyed)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && !mb.gameObject.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		// ---- the frame ----

		internal static void Frame(float dt)
		{
			Time.frameCount++;
			Time.unscaledNow += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.now += Time.deltaTime;
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.awoken && !mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb)) Call(mb, "Update");
			RunCoroutines();
			// Physics steps once per frame, after Update and coroutines, by the frame's deltaTime;
			// Unity runs physics in fixed steps before Update.
			Physics.Step(Time.deltaTime);
			Application.StepLoads();
			GUI.BeginFrame();
			// OnGUI runs once per frame here, with one fresh Event after it, while Unity calls
			// OnGUI several times a frame, once for each GUI event such as layout and repaint.
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb)) Call(mb, "OnGUI");
			Event.current = new Event();
			ProcessDestroys();
			if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; LoadLevel(level); }
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Host.ReportError(c.owner.GetType().Name + " coroutine", e); more = false; }
			if (!more) { c.done = true; return; }
			c.waitingOn = c.routine.Current;
			c.yieldFrame = Time.frameCount;
			// Kept in the order the waits began, so waits that end in the same frame resume in that order.
			coroutines.Remove(c);
			coroutines.Add(c);
			WaitForSeconds w = c.waitingOn as WaitForSeconds;
			if (w != null) c.resumeTime = (float)(Time.now + w.seconds);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || c.owner.gameObject.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				object w = c.waitingOn;
				bool ready = Time.frameCount > c.yieldFrame;
				if (w is WaitForSeconds) ready = ready && Time.now >= c.resumeTime - 1e-4;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, double due) { pendingDestroy.Add(new KeyValuePair<Object, double>(obj, due)); }

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, double> p in pendingDestroy.ToArray())
				if (Time.now >= p.Value - 1e-4)
				{
					pendingDestroy.Remove(p);
					if (p.Key) DestroyNow(p.Key, true);
				}
		}

		internal static void DestroyNow(Object obj, bool notify)
		{
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (notify && c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Component c in go.components.ToArray())
				if (notify && c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy");
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
			if (go.transform.parent != null && !go.transform.parent.destroyed) go.transform.parent.children.Remove(go.transform);
			foreach (Transform child in go.transform.children.ToArray()) if (!child.gameObject.destroyed) DestroyNow(child.gameObject, notify);
		}

		// ---- scenes ----

		internal static void Build(Action build)
		{
			deferAwake++;
			try { build(); }
			finally { deferAwake--; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) AwakeHierarchy(go);
		}

		internal static void LoadLevel(int level)
		{
			List<GameObject> gone = objects.FindAll(go => !go.transform.root.gameObject.keep && !go.transform.root.gameObject.asset);
			foreach (GameObject go in gone)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !go.destroyed) Call(c, "OnDestroy");
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.keep && !go.transform.root.gameObject.asset) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; objects.Remove(go); }
			Application.loadedLevel = level;
			Action builder;
			if (Host.scenes.TryGetValue(level, out builder)) Build(builder);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyObjects(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			AwakeHierarchy(copy);
			return map[original];
		}

		static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null) copy.transform.AttachTo(parent);
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = copy;
					copy.components.Add(n);
					map[c] = n;
				}
			foreach (Transform child in source.transform.children) CopyObjects(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only public fields of game scripts are copied; Unity also copies private
					// fields marked SerializeField.
					if (f.IsNotSerialized || f.IsInitOnly || (!engine && !f.IsPublic)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!(o is null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = value as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value != null && !(value is string) && value.GetType().IsClass && value.GetType().IsSerializable)
				return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			return value;
		}
	}
}
