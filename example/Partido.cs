// Does Unity's part for the match scene. It builds the scene as the Unity scene would
// hold it, on the stand-in in stubs/, then reads the host's events, one a line, from standard
// input and after each prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Partido {

	/// <summary>
	/// Game seconds that each Host.Step advances. Every event that plays ends with one such frame,
	/// and wait t steps frames until about t seconds have passed in all; wait 0 steps only the
	/// closing frame.
	/// </summary>
	public const float Frame = 0.02f;
	public GameManager gm;
	public GameObject balon, goalLocal, goalVisitante, poste, ventana;
	public ShowSliderValue slider;
	public CambiarCamisetaChapas camiseta;

	/// <summary>
	/// Puts a scene object 0.5 above the pitch at (x, z). With the camera looking straight down, x
	/// and z form the pitch plane and y is the height.
	/// </summary>
	static GameObject Objeto (string name, float x, float z) {
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, 0.5f, z);
		return go;
	}

	/// <summary>
	/// SetParent keeps the child's world position, the origin, so the child does not move to where
	/// the parent stands.
	/// </summary>
	static GameObject Hijo (GameObject padre, string name) {
		GameObject go = new GameObject (name);
		go.transform.SetParent (padre.transform);
		return go;
	}

	/// <summary>
	/// The fan is made a prefab, so FindGameObjectsWithTag sees only its copies in the scene. The
	/// copies keep the tag, which is Publico for PublicoStadio and PublicoLat for any other name,
	/// and they keep the material named after the fan.
	/// </summary>
	static GameObject Publico (string name) {
		GameObject fan = Host.Prefab (new GameObject (name));
		fan.tag = name == "PublicoStadio" ? "Publico" : "PublicoLat";
		fan.AddComponent<MeshRenderer> ().material = new Material (name);
		fan.AddComponent<Animator> ();
		return fan;
	}

	// The kits are set as the menu scene would set them, when VariablesGlobales is first made: a
	// scene loaded later keeps the one that DontDestroyOnLoad kept.
	public static Partido Build (string kit1, string kit2) {
		Partido p = new Partido ();
		if (GameObject.Find ("VariablesGlobales") == null) {
			GameObject vg = new GameObject ("VariablesGlobales");
			// The music starts here so that Estado's sounds field and the tests can tell whether
			// the match stops it.
			vg.AddComponent<AudioSource> ().Play ();
			VariablesGlobales globales = vg.AddComponent<VariablesGlobales> ();
			globales.setVaribleplayer1 (kit1);
			globales.setVaribleplayer2 (kit2);
		}
		// Estado and the tests look these two sources up by name, and Estado reads them with no
		// null check, so both must exist.
		new GameObject ("SFXGoal").AddComponent<AudioSource> ();
		new GameObject ("SFXFin").AddComponent<AudioSource> ();
		GameObject cam = new GameObject ("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3 (0f, 20f, -1.2f);
		cam.transform.rotation = Quaternion.Euler (90f, 0f, 0f);
		cam.AddComponent<Camera> ().orthographicSize = 15f;
		p.balon = new GameObject ("BalonBlancoNegro");
		p.balon.AddComponent<Rigidbody> ();
		p.goalLocal = Objeto ("PorteriaLocal", 0f, 12f);
		p.goalLocal.AddComponent<GoalLocal> ();
		p.goalVisitante = Objeto ("PorteriaVisitante", 0f, -14f);
		p.goalVisitante.AddComponent<GoalVisitante> ();
		p.poste = Objeto ("Poste", 3f, 12f);
		p.poste.AddComponent<ScriptRebote> ();
		GameObject camiseta = new GameObject ("Camiseta");
		camiseta.AddComponent<MeshRenderer> ();
		p.camiseta = camiseta.AddComponent<CambiarCamisetaChapas> ();
		// The order matters: indices 0 to 2 go to GameManager below, and 3 and 4 get the score
		// scripts.
		Text[] textos = new[] { "GoalText", "MarcadorLocal", "MarcadorVisitor", "ScoreLocal", "ScoreVisitor" }
			.Select (name => new GameObject (name).AddComponent<Text> ()).ToArray ();
		textos[3].gameObject.AddComponent<ScoreManagerLocal> ();
		textos[4].gameObject.AddComponent<ScoreManagerVisitor> ();
		p.ventana = new GameObject ("Ventana");
		p.ventana.AddComponent<TiltWindow> ();
		// The label is a child of the window, so its world rotation follows the window's tilt.
		GameObject etiqueta = Hijo (p.ventana, "SliderLabel");
		etiqueta.AddComponent<Text> ();
		p.slider = etiqueta.AddComponent<ShowSliderValue> ();

		// The chapa template is a prefab, so it is never updated itself. Chapa looks the pieces up
		// only under the names chapaInstantiate0 to chapaInstantiate7.
		GameObject chapa = Host.Prefab (new GameObject ("ChapaP1"));
		Rigidbody chapaRigid = chapa.AddComponent<Rigidbody> ();
		chapa.AddComponent<MeshRenderer> ().material = new Material ("Chapa");
		// The crest's renderer comes right after the chapa's own in GetComponentsInChildren, which
		// is why the tests read index 1 for the kit. The Turno child is found by its UITurno tag.
		Hijo (chapa, "Escudo").AddComponent<MeshRenderer> ().material = new Material ("Escudo");
		Hijo (chapa, "Turno").tag = "UITurno";
		chapa.AddComponent<ChapaShooting> ();
		chapa.AddComponent<ChapaP1Movement> ();

		GameManager gm = p.gm = new GameObject ("GameManager").AddComponent<GameManager> ();
		gm.balon = p.balon;
		gm.ChapaP1 = chapaRigid;
		gm.PublicoStadio = Publico ("PublicoStadio");
		gm.PublicoLat = Publico ("PublicoLat");
		gm.Confeti = new GameObject ("Confeti").AddComponent<ParticleSystem> ();
		gm.m_GoalText = textos[0];
		gm.m_MarcadorLocal = textos[1];
		gm.m_MarcadorVisitor = textos[2];
		// Spawn points 0..3 on the visitante half, 4..7 on the local half.
		gm.m_Chapas = new ManagerChapaP1[8];
		// Worked: spawn 5 sits at x = 3 * 1 - 4.5 = -1.5, z 5. The four x positions of a side are
		// -4.5, -1.5, 1.5 and 4.5.
		for (int i = 0; i < 8; i++)
			gm.m_Chapas[i] = new ManagerChapaP1 { m_SpawnPoint = Objeto ("Spawn" + i, 3f * (i % 4) - 4.5f, i < 4 ? -7f : 5f).transform };
		// The seven team materials, filled by name as the scene file fills them.
		foreach (string equipo in new[] { "RealMadrid", "Barcelona", "Atletico", "Betis", "Valencia", "Rayo", "Sevilla" }) {
			Material m = new Material (equipo);
			// The field names must match these strings exactly, because GetField gives null for a
			// missing name and SetValue on null throws. Both scripts get the same Material object.
			typeof (GameManager).GetField (equipo).SetValue (gm, m);
			typeof (CambiarCamisetaChapas).GetField (equipo).SetValue (p.camiseta, m);
		}
		// One frame before returning: Step keeps calling Start until no behaviour is left
		// unstarted, so objects made during Start are started too, and the scene can be read
		// straight after Build.
		Host.Step (Frame);
		return p;
	}

	public GameObject Chapa (int i) {
		// Null when that piece is not in the scene, for example after a level load.
		return GameObject.Find ("chapaInstantiate" + i);
	}

	// One event of the host; false when the line cannot be read.
	public bool Play (string line) {
		// Words are split on spaces with empty ones dropped. Every word after the first is read as
		// an invariant-culture float, and any that fails to parse becomes NaN, which sets numeros
		// false. swipe 4 0 80 gives n = {4, 0, 80}, while goal local gives {NaN}, which goal does
		// not check.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = w.Skip (1).Select (s => float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray ();
		bool numeros = !n.Any (float.IsNaN);
		// An empty line selects the empty string and falls to default, so it is not read.
		switch (w.Length == 0 ? "" : w[0]) {
		case "swipe":
			// The chapa index is truncated, so swipe 4.7 0 80 flicks chapa 4.
			if (w.Length != 4 || !numeros || Chapa ((int)n[0]) == null)
				return false;
			// Worked: chapa 4 at spawn (-4.5, 5) is pressed at screen (310, 424), and swipe 4 0 80
			// releases at (310, 504).
			Vector3 desde = Camera.main.WorldToScreenPoint (Chapa ((int)n[0]).transform.position);
			// Press, a frame, move, a frame, then release, which the closing frame below reports.
			// Each edge needs a frame of its own, because Step clears both edges after every
			// frame.
			Host.Press (desde);
			Host.Step (Frame);
			Host.Move (desde + new Vector3 (n[1], n[2], 0f));
			Host.Step (Frame);
			Host.Release ();
			break;
		case "tap":
			if (w.Length != 3 || !numeros)
				return false;
			Host.Press (new Vector3 (n[0], n[1], 0f));
			Host.Step (Frame);
			Host.Release ();
			break;
		case "goal":
			if (w.Length != 2 || (w[1] != "local" && w[1] != "visitante"))
				return false;
			// Contact sends OnCollisionEnter both ways only when the ball and the goal are both
			// active in the scene, so a goal line while the ball is hidden changes nothing.
			Host.Contact (balon, w[1] == "local" ? goalLocal : goalVisitante);
			break;
		case "post":
			// post checks none of its words, so anything after it is ignored.
			Host.Contact (balon, poste);
			break;
		case "wait":
			if (w.Length != 2 || !numeros)
				return false;
			// Worked: wait 1 steps about 49 frames here plus the closing one below, about a second
			// of game time. Float sums can shift the count by one.
			for (float t = Frame; t < n[0]; t += Frame)
				Host.Step (Frame);
			break;
		case "menu":
			// menu and slider return before the closing frame, so neither steps a frame.
			gm.Menu ();
			return true;
		case "slider":
			if (w.Length != 2 || !numeros)
				return false;
			slider.UpdateLabel (n[0]);
			return true;
		case "mouse":
			if (w.Length != 3 || !numeros)
				return false;
			// Only moves the pointer, with no press; its effect shows in the frames that follow,
			// starting with the closing one.
			Host.Move (new Vector3 (n[0], n[1], 0f));
			break;
		default:
			return false;
		}
		Host.Step (Frame);
		return true;
	}

	/// <summary>
	/// Only x and z, each to two decimals: (1.234, 0.5, -3.456) gives "(1.23, -3.46)". Estado
	/// compares these strings, so a move that leaves them unchanged is not reported.
	/// </summary>
	static string Lugar (Vector3 v) {
		return string.Format (CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", v.x, v.z);
	}

	List<GameObject> Moviles () {
		// The pieces in the scene in index order, with the ball last.
		List<GameObject> moviles = Enumerable.Range (0, 8).Select (Chapa).Where (c => c != null).ToList ();
		moviles.Add (balon);
		return moviles;
	}

	static string Colores (string tag) {
		// Counts fans by material name, in the order each name first appears: two fans in Rayo and
		// then one in Atletico give "Rayo 2, Atletico 1". Only copies in the scene are counted.
		return string.Join (", ", GameObject.FindGameObjectsWithTag (tag).GroupBy (f => f.GetComponent<MeshRenderer> ().material.name).Select (g => g.Key + " " + g.Count ()));
	}

	/// <summary>
	/// Builds one line of what a player sees after an event. It gives the distinct tags of active
	/// UITurno children as the turn and the indices with constraints other than None as frozen. It
	/// reports as moved each object missing from antes or whose place string changed, and names the
	/// sources that are playing. It averages the Animator speed of both stands, which throws when
	/// no fan is in the scene.
	/// </summary>
	public string Estado (Dictionary<GameObject, Vector3> antes) {
		List<GameObject> moviles = Moviles (), chapas = moviles.Take (8).ToList ();
		IEnumerable<string> turno = chapas.SelectMany (c => c.transform.Cast<Transform> ())
			.Where (t => t.tag.StartsWith ("UITurno") && t.gameObject.activeSelf).Select (t => t.tag).Distinct ();
		IEnumerable<int> frozen = Enumerable.Range (0, chapas.Count).Where (i => chapas[i].GetComponent<Rigidbody> ().constraints != RigidbodyConstraints.None);
		IEnumerable<string> moved = moviles.Where (g => !antes.ContainsKey (g) || Lugar (antes[g]) != Lugar (g.transform.position))
			.Select (g => g.name + " " + Lugar (g.transform.position));
		IEnumerable<string> sounds = new[] { "VariablesGlobales", "SFXGoal", "SFXFin" }.Where (s => GameObject.Find (s).GetComponent<AudioSource> ().isPlaying);
		float[] speeds = GameObject.FindGameObjectsWithTag ("Publico").Concat (GameObject.FindGameObjectsWithTag ("PublicoLat")).Select (f => f.GetComponent<Animator> ().speed).ToArray ();
		return string.Format (CultureInfo.InvariantCulture,
			"  text \"{0}\" | score {1}-{2} | turn {3} | frozen {4} | moved {5} | ball {6} | confetti {7} | sounds {8} | crowd {9:0.00}",
			gm.m_GoalText.text, gm.m_MarcadorLocal.text, gm.m_MarcadorVisitor.text, string.Join (",", turno),
			string.Join (",", frozen), string.Join ("; ", moved), balon.activeSelf ? "shown" : "hidden",
			gm.Confeti.enableEmission ? "on" : "off", string.Join (",", sounds), speeds.Average ());
	}

	// Builds the match and says, once, how many fans show each team's colours.
	static Partido Empezar (string kit1, string kit2) {
		Partido p = Build (kit1, kit2);
		Console.WriteLine ("match: end stands " + Colores ("Publico") + "; side stands " + Colores ("PublicoLat"));
		return p;
	}

	public static void Main (string[] args) {
		// Exactly two arguments set both kits; any other count falls back to Icon4 and Icon5.
		string kit1 = args.Length == 2 ? args[0] : "Icon4", kit2 = args.Length == 2 ? args[1] : "Icon5";
		Partido p = Empezar (kit1, kit2);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Positions are taken before each event so that Estado can tell what the event moved.
			Dictionary<GameObject, Vector3> antes = p.Moviles ().ToDictionary (g => g, g => g.transform.position);
			Console.WriteLine ("> " + line);
			if (!p.Play (line)) {
				Console.WriteLine ("  cannot read this line: skipped");
			} else if (Host.levelLoaded != null) {
				Console.WriteLine ("  level " + Host.levelLoaded + " loaded");
				Host.levelLoaded = null;
				p = Empezar (kit1, kit2);
			} else {
				// slider lines add the label's text. mouse lines add where the window's forward
				// axis (0, 0, 1) points after its rotation, given as x and z.
				Console.WriteLine (p.Estado (antes) + (line.StartsWith ("slider") ? " | slider " + p.slider.GetComponent<Text> ().text : "")
					+ (line.StartsWith ("mouse") ? " | window faces " + Lugar (p.ventana.transform.rotation * new Vector3 (0f, 0f, 1f)) : ""));
			}
		}
	}
}
