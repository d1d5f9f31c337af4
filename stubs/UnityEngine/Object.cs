// Stand-in for the Unity engine, which can't be had here: objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;
		[NonSerialized] internal bool destroyed;

		static bool Alive (Object o) => !(o is null) && !o.destroyed;

		/// <summary>A destroyed object compares equal to null.</summary>
		public static bool operator == (Object a, Object b) => Alive (a) ? ReferenceEquals (a, b) : !Alive (b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => ReferenceEquals (this, other);
		public override int GetHashCode () => base.GetHashCode ();

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object =>
			Engine.Copy (original as GameObject, position, rotation) as T;

		public static void Destroy (Object obj) => Destroy (obj, 0f);
		public static void Destroy (Object obj, float t) => Engine.Destroy (obj as GameObject, t);
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;

		/// <summary>
		/// Of the listed types only RectTransform is used, to choose the kind of transform; the
		/// others are ignored, whereas Unity adds each listed component.
		/// </summary>
		public GameObject (string name = "GameObject", params Type[] components) {
			this.name = name;
			transform = Attach (Array.IndexOf (components, typeof (RectTransform)) >= 0 ? new RectTransform () : new Transform ());
			Engine.Register (this);
		}

		public Transform transform { get; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		internal T Attach<T> (T component) where T : Component {
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public void SetActive (bool value) {
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			// Only a change to active in the hierarchy reaches the engine; switching an object off
			// just clears the flag, whereas Unity also calls OnDisable on its scripts.
			if (!was && activeInHierarchy)
				Engine.Enabled (this);
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default (T);
		}

		public T AddComponent<T> () where T : Component, new () => Attach (new T ());

		/// <summary>Finds active objects only.</summary>
		public static GameObject FindWithTag (string tag) => Engine.objects.Find (o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool started;

		/// <summary>Runs the routine at once up to its first yield.</summary>
		public void StartCoroutine (IEnumerator routine) => Engine.Resume (new Engine.Timer { owner = this, routine = routine });

		/// <summary>Stops that same enumerator only.</summary>
		public void StopCoroutine (IEnumerator routine) => Engine.timers.RemoveAll (t => t.routine == routine);

		public void Invoke (string methodName, float time) =>
			Engine.timers.Add (new Engine.Timer { owner = this, method = methodName, due = Time.time + time });
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent { get => parentTransform; set => SetParent (value); }

		/// <summary>The world position and rotation stay.</summary>
		public void SetParent (Transform newParent) {
			// localScale is left as it is, so under a scaled parent the world scale changes,
			// whereas Unity's SetParent also keeps the world scale.
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			position = p;
			rotation = r;
		}

		public Vector3 position {
			get => parentTransform is null ? localPosition : parentTransform.TransformPoint (localPosition);
			set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint (value);
		}

		public Quaternion rotation {
			get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value.x, value.y, value.z); }

		public Transform GetChild (int index) => children [index];

		public Vector3 TransformPoint (float x, float y, float z) => TransformPoint (new Vector3 (x, y, z));

		public Vector3 TransformPoint (Vector3 point) {
			Vector3 inParent = localPosition + localRotation * Vector3.Scale (localScale, point);
			return parentTransform is null ? inParent : parentTransform.TransformPoint (inParent);
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			Vector3 inParent = parentTransform is null ? point : parentTransform.InverseTransformPoint (point);
			Vector3 p = Quaternion.Inverse (localRotation) * (inParent - localPosition);
			return new Vector3 (p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void LookAt (Transform target, Vector3 worldUp) => LookAt (target.position, worldUp);
		public void LookAt (Vector3 worldPosition) => LookAt (worldPosition, Vector3.up);

		public void LookAt (Vector3 worldPosition, Vector3 worldUp) {
			if ((worldPosition - position).magnitude > 0f)
				rotation = Quaternion.LookRotation (worldPosition - position, worldUp);
		}
	}

	/// <summary>The transform of a UI object; its position is in screen pixels.</summary>
	public class RectTransform : Transform {
	}
}
