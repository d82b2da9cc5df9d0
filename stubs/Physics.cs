// Stand-in for Unity's physics, plain: a Rigidbody moves along its forward axis at a speed that its
// WheelColliders' motor and brake torque drive (brakes slow to a stop and never reverse) and turns
// by its front wheels' steer angle; BoxColliders are axis-aligned boxes whose overlaps send the
// collision or trigger messages; Raycast hits boxes that do not hold the ray's origin.
// No gravity and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		/// <summary>Metres between front and rear axle, for turning.</summary>
		const float WheelBase = 2.5f;
		/// <summary>
		/// Stored only: Drive never reads it, whereas Unity's physics uses this value.
		/// </summary>
		public Vector3 centerOfMass;
		public float mass = 1;
		/// <summary>Metres a second along forward; negative when reversing.</summary>
		public float speed;

		internal void Drive(float dt)
		{
			var wheels = GetComponentsInChildren(typeof(WheelCollider)).Cast<WheelCollider>().ToList();
			float motor = 0, brake = 0, steer = 0;
			int front = 0;
			foreach (var w in wheels)
			{
				motor += w.motorTorque;
				brake += w.brakeTorque;
				if (transform.InverseTransformPoint(w.transform.position).z > 0)
				{
					steer += w.steerAngle;
					front++;
				}
			}
			speed += motor / mass * dt;
			float slow = brake / mass * dt;
			speed = speed > 0 ? Math.Max(0, speed - slow) : Math.Min(0, speed + slow);
			if (front > 0)
				transform.rotation = Quaternion.Euler(0, speed * dt * (float)Math.Tan(steer / front * Mathf.Deg2Rad) / WheelBase * Mathf.Rad2Deg, 0) * transform.rotation;
			transform.position = transform.position + transform.forward * (speed * dt);
			foreach (var w in wheels)
				w.rpm = speed / (2 * (float)Math.PI * w.radius) * 60;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Transform transform;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		static float Axis(Vector3 v, int i)
		{
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}

		static Rigidbody Body(Collider c)
		{
			return (Rigidbody)c.transform.root.GetComponent(typeof(Rigidbody));
		}

		static List<Component> Live()
		{
			return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
		}

		/// <summary>One physics step: bodies move, then overlaps send Enter, Stay and Exit.</summary>
		internal static void Step(float dt)
		{
			var live = Live();
			foreach (var body in live.OfType<Rigidbody>())
				body.Drive(dt);
			var boxes = live.OfType<BoxCollider>().ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					bool apart = Enumerable.Range(0, 3).Any(k => Axis(a.Max, k) < Axis(b.Min, k) || Axis(b.Max, k) < Axis(a.Min, k));
					if (!apart && a.transform.root != b.transform.root && (Body(a) || Body(b)))
						now.Add((a, b));
				}
			foreach (var pair in now)
			{
				if (!touching.Contains(pair))
					Send(pair.Item1, pair.Item2, "Enter");
				Send(pair.Item1, pair.Item2, "Stay");
			}
			foreach (var pair in touching.Except(now))
				Send(pair.Item1, pair.Item2, "Exit");
			touching = now;
		}

		static void Send(BoxCollider a, BoxCollider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				a.SendMessage("OnTrigger" + phase, b);
				b.SendMessage("OnTrigger" + phase, a);
				return;
			}
			Vector3 lo = new Vector3(Math.Max(a.Min.x, b.Min.x), Math.Max(a.Min.y, b.Min.y), Math.Max(a.Min.z, b.Min.z));
			Vector3 hi = new Vector3(Math.Min(a.Max.x, b.Max.x), Math.Min(a.Max.y, b.Max.y), Math.Min(a.Max.z, b.Max.z));
			var contact = new[] { new ContactPoint { point = (lo + hi) * 0.5f } };
			a.SendMessage("OnCollision" + phase, new Collision { transform = Body(b) ? Body(b).transform : b.transform, contacts = contact });
			b.SendMessage("OnCollision" + phase, new Collision { transform = Body(a) ? Body(a).transform : a.transform, contacts = contact });
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			direction = direction * (1 / direction.magnitude);
			float nearest = distance;
			bool hit = false;
			foreach (var box in Live().OfType<BoxCollider>())
			{
				float enter = 0, exit = nearest;
				bool inside = true;
				for (int k = 0; k < 3 && enter <= exit; k++)
				{
					float o = Axis(origin, k), d = Axis(direction, k), lo = Axis(box.Min, k), hi = Axis(box.Max, k);
					inside &= o > lo && o < hi;
					if (Math.Abs(d) < 1e-6f)
					{
						if (o < lo || o > hi)
							exit = -1;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (!inside && enter <= exit)
				{
					nearest = enter;
					hit = true;
				}
			}
			hitInfo = new RaycastHit { point = origin + direction * nearest };
			return hit;
		}
	}
}
