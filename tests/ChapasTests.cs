using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene and the engine's state are global, as in Unity: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class ChapasTests {

	/// <summary>
	/// xUnit makes a new instance for each test, so Clear runs before every one. It removes kept
	/// objects too, so VariablesGlobales is made again with that test's kits.
	/// </summary>
	public ChapasTests () {
		Host.Clear ();
	}

	static bool Frozen (GameObject chapa) {
		return chapa.GetComponent<Rigidbody> ().constraints != RigidbodyConstraints.None;
	}

	// Whether the turn indicator of chapa i shows.
	static bool Indicador (Partido p, int i) {
		// Single throws unless exactly one child has a tag starting with UITurno.
		return p.Chapa (i).transform.Cast<Transform> ().Single (t => t.tag.StartsWith ("UITurno")).gameObject.activeSelf;
	}

	// The side that kicks off shows its indicators; the other side's chapas are frozen.
	static void KicksOff (Partido p, bool local) {
		// Pieces 4 to 7 are the local side and 0 to 3 the visitante side, as Partido places their
		// spawn points.
		for (int i = 0; i < 8; i++) {
			Assert.Equal (local == (i >= 4), Indicador (p, i));
			Assert.Equal (local == (i < 4), Frozen (p.Chapa (i)));
		}
	}

	static Vector3[] Posiciones (Partido p) {
		return Enumerable.Range (0, 8).Select (i => p.Chapa (i).transform.position).ToArray ();
	}

	static VariablesGlobales Globales () {
		return GameObject.Find ("VariablesGlobales").GetComponent<VariablesGlobales> ();
	}

	[Fact]
	public void MatchStartDressesTheTeamsAndTheCrowdAndStopsTheMusic () {
		// Icon6 dresses the local side (4 to 7) as Atletico and Icon9 dresses the visitante side
		// (0 to 3) as Rayo, following the icon cases in CambiarCamisetaChapas.
		Partido p = Partido.Build ("Icon6", "Icon9");
		for (int i = 0; i < 8; i++) {
			GameObject chapa = p.Chapa (i);
			Assert.Equal (i < 4 ? "Player2" : "Player1", chapa.tag);
			Assert.Equal (i < 4 ? "Rayo" : "Atletico", chapa.GetComponentsInChildren<MeshRenderer> ()[1].material.name);
			Assert.Equal (p.gm.m_Chapas[i].m_SpawnPoint.position, chapa.transform.position);
			Assert.Equal (i >= 4, Indicador (p, i));
		}
		Assert.Equal (new Vector3 (0.865f, 0.57f, -1.2f), p.balon.transform.position);
		Assert.False (Globales ().getAudioSource ().isPlaying);
		GameObject[] lateral = GameObject.FindGameObjectsWithTag ("PublicoLat");
		Assert.Equal (new[] { "Atletico", "Rayo" }, lateral.Select (f => f.GetComponent<MeshRenderer> ().material.name).Distinct ().OrderBy (n => n));
		Assert.All (GameObject.FindGameObjectsWithTag ("Publico"), f => Assert.InRange (f.GetComponent<Animator> ().speed, 0f, 0.5f));
		Assert.All (lateral, f => Assert.InRange (f.GetComponent<Animator> ().speed, 0.2f, 0.7f));
	}

	[Fact]
	public void EachEndStandShowsOnlyItsPlayersKit () {
		Partido.Build ("Icon6", "Icon9");
		// The local goal is at z 12, so fans with a positive z stand at the local end and must
		// wear the local kit.
		foreach (GameObject fan in GameObject.FindGameObjectsWithTag ("Publico"))
			Assert.Equal (fan.transform.position.z > 0f ? "Atletico" : "Rayo", fan.GetComponent<MeshRenderer> ().material.name);
	}

	[Fact]
	public void ARightSidePressPassesTheTurnAndAWrongOneFreezesEveryChapa () {
		Partido p = Partido.Build ("Icon4", "Icon5");
		// A press on local chapa 4 with no drag hands the turn to the visitante: chapa 0's
		// indicator shows and chapa 4's hides.
		p.Play ("swipe 4 0 0");
		Assert.True (Indicador (p, 0));
		Assert.False (Indicador (p, 4));
		// The visitante's turn: a press on a local chapa, or on nothing, keeps it.
		foreach (string wrong in new[] { "swipe 5 0 0", "tap 400 500" }) {
			p.Play (wrong);
			Assert.All (Enumerable.Range (0, 8), i => Assert.True (Frozen (p.Chapa (i))));
		}
		// The visitante's own press hands the turn back and unfreezes all eight.
		p.Play ("swipe 0 0 0");
		Assert.False (Indicador (p, 0));
		Assert.True (Indicador (p, 4));
		Assert.DoesNotContain (Enumerable.Range (0, 8), i => Frozen (p.Chapa (i)));
	}

	[Fact]
	public void AFlickMovesTheRightSidesChapaAndNoneOnTheWrongSide () {
		Partido p = Partido.Build ("Icon4", "Icon5");
		Vector3[] antes = Posiciones (p);
		// Chapa 0 belongs to the visitante and it is the local turn, so no piece may move.
		p.Play ("swipe 0 0 80");
		p.Play ("wait 1");
		Assert.Equal (antes, Posiciones (p));
		p.Play ("swipe 4 0 80");
		p.Play ("wait 1");
		Assert.True (p.Chapa (4).transform.position.z > antes[4].z + 1f);
	}

	[Fact]
	public void AGoalIsCountedAndShownAndTheSideThatConcededKicksOff () {
		Partido p = Partido.Build ("Icon4", "Icon5");
		p.Play ("wait 1");
		p.Play ("swipe 4 0 80");
		p.Play ("swipe 1 0 80");
		// A ball in the visitante goal counts in the visitante tally but shows on the local
		// scoreboard, and the visitante side kicks off.
		p.Play ("goal visitante");
		Assert.Equal (1, Globales ().getVaribleGoalVisitor ());
		Assert.False (p.balon.activeSelf);
		Assert.Equal ("1", p.gm.m_MarcadorLocal.text);
		Assert.Equal ("GOAL!!!", p.gm.m_GoalText.text);
		Assert.True (p.gm.Confeti.enableEmission);
		Assert.True (GameObject.Find ("SFXGoal").GetComponent<AudioSource> ().isPlaying);
		Assert.All (GameObject.FindGameObjectsWithTag ("Publico"), f => Assert.InRange (f.GetComponent<Animator> ().speed, 0.8f, 1.3f));
		KicksOff (p, false);
		// Within four seconds the text reads READY?, every piece is back on its spawn point and
		// the ball is shown again at its start.
		p.Play ("wait 4");
		Assert.Equal ("READY?", p.gm.m_GoalText.text);
		Assert.Equal (p.gm.m_Chapas.Select (m => m.m_SpawnPoint.position), Posiciones (p));
		Assert.True (p.balon.activeSelf);
		Assert.Equal (new Vector3 (0.865f, 0.57f, -1.2f), p.balon.transform.position);
	}

	[Fact]
	public void AGoalInTheLocalGoalAfterALocalPressFreezesOnlyTheVisitantes () {
		Partido p = Partido.Build ("Icon4", "Icon5");
		p.Play ("wait 1");
		p.Play ("swipe 4 0 0");
		// The mirror case: the local tally and the visitante scoreboard count this goal, and the
		// local side kicks off.
		p.Play ("goal local");
		Assert.Equal (1, Globales ().getVaribleGoalLocal ());
		Assert.False (p.balon.activeSelf);
		Assert.Equal ("1", p.gm.m_MarcadorVisitor.text);
		KicksOff (p, true);
	}

	[Fact]
	public void TheSecondGoalEndsTheMatch () {
		Partido p = Partido.Build ("Icon4", "Icon5");
		p.Play ("wait 1");
		p.Play ("goal local");
		p.Play ("wait 9");
		p.Play ("goal local");
		p.Play ("wait 4");
		// After the second goal, full time shows within four seconds. Four more seconds load level
		// 0 with the tally reset.
		Assert.Equal ("FULL TIME", p.gm.m_GoalText.text);
		Assert.True (GameObject.Find ("SFXFin").GetComponent<AudioSource> ().isPlaying);
		p.Play ("wait 4");
		Assert.Equal (0, Host.levelLoaded);
		Assert.Equal (0, Globales ().getVaribleGoalLocal ());
	}

	[Fact]
	public void TheMenuButtonResetsTheMatchAndKeepsVariablesGlobales () {
		Partido p = Partido.Build ("Icon6", "Icon9");
		VariablesGlobales globales = Globales ();
		p.Play ("wait 1");
		p.Play ("goal local");
		// On the local turn a press on nothing leaves the shot flag down; the menu flips it up.
		p.Play ("tap 400 500");
		// Level 1 loads and GameManager goes with the scene. The same VariablesGlobales survives,
		// but its tally is zeroed and its kits are back at Icon4 and Icon5, even though the match
		// used Icon6 and Icon9.
		p.Play ("menu");
		Assert.Equal (1, Host.levelLoaded);
		Assert.Null (GameObject.Find ("GameManager"));
		Assert.Same (globales, Globales ());
		Assert.Equal (0, globales.getVaribleGoalLocal ());
		Assert.Equal ("Icon4", globales.getVaribleplayer1 ());
		Assert.Equal ("Icon5", globales.getVaribleplayer2 ());
		Assert.True (globales.getboolShoot ());
	}

	[Fact]
	public void ChapaControlDressesResetsAndEnables () {
		Partido p = Partido.Build ("Icon4", "Icon5");
		ManagerChapaP1 control = p.gm.m_Chapas[5];
		MeshRenderer camiseta = GameObject.Find ("Camiseta").GetComponent<MeshRenderer> ();
		control.Setup ("Icon6");
		Assert.Equal ("Atletico", camiseta.material.name);
		control.Setup ("Icon10");
		Assert.Equal ("Sevilla", camiseta.material.name);
		// Icon11 has no case, so the shirt stays Sevilla.
		control.Setup ("Icon11");
		Assert.Equal ("Sevilla", camiseta.material.name);

		p.Chapa (5).transform.position = new Vector3 (9f, 0.5f, 9f);
		control.Reset ();
		Assert.Equal (control.m_SpawnPoint.position, p.Chapa (5).transform.position);

		p.Chapa (5).GetComponent<ChapaShooting> ().enabled = false;
		p.Chapa (5).GetComponent<ChapaP1Movement> ().enabled = false;
		control.EnableControl ();
		Assert.True (p.Chapa (5).GetComponent<ChapaShooting> ().enabled);
		Assert.True (p.Chapa (5).GetComponent<ChapaP1Movement> ().enabled);
	}

	[Fact]
	public void ScoreLabelsShowTheirStaticScoreFromZero () {
		ScoreManagerLocal.scoreLocal = 5;
		Partido p = Partido.Build ("Icon4", "Icon5");
		Text local = GameObject.Find ("ScoreLocal").GetComponent<Text> ();
		// Build's single frame brings the label to 0, even though the static was 5 beforehand.
		Assert.Equal ("0", local.text);
		ScoreManagerLocal.scoreLocal = 3;
		ScoreManagerVisitor.scoreVisitor = 2;
		// wait 0 runs no loop pass, so it steps only the closing frame, and that one frame is
		// enough for both labels to show the new statics.
		p.Play ("wait 0");
		Assert.Equal ("3", local.text);
		Assert.Equal ("2", GameObject.Find ("ScoreVisitor").GetComponent<Text> ().text);
	}

	[Fact]
	public void MenuWindowShowsThePercentageAndTiltsTowardTheMouse () {
		Partido p = Partido.Build ("Icon4", "Icon5");
		p.slider.UpdateLabel (0.456f);
		Assert.Equal ("46%", p.slider.GetComponent<Text> ().text);
		// The pointer sits at the left edge, half way up. After three seconds the window has
		// turned fully to -range.x about y, to within 1e-4 per component.
		p.Play ("mouse 0 300");
		p.Play ("wait 3");
		Quaternion tilt = p.ventana.transform.localRotation;
		Quaternion edge = Quaternion.Euler (0f, -p.ventana.GetComponent<TiltWindow> ().range.x, 0f);
		Assert.Equal (new[] { edge.x, edge.y, edge.z, edge.w }, new[] { tilt.x, tilt.y, tilt.z, tilt.w }, (a, b) => Math.Abs (a - b) < 1e-4f);
	}

	[Fact]
	public void ThePostShiftsTheBallAlongTheCamerasRightAxis () {
		Partido p = Partido.Build ("Icon4", "Icon5");
		// Euler(90, 90, 0) turns the camera's right axis (1, 0, 0) into (0, 0, -1), so the post's
		// shift of one Frame shows as -z with no x.
		Camera.main.transform.rotation = Quaternion.Euler (90f, 90f, 0f);
		Vector3 antes = p.balon.transform.position;
		p.Play ("post");
		Vector3 shift = p.balon.transform.position - antes;
		Assert.Equal (0f, shift.x, 4);
		Assert.Equal (-Partido.Frame, shift.z, 4);
	}
}
