// Stand-in for the Unity engine's 2D physics. No dynamics: bodies keep their values and move only
// where code puts them, or where a joint holds them at its anchor. Colliders answer overlap
// queries on their world shapes (circles exactly, boxes and capsules by their world bounds, within
// a contact skin), and Physics2D.Simulate fires OnTriggerEnter2D when a trigger pair starts to
// overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	public enum ForceMode2D { Force, Impulse }
	public enum CapsuleDirection2D { Vertical, Horizontal }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public RigidbodyType2D bodyType { get; set; }
		public bool freezeRotation { get; set; }
		public float mass { get; set; } = 1f;

		// Only dynamic bodies take forces; a force acts for one fixed step, an impulse at once.
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (bodyType != RigidbodyType2D.Dynamic)
				return;
			velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
		}
	}

	public class PhysicsMaterial2D : Object
	{
		public float friction { get; set; } = 0.4f;
		public float bounciness { get; set; }

		public PhysicsMaterial2D() { }
		public PhysicsMaterial2D(string name) { this.name = name; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }
		public Vector2 offset { get; set; }

		public Rigidbody2D attachedRigidbody => gameObject != null ? GetComponent<Rigidbody2D>() : null;

		// World shape: a circle of this radius about WorldCenter, or (radius < 0) the box `bounds`.
		// A bare Collider2D is a point.
		internal virtual float WorldRadius => 0f;

		internal Vector2 WorldCenter => transform.TransformPoint(offset);

		internal Vector2 AxisScale => new Vector2(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));

		// Half sizes of the world bounds, for a circle its radius.
		internal virtual Vector2 WorldExtents => new Vector2(WorldRadius, WorldRadius);

		public Bounds bounds
		{
			get
			{
				if (gameObject == null)
					return new Bounds(Vector3.zero, Vector3.zero);
				Vector3 c = WorldCenter;
				c.z = transform.position.z;
				return new Bounds(c, (Vector3)(WorldExtents * 2f));
			}
		}

		internal bool Live => gameObject != null && isActiveAndEnabled;

		public bool IsTouchingLayers(int layerMask = Physics2D.AllLayers)
		{
			if (!Live)
				return false;
			foreach (Collider2D other in Object.FindObjectsOfType<Collider2D>())
				if ((layerMask & (1 << other.gameObject.layer)) != 0 && Physics2D.Touch(this, other))
					return true;
			return false;
		}

		// Fills results with the colliders in contact (triggers included), up to its length.
		public int GetContacts(Collider2D[] results)
		{
			int n = 0;
			if (!Live)
				return 0;
			foreach (Collider2D other in Object.FindObjectsOfType<Collider2D>())
				if (n < results.Length && Physics2D.Touch(this, other))
					results[n++] = other;
			return n;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override float WorldRadius => radius * Math.Max(AxisScale.x, AxisScale.y);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override float WorldRadius => -1f;

		internal override Vector2 WorldExtents
		{
			get
			{
				Vector2 half = Vector2.Scale(size, AxisScale) * 0.5f;
				Vector3 ax = transform.rotation * Vector3.right, ay = transform.rotation * Vector3.up;
				return new Vector2(Math.Abs(ax.x) * half.x + Math.Abs(ay.x) * half.y, Math.Abs(ax.y) * half.x + Math.Abs(ay.y) * half.y);
			}
		}
	}

	public class CapsuleCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(0.5f, 1f);
		public CapsuleDirection2D direction { get; set; }

		internal override float WorldRadius => -1f;

		// The capsule is a segment along its direction swept by a radius of half its thickness.
		internal override Vector2 WorldExtents
		{
			get
			{
				Vector2 s = Vector2.Scale(size, AxisScale);
				bool vertical = direction == CapsuleDirection2D.Vertical;
				float r = (vertical ? s.x : s.y) * 0.5f;
				float half = Math.Max(0f, (vertical ? s.y : s.x) * 0.5f - r);
				Vector3 axis = transform.rotation * (vertical ? Vector3.up : Vector3.right);
				return new Vector2(Math.Abs(axis.x) * half + r, Math.Abs(axis.y) * half + r);
			}
		}
	}

	public struct JointMotor2D
	{
		public float motorSpeed { get; set; }
		public float maxMotorTorque { get; set; }
	}

	public struct JointSuspension2D
	{
		public float dampingRatio { get; set; }
		public float frequency { get; set; }
		public float angle { get; set; }
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody { get; set; }
		public bool enableCollision { get; set; }
	}

	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor { get; set; }
	}

	public class WheelJoint2D : AnchoredJoint2D
	{
		JointMotor2D m_Motor = new JointMotor2D { maxMotorTorque = 10000f };

		// Setting the motor switches it on, as in Unity.
		public JointMotor2D motor { get => m_Motor; set { m_Motor = value; useMotor = true; } }
		public bool useMotor { get; set; }
		public JointSuspension2D suspension { get; set; } = new JointSuspension2D { dampingRatio = 0.7f, frequency = 2f, angle = 90f };
	}

	public struct LayerMask
	{
		static readonly string[] layers = new string[32];

		static LayerMask() { layers[0] = "Default"; }

		int m_Mask;

		public int value { get => m_Mask; set => m_Mask = value; }

		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };

		// Host-facing: the project's layer table.
		public static void Define(string name, int index) { layers[index] = name; }

		public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
	}

	public static class Physics2D
	{
		public const int AllLayers = -1;
		const float Skin = 0.02f;
		static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

		// Host-facing: forget the overlapping trigger pairs (on engine reset).
		public static void Reset() { overlapping.Clear(); }

		// One physics step: no motion but each body's pose written back from its angle in
		// (-180, 180] (a full turn by Transform.Rotate leaves the transform at -identity), the
		// joints holding their bodies at their anchors, and OnTriggerEnter2D for trigger pairs
		// that start to overlap.
		public static bool Simulate(float step)
		{
			foreach (Rigidbody2D rigidbody in Object.FindObjectsOfType<Rigidbody2D>())
			{
				Quaternion q = rigidbody.transform.rotation;
				if (q.w < 0f)
					rigidbody.transform.rotation = new Quaternion(-q.x, -q.y, -q.z, -q.w);
			}
			foreach (AnchoredJoint2D joint in Object.FindObjectsOfType<AnchoredJoint2D>())
				if (joint.connectedBody != null)
					joint.connectedBody.transform.position = joint.transform.TransformPoint(joint.anchor);
			Collider2D[] all = Object.FindObjectsOfType<Collider2D>();
			bool[] body = Array.ConvertAll(all, c => c.attachedRigidbody != null);
			var now = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || !(body[i] || body[j]) || !Touch(a, b))
						continue;
					now.Add((a, b));
					if (!overlapping.Contains((a, b)) && !overlapping.Contains((b, a)))
						entered.Add((a, b));
				}
			overlapping = now;
			foreach ((Collider2D a, Collider2D b) in entered)
			{
				if (a.Live)
					a.gameObject.SendMessage("OnTriggerEnter2D", b);
				if (b.Live)
					b.gameObject.SendMessage("OnTriggerEnter2D", a);
			}
			return true;
		}

		// Two live colliders on different objects, not on bodies joined without collision,
		// whose shapes meet within the skin.
		internal static bool Touch(Collider2D a, Collider2D b)
		{
			if (a == null || b == null || !a.Live || !b.Live || a.gameObject == b.gameObject)
				return false;
			return Meet(a, b) && !Joined(a.attachedRigidbody, b.attachedRigidbody);
		}

		static bool Meet(Collider2D a, Collider2D b)
		{
			float ra = a.WorldRadius, rb = b.WorldRadius;
			if (ra >= 0f && rb >= 0f)
				return Vector2.Distance(a.WorldCenter, b.WorldCenter) <= ra + rb + Skin;
			if (ra >= 0f || rb >= 0f)
			{
				Collider2D circle = ra >= 0f ? a : b;
				Bounds box = ra >= 0f ? b.bounds : a.bounds;
				Vector2 c = circle.WorldCenter;
				Vector2 near = new Vector2(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y));
				return Vector2.Distance(c, near) <= circle.WorldRadius + Skin;
			}
			Bounds ba = a.bounds, bb = b.bounds;
			return ba.min.x <= bb.max.x + Skin && bb.min.x <= ba.max.x + Skin && ba.min.y <= bb.max.y + Skin && bb.min.y <= ba.max.y + Skin;
		}

		// A live joint between the two bodies with enableCollision off stops their colliders touching.
		static bool Joined(Rigidbody2D a, Rigidbody2D b)
		{
			if (a == null || b == null)
				return false;
			foreach ((Rigidbody2D from, Rigidbody2D to) in new[] { (a, b), (b, a) })
				foreach (Joint2D joint in from.GetComponents<Joint2D>())
					if (joint.isActiveAndEnabled && !joint.enableCollision && joint.connectedBody == to)
						return true;
			return false;
		}
	}
}
