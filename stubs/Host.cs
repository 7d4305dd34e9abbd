// Stand-in for the Unity engine: the host's side. The example and the tests build the scene with
// it, step its frames, feed the mouse and report the contacts that Unity's physics would find.
using System.Collections.Generic;

namespace UnityEngine {

	public static class Host {
		public static int? levelLoaded;

		// Keeps the object out of the scene: it is never found, woken or updated, only copied.
		public static GameObject Prefab (GameObject go) {
			go.m_Prefab = true;
			return go;
		}

		public static void Press (Vector3 position) {
			Input.mousePosition = position;
			Input.s_Down = true;
		}

		public static void Move (Vector3 position) {
			Input.mousePosition = position;
		}

		public static void Release () {
			Input.s_Up = true;
		}

		public static void Contact (GameObject a, GameObject b) {
			if (a.InScene && a.Active && b.InScene && b.Active) {
				a.Send ("OnCollisionEnter", new Collision (b));
				b.Send ("OnCollisionEnter", new Collision (a));
			}
		}

		// One frame: Start, Update, coroutines, physics; then the input edges clear and time advances.
		public static void Step (float deltaTime) {
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> pending;
			while ((pending = Behaviours (b => !b.m_Started)).Count > 0)
				foreach (MonoBehaviour b in pending) {
					b.m_Started = true;
					b.Send ("Start");
				}
			foreach (MonoBehaviour b in Behaviours (b => b.m_Started))
				if (b.gameObject.InScene && b.enabled && b.gameObject.Active)
					b.Send ("Update");
			List<Coroutine> running = Coroutine.s_Running;
			for (int i = 0; i < running.Count; i++) {
				if (!running[i].m_Owner.gameObject.InScene)
					running[i].m_Done = true;
				else if (running[i].Ready)
					running[i].Resume ();
			}
			running.RemoveAll (c => c.m_Done);
			foreach (GameObject g in GameObject.Scene ())
				if (g.Active)
					g.GetComponent<Rigidbody> ()?.Step (deltaTime);
			Input.s_Down = Input.s_Up = false;
			Time.time += deltaTime;
			Time.s_Frame++;
		}

		// Empties the scene, kept objects too, so that the next one starts afresh.
		public static void Clear () {
			Input.s_Down = Input.s_Up = false;
			foreach (GameObject g in GameObject.s_All)
				g.m_Destroyed = true;
			GameObject.s_All.Clear ();
			Coroutine.s_Running.Clear ();
			levelLoaded = null;
		}

		static List<MonoBehaviour> Behaviours (System.Predicate<MonoBehaviour> which) {
			List<MonoBehaviour> found = new List<MonoBehaviour> ();
			foreach (GameObject g in GameObject.Scene ())
				if (g.Active)
					foreach (Component c in g.m_Components)
						if (c is MonoBehaviour b && b.enabled && which (b))
							found.Add (b);
			return found;
		}
	}
}
