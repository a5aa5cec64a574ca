// Stand-in for the Unity engine: plain 2D physics. Colliders are boxes (size times scale at the
// transform, rotation ignored); there are no forces or gravity. MovePosition moves a body, an enabled
// hinge pins its anchor to its connected body, overlaps that start or end send the trigger and
// collision messages, and the mouse button sends OnMouseDown / OnMouseUp to the collider under it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal abstract Rect box { get; }

		internal bool live { get { return !destroyed && enabled && gameObject.activeInHierarchy && !gameObject.asset; } }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Rect box
		{
			get
			{
				Vector3 centre = transform.position, scale = transform.lossyScale;
				float w = Math.Abs(size.x * scale.x), h = Math.Abs(size.y * scale.y);
				return new Rect(centre.x - w / 2, centre.y - h / 2, w, h);
			}
		}
	}

	public sealed class Rigidbody2D : Component
	{
		public void MovePosition(Vector2 position)
		{
			transform.position = new Vector3(position.x, position.y, transform.position.z);
		}
	}

	public sealed class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public Vector2 anchor, connectedAnchor;
	}

	public sealed class Collision2D { }

	public struct RaycastHit2D
	{
		internal float fraction;
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static Collider2D pressed;

		static List<Collider2D> Colliders()
		{
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject go in Engine.sceneObjects)
				foreach (Component c in go.components)
					if (c is Collider2D collider && collider.live) all.Add(collider);
			return all;
		}

		static bool Overlap(Rect a, Rect b)
		{
			return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
		}

		/// <summary>Pins the hinges, then sends the messages for overlaps that began or ended.</summary>
		internal static void Step()
		{
			foreach (GameObject go in Engine.sceneObjects)
			{
				HingeJoint2D hinge = go.GetComponent<HingeJoint2D>();
				if (hinge == null || !hinge.enabled || hinge.connectedBody == null || !go.activeInHierarchy) continue;
				Transform body = hinge.connectedBody.transform;
				Vector3 held = go.transform.position + go.transform.rotation * (Vector3)hinge.anchor;
				go.transform.position += body.position + body.rotation * (Vector3)hinge.connectedAnchor - held;
			}
			List<Collider2D> colliders = Colliders();
			List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
						&& Overlap(a.box, b.box)) now.Add((a, b));
				}
			foreach ((Collider2D a, Collider2D b) in now)
				if (contacts.Add((a, b)) && a.live && b.live)
				{
					bool trigger = a.isTrigger || b.isTrigger;
					Engine.Message(a.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D());
					Engine.Message(b.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : new Collision2D());
				}
			foreach ((Collider2D a, Collider2D b) in new List<(Collider2D, Collider2D)>(contacts))
			{
				if (now.Contains((a, b))) continue;
				contacts.Remove((a, b));
				// A contact whose collider was destroyed or deactivated ends without a message.
				if (!a.live || !b.live || !(a.isTrigger || b.isTrigger)) continue;
				Engine.Message(a.gameObject, "OnTriggerExit2D", b);
				Engine.Message(b.gameObject, "OnTriggerExit2D", a);
			}
		}

		/// <summary>OnMouseDown to the topmost solid collider under the mouse, OnMouseUp to the same
		/// one on release.</summary>
		internal static void MouseEvents()
		{
			if (Input.GetMouseButtonDown(0) && Camera.main != null)
			{
				Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				pressed = Colliders().FindLast(c => !c.isTrigger && Overlap(c.box, new Rect(point.x, point.y, 0, 0)));
				if (pressed != null) Engine.Message(pressed.gameObject, "OnMouseDown");
			}
			if (Input.GetMouseButtonUp(0) && pressed != null)
			{
				Engine.Message(pressed.gameObject, "OnMouseUp");
				pressed = null;
			}
		}

		/// <summary>Every collider the segment crosses, nearest first.</summary>
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D collider in Colliders())
			{
				Rect box = collider.box;
				float enter = 0, exit = 1;
				if (Clip(start.x, end.x - start.x, box.x, box.x + box.width, ref enter, ref exit)
					&& Clip(start.y, end.y - start.y, box.y, box.y + box.height, ref enter, ref exit))
					hits.Add(new RaycastHit2D { collider = collider, fraction = enter });
			}
			hits.Sort((a, b) => a.fraction.CompareTo(b.fraction));
			return hits.ToArray();
		}

		static bool Clip(float from, float delta, float min, float max, ref float enter, ref float exit)
		{
			if (delta == 0) return from >= min && from <= max;
			float t0 = (min - from) / delta, t1 = (max - from) / delta;
			enter = Math.Max(enter, Math.Min(t0, t1));
			exit = Math.Min(exit, Math.Max(t0, t1));
			return enter <= exit;
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask)
		{
			Rect area = new Rect(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y), Math.Abs(pointA.x - pointB.x), Math.Abs(pointA.y - pointB.y));
			return Colliders().FindAll(c => (layerMask & 1 << c.gameObject.layer) != 0 && Overlap(c.box, area)).ToArray();
		}
	}
}
