// Stand-in for the Unity engine: objects, components, the scene and coroutines, written from what
// the scripts in src/ call. Scene objects are every GameObject whose root is not a prefab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		public static void DontDestroyOnLoad (Object target) {
			((target as GameObject) ?? ((Component)target).gameObject).m_Kept = true;
		}

		// Copies the object with its children and components into the scene, wakes the copy and
		// returns the copy of what it was given.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			Component component = original as Component;
			GameObject source = component == null ? original as GameObject : component.gameObject;
			GameObject copy = source.Copy (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.name = source.name + "(Clone)";
			foreach (MonoBehaviour b in copy.GetComponentsInChildren<MonoBehaviour> ())
				b.Send ("Awake");
			Object made = component == null ? copy : copy.m_Components[source.m_Components.IndexOf (component)];
			return (T)made;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> s_All = new List<GameObject> ();
		internal List<Component> m_Components = new List<Component> ();
		internal bool m_Prefab, m_Kept, m_Destroyed;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			s_All.Add (this);
		}

		GameObject Root { get { return transform.parent == null ? this : transform.parent.gameObject.Root; } }
		internal bool InScene { get { return !Root.m_Prefab && !m_Destroyed; } }
		internal bool Kept { get { return Root.m_Kept; } }
		internal bool Active { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.Active); } }

		internal static List<GameObject> Scene () {
			return s_All.FindAll (g => g.InScene);
		}

		public static GameObject Find (string name) {
			return s_All.Find (g => g.InScene && g.Active && g.name == name);
		}

		/// <summary>
		/// A tag that is not defined finds nothing here, and the tag field accepts any string,
		/// while Unity throws in both cases.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return s_All.FindAll (g => g.InScene && g.Active && g.tag == tag).ToArray ();
		}

		/// <summary>
		/// Only sets the flag: this stub sends no OnEnable or OnDisable, which Unity sends.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		void Attach (Component c) {
			c.gameObject = this;
			m_Components.Add (c);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			Attach (c);
			if (InScene)
				(c as MonoBehaviour)?.Send ("Awake");
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in m_Components)
				if (c is T t)
					return t;
			return default (T);
		}

		// Those of this object and of its active children, as Unity does by default.
		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T> ();
			foreach (Component c in m_Components)
				if (c is T t)
					found.Add (t);
			foreach (Transform child in transform)
				if (child.gameObject.activeSelf)
					found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			copy.transform.SetParent (parent);
			copy.transform.m_LocalPosition = transform.m_LocalPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in m_Components)
				if (!(c is Transform))
					copy.Attach (c.Clone ());
			foreach (Transform child in transform)
				child.gameObject.Copy (copy.transform);
			return copy;
		}

		// Calls the scripts' message method of that name, private or public, as Unity does.
		internal void Send (string message, params object[] args) {
			foreach (Component c in m_Components.ToArray ())
				(c as MonoBehaviour)?.Send (message, args);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> () {
			return gameObject.GetComponentsInChildren<T> ();
		}

		/// <summary>
		/// MemberwiseClone copies each field shallowly, so a reference to another object of the
		/// copied hierarchy still points at the original, while Unity's Instantiate points such
		/// references at the copies.
		/// </summary>
		internal Component Clone () {
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool m_Started;

		internal void Send (string message, params object[] args) {
			MethodInfo method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (this, args);
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { m_Owner = this, m_Routine = routine };
			c.Resume ();
			if (!c.m_Done)
				Coroutine.s_Running.Add (c);
			return c;
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform parent;
		List<Transform> m_Children = new List<Transform> ();
		internal Vector3 m_LocalPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return parent == null ? m_LocalPosition : parent.position + parent.rotation * m_LocalPosition; }
			set { m_LocalPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public void SetParent (Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent?.m_Children.Remove (this);
			parent = p;
			p?.m_Children.Add (this);
			position = pos;
			rotation = rot;
		}

		public void Translate (Vector3 translation, Transform relativeTo) {
			position = position + relativeTo.rotation * translation;
		}

		public IEnumerator GetEnumerator () {
			return m_Children.ToArray ().GetEnumerator ();
		}
	}

	public sealed class Coroutine {
		internal static List<Coroutine> s_Running = new List<Coroutine> ();
		/// <summary>
		/// In Host.Step only the owner's leaving the scene ends a coroutine; deactivating its
		/// GameObject does not, though Unity stops coroutines then.
		/// </summary>
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal bool m_Done;
		object m_Wait;
		float m_Until;
		int m_Frame;

		internal void Resume () {
			m_Frame = Time.s_Frame;
			m_Done = !m_Routine.MoveNext ();
			m_Wait = m_Done ? null : m_Routine.Current;
			if (m_Wait is WaitForSeconds w)
				m_Until = Time.time + w.m_Seconds;
		}

		// null waits one frame, WaitForSeconds that much game time, a Coroutine until it has finished.
		internal bool Ready {
			get {
				if (Time.s_Frame == m_Frame)
					return false;
				if (m_Wait is WaitForSeconds)
					return Time.time >= m_Until;
				return !(m_Wait is Coroutine c) || c.m_Done;
			}
		}
	}

	public sealed class WaitForSeconds {
		internal float m_Seconds;

		public WaitForSeconds (float seconds) {
			m_Seconds = seconds;
		}
	}

	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored: AddComponent here adds no required component, while Unity adds it
		/// along with the script.
		/// </summary>
		public RequireComponent (Type requiredComponent) {
		}
	}
}
