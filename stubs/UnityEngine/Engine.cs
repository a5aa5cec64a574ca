// Stand-in for the Unity engine: the player loop that a host drives. It holds the scene list and the
// scene's objects, sends the script messages by name in Unity's order, runs coroutines, clones
// objects as Instantiate does and destroys them. Not part of Unity's API: the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Layer names by index, as the project settings hold them.</summary>
		public static readonly string[] layerNames = new string[32];
		static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int pendingLevel = -1;
		static bool loading;
		static int frameCount;

		/// <summary>The scene's objects, active or not; prefabs are not among them.</summary>
		public static IEnumerable<GameObject> sceneObjects { get { return objects.ToArray(); } }

		public static string loadedLevelName { get { return levels[Application.loadedLevel].Key; } }

		/// <summary>Adds a scene to the build: its builder creates the scene's objects.</summary>
		public static void AddLevel(string name, Action build)
		{
			levels.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
		public static GameObject MakePrefab(GameObject prefab)
		{
			foreach (GameObject go in prefab.transform.Subtree())
			{
				go.asset = true;
				objects.Remove(go);
			}
			return prefab;
		}

		public static void SetMouse(Vector2 worldPoint)
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint(worldPoint);
		}

		public static void SetMouseButton(bool down)
		{
			Input.button = down;
		}

		public static void PressKey(KeyCode key)
		{
			Input.keys.Add(key);
		}

		/// <summary>Runs one frame of the given length; true when it ended by loading a scene.</summary>
		public static bool Frame(float seconds)
		{
			frameCount++;
			Time.Advance(seconds);
			RunStarts();
			// FixedUpdate and the physics step run exactly once per frame with a positive delta
			// here, unlike Unity, which runs them zero or more times per frame at its fixed
			// timestep.
			if (Time.deltaTime > 0)
			{
				Broadcast("FixedUpdate");
				Physics2D.Step();
			}
			Physics2D.MouseEvents();
			RunStarts();
			Broadcast("Update");
			StepCoroutines();
			Broadcast("LateUpdate");
			List<Object> destroyed = new List<Object>(destroyQueue);
			destroyQueue.Clear();
			destroyed.ForEach(DestroyNow);
			Input.EndFrame();
			if (pendingLevel < 0) return false;
			LoadNow();
			return true;
		}

		internal static void LoadLevel(int index)
		{
			if (index < 0 || index >= levels.Count) Debug.LogError("Level " + index + " couldn't be loaded");
			else pendingLevel = index;
		}

		internal static void LoadLevel(string name)
		{
			LoadLevel(levels.FindIndex(level => level.Key == name));
		}

		static void LoadNow()
		{
			foreach (GameObject go in objects.ToArray())
				if ((object)go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			Application.loadedLevel = pendingLevel;
			pendingLevel = -1;
			loading = true;
			levels[Application.loadedLevel].Value();
			loading = false;
			foreach (GameObject go in objects.ToArray()) ActiveChanged(go);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour behaviour) yield return behaviour;
		}

		static bool Running(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour behaviour in Behaviours())
				{
					if (behaviour.started || !behaviour.awoken || !Running(behaviour)) continue;
					behaviour.started = any = true;
					// A Start declared as IEnumerator is only called here, so its body never runs,
					// whereas Unity runs such a Start as a coroutine.
					Send(behaviour, "Start");
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && Running(behaviour)) Send(behaviour, message);
		}

		/// <summary>Sends a message to every script on the object, as SendMessage does.</summary>
		internal static void Message(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour behaviour && behaviour.awoken && !behaviour.destroyed) Send(behaviour, message, args);
		}

		/// <summary>Calls a script's method by name, private ones included, as Unity's messages do.</summary>
		internal static object Send(MonoBehaviour behaviour, string name, params object[] args)
		{
			Type type = behaviour.GetType();
			string key = type.FullName + "." + name + "/" + args.Length;
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method == null) return null;
			try
			{
				return method.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		/// <summary>Awake on first activation, then OnEnable while enabled.</summary>
		internal static void Wake(MonoBehaviour behaviour)
		{
			if (loading || behaviour.gameObject.asset || !behaviour.gameObject.activeInHierarchy) return;
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled && !behaviour.destroyed) Send(behaviour, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (loading || go.asset) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour behaviour)) continue;
				// Deactivation only stops coroutines here and sends no OnDisable, unlike Unity,
				// which sends OnDisable to enabled scripts whose object goes inactive.
				if (go.activeInHierarchy) Wake(behaviour);
				else StopCoroutines(behaviour);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine, frame = frameCount };
			coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		static void Advance(Coroutine coroutine)
		{
			bool more = false;
			try
			{
				more = coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			// Any yielded value other than WaitForSeconds, a nested coroutine included, resumes on
			// the next frame here, whereas Unity waits for a nested coroutine to finish.
			if (!more) coroutine.done = true;
			else if (coroutine.routine.Current is WaitForSeconds wait) coroutine.resumeAt = Time.time + wait.seconds;
			else coroutine.resumeAt = 0;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine coroutine in coroutines)
				if (coroutine.owner == owner) coroutine.done = true;
		}

		/// <summary>Resumes after Update: yield null on the next frame, WaitForSeconds on scaled time.</summary>
		static void StepCoroutines()
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
				if (!coroutine.done && coroutine.frame < frameCount && Time.time >= coroutine.resumeAt
					&& coroutine.owner.gameObject.activeInHierarchy) Advance(coroutine);
			coroutines.RemoveAll(coroutine => coroutine.done);
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				go.transform.Detach();
				foreach (GameObject part in go.transform.Subtree())
				{
					foreach (Component c in part.components.ToArray()) DestroyNow(c);
					part.destroyed = true;
					objects.Remove(part);
				}
				return;
			}
			if (obj is MonoBehaviour behaviour)
			{
				// Destroying sends only OnDestroy here; Unity first sends OnDisable to a script
				// that was enabled.
				if (behaviour.awoken) Send(behaviour, "OnDestroy");
				StopCoroutines(behaviour);
			}
			if (obj is Component component && !(obj is Transform)) component.gameObject.components.Remove(component);
			obj.destroyed = true;
		}

		/// <summary>Instantiate: a copy of the hierarchy whose serialized fields are copied, with
		/// references into the original pointed at the copy's counterparts.</summary>
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root = CloneTree(original, null, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component source) CopyFields(source, pair.Value, map);
			root.name = original.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			foreach (GameObject go in root.transform.Subtree())
				if (go.activeInHierarchy) ActiveChanged(go);
			return root;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			copy.transform.parent = parent;
			map[source] = copy;
			foreach (Component c in source.components)
				map[c] = c is Transform ? copy.transform : copy.Add(c.GetType());
			foreach (Transform child in source.transform) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly)
						yield return field;
		}

		static void CopyFields(object source, object copy, Dictionary<object, object> map)
		{
			foreach (FieldInfo field in SerializedFields(source.GetType()))
				field.SetValue(copy, CopyValue(field.GetValue(source), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value is Object obj) return map.TryGetValue(obj, out object counterpart) ? counterpart : obj;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value != null && !(value is string) && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(value.GetType());
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		/// <summary>A saved scene holds serialized lists and arrays empty, never null.</summary>
		internal static void FillEmptyLists(Component c)
		{
			foreach (FieldInfo field in SerializedFields(c.GetType()))
			{
				if (field.GetValue(c) != null) continue;
				if (field.FieldType.IsArray) field.SetValue(c, Array.CreateInstance(field.FieldType.GetElementType(), 0));
				else if (typeof(IList).IsAssignableFrom(field.FieldType)) field.SetValue(c, Activator.CreateInstance(field.FieldType));
			}
		}
	}
}
