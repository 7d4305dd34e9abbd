// Stand-in for the Unity engine: input, screen, time, scene loading, and the renderers, sounds and
// texts that the scripts set. Nothing is drawn or heard: each keeps the state that the scripts set.
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Input {
		internal static bool s_Down, s_Up;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && s_Down;
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && s_Up;
		}
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public static class Time {
		internal static int s_Frame;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Application {
		public static void LoadLevel (int index) {
			SceneManager.LoadScene (index);
		}
	}

	public class Material : Object {
		public Material (string name) {
			this.name = name;
		}
	}

	public class MeshRenderer : Component {
		public Material material;
	}

	public class Animator : Behaviour {
		public float speed = 1f;
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// There are no scene files: every scene object but those kept by DontDestroyOnLoad is
		// destroyed, and the level asked for is left for the host to read.
		public static void LoadScene (int sceneBuildIndex) {
			foreach (GameObject g in GameObject.s_All)
				g.m_Destroyed = !g.Kept;
			GameObject.s_All.RemoveAll (g => g.m_Destroyed);
			Host.levelLoaded = sceneBuildIndex;
		}
	}
}
