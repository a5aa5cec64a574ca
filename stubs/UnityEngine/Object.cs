// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour). A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone((GameObject)original, position, rotation);
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if ((object)obj != null) Engine.destroyQueue.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool asset;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			List<GameObject> subtree = transform.Subtree();
			List<bool> before = subtree.ConvertAll(go => go.activeInHierarchy);
			active = value;
			for (int i = 0; i < subtree.Count; i++)
				if (subtree[i].activeInHierarchy != before[i]) Engine.ActiveChanged(subtree[i]);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T match && !c.destroyed) found.Add(match);
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			foreach (RequireComponent required in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
				if (components.Find(c => required.type.IsInstanceOfType(c)) == null) Add(required.type);
			T added = (T)Add(typeof(T));
			if (added is MonoBehaviour behaviour) Engine.Wake(behaviour);
			return added;
		}

		internal Component Add(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			Engine.FillEmptyLists(c);
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.Message(this, methodName);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (value && this is MonoBehaviour behaviour) Engine.Wake(behaviour);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine((IEnumerator)Engine.Send(this, methodName, value));
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float resumeAt;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				for (Transform t = value; (object)t != null; t = t.parentTransform)
					if (t == this) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if ((object)parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if ((object)value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 parentScale = (object)value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
			}
		}

		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = (object)parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = (object)parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		internal Vector3 lossyScale
		{
			get { return (object)parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		internal Vector3 TransformPoint(Vector3 point)
		{
			point = localPosition + localRotation * Vector3.Scale(localScale, point);
			return (object)parentTransform == null ? point : parentTransform.TransformPoint(point);
		}

		internal Vector3 InverseTransformPoint(Vector3 point)
		{
			if ((object)parentTransform != null) point = parentTransform.InverseTransformPoint(point);
			point = Quaternion.Inverse(localRotation) * (point - localPosition);
			return new Vector3(point.x / localScale.x, point.y / localScale.y, point.z / localScale.z);
		}

		public Transform FindChild(string name)
		{
			return children.Find(child => child.gameObject.name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		internal List<GameObject> Subtree()
		{
			List<GameObject> all = new List<GameObject> { gameObject };
			foreach (Transform child in children) all.AddRange(child.Subtree());
			return all;
		}

		internal void Detach()
		{
			if ((object)parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = null;
		}
	}
}
