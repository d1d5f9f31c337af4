// Stand-in for the Unity engine, which can't be had here: plain rigid bodies in space (no gravity)
// and sphere colliders with trigger messages and bounces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum ForceMode { Force = 0, Impulse = 1 }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4 }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		[NonSerialized] Vector3 force, impulse, torque, angularImpulse;

		public void AddForce (Vector3 f) => AddForce (f, ForceMode.Force);

		public void AddForce (Vector3 f, ForceMode mode) {
			if (mode == ForceMode.Impulse)
				impulse += f;
			else
				force += f;
		}

		public void AddTorque (Vector3 t, ForceMode mode) {
			if (mode == ForceMode.Impulse)
				angularImpulse += t;
			else
				torque += t;
		}

		/// <summary>
		/// Pushes away from the position, falling off linearly with the distance to the body's own
		/// collider to nothing at the radius.
		/// </summary>
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) {
			// upwardsModifier is ignored here; in Unity it shifts the apparent explosion point so
			// that the push also lifts the body.
			Vector3 away = transform.position - explosionPosition;
			float distance = Math.Max (0f, away.magnitude - (GetComponent<SphereCollider> ()?.radius ?? 0f));
			if (distance < explosionRadius)
				AddForce (away.normalized * explosionForce * (1f - distance / explosionRadius), mode);
		}

		/// <summary>
		/// useGravity is never read and torque is divided by mass, whereas Unity applies gravity to
		/// such bodies and turns torque through the inertia tensor.
		/// </summary>
		internal void Integrate (float dt) {
			velocity += (force * dt + impulse) / mass;
			angularVelocity += (torque * dt + angularImpulse) / mass;
			force = impulse = torque = angularImpulse = Vector3.zero;
			velocity *= Math.Max (0f, 1f - drag * dt);
			angularVelocity *= Math.Max (0f, 1f - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity)
				angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
				velocity.y = 0f;
			transform.position += velocity * dt;
			float turn = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (turn > 0f)
				transform.rotation = Quaternion.AngleAxis (turn, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component {
		public bool isTrigger, enabled = true;

		/// <summary>The body on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; !(t is null); t = t.parent)
					if (t.GetComponent<Rigidbody> () is Rigidbody body)
						return body;
				return null;
			}
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public static class Physics {
		internal static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)> ();

		static List<SphereCollider> Active () => Engine.objects.Where (o => o.activeInHierarchy)
			.SelectMany (o => o.components.OfType<SphereCollider> ()).Where (c => c.enabled).ToList ();

		static bool Live (Collider c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;

		public static Collider[] OverlapSphere (Vector3 position, float radius) =>
			Active ().Where (c => Vector3.Distance (c.transform.position, position) < radius + c.radius).ToArray<Collider> ();

		/// <summary>
		/// Moves the bodies, bounces solid colliders apart, then sends the trigger messages: to each
		/// collider's own object first, then to its body's object when that is another one.
		/// </summary>
		internal static void Simulate () {
			foreach (Rigidbody body in Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Rigidbody> ()).ToList ())
				body.Integrate (Time.fixedDeltaTime);

			List<SphereCollider> colliders = Active ();
			var now = new HashSet<(SphereCollider, SphereCollider)> ();
			var messages = new List<(string, SphereCollider, SphereCollider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					SphereCollider a = colliders [i], b = colliders [j];
					Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
					Vector3 between = b.transform.position - a.transform.position;
					float depth = a.radius + b.radius - between.magnitude;
					if (ReferenceEquals (bodyA, bodyB) || depth <= 0f)
						continue;
					if (a.isTrigger || b.isTrigger) {
						now.Add ((a, b));
						messages.Add ((touching.Contains ((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", a, b));
					} else if (!(bodyA is null || bodyB is null)) {
						// Solid contacts only bounce the bodies; no OnCollisionEnter, Stay or Exit
						// message is sent, unlike Unity.
						Bounce (bodyA, bodyB, between.normalized, depth);
					}
				}
			foreach ((SphereCollider a, SphereCollider b) in touching)
				if (!now.Contains ((a, b)) && Live (a) && Live (b))
					messages.Add (("OnTriggerExit", a, b));
			touching = now;

			foreach ((string message, SphereCollider a, SphereCollider b) in messages) {
				GameObject bodyA = a.attachedRigidbody?.gameObject, bodyB = b.attachedRigidbody?.gameObject;
				Engine.SendAll (a.gameObject, message, b);
				Engine.SendAll (b.gameObject, message, a);
				if (bodyA != a.gameObject)
					Engine.SendAll (bodyA, message, b);
				if (bodyB != b.gameObject)
					Engine.SendAll (bodyB, message, a);
			}
		}

		/// <summary>Separates two overlapping bodies and swaps their speeds along the normal, elastically.</summary>
		static void Bounce (Rigidbody a, Rigidbody b, Vector3 normal, float depth) {
			float inverseA = 1f / a.mass, inverseB = 1f / b.mass, share = inverseA + inverseB;
			a.transform.position -= normal * depth * inverseA / share;
			b.transform.position += normal * depth * inverseB / share;
			float closing = Vector3.Dot (b.velocity - a.velocity, normal);
			if (closing < 0f) {
				// The bounce is always fully elastic; in Unity it depends on the physic materials,
				// whose default bounciness is zero.
				float j = -2f * closing / share;
				a.velocity -= normal * j * inverseA;
				b.velocity += normal * j * inverseB;
			}
		}
	}
}
