/*
 * Runs one football match played with chapas. At startup it reads the chosen team icons, the
 * running score and a shooting flag from the VariablesGlobales object, spawns eight chapas and a
 * crowd coloured with team materials, places the ball and starts GameLoop. Update polls the shared
 * score every frame, and a changed score sets m_Goal, which releases the RoundPlaying coroutine.
 * The loop then celebrates, resets the pieces, and either repeats or, once a side reaches
 * m_NumRoundsToWin, zeroes the globals and loads scene 0. Touches are raycast to find the pressed
 * chapa; indexes 0–3 form one side and 4–7 the other, and the pressed side is compared with
 * m_cambioTurno to allow the shot or freeze every chapa.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Counts goals, not rounds: GameLoop ends the match when either side's score from the globals
	/// reaches this value, so with 2 the second goal by one side triggers FULL TIME and scene 0.
	/// </summary>
	public int m_NumRoundsToWin = 2;         
	public float m_EndDelay = 3.5f;     
	public float m_StartDelay = 1f;         
    public Material Atletico;
    public Material Barcelona;
    public Material Betis;
    public Material Rayo;
    public Material RealMadrid;
    public Material Sevilla;
    public Material Valencia;

	private Material Materialchapa;
    private VariablesGlobales IconoPlayer;
	private VariablesGlobales GoalLocal;
	private VariablesGlobales GoalVisitor;
	private VariablesGlobales boolShooting;
	private VariablesGlobales audioSourceInicio;
    private string stringIconoPlayer2;
    private string stringIconoPlayer1;
    private string iconoPlayer;
    public GameObject m_ChapaPrefab;             // Reference to the prefab the players will control.
	public GameObject m_ChapaPrefabCamiseta;             // Reference to the prefab the players will control.
	public GameObject balon;            // Reference to the balon prefab.
	public ManagerChapaP1[] m_Chapas;          
	public Rigidbody ChapaP1;

	public GameObject PublicoStadio;
	public Animator[]  anim;
	public GameObject PublicoLat;
    public ParticleSystem Confeti;

	private CambiarCamisetaChapas m_camiseta;       // Reference to the script that changes the chapas' shirts.
	private WaitForSeconds m_StartWait;              // Used to have a delay whilst the round starts.
	private WaitForSeconds m_EndWait;                // Used to have a delay whilst the round or game ends.


	public Text m_GoalText;                   // Reference to the overlay Text to display the round messages.
	public Text m_MarcadorLocal;
	public Text m_MarcadorVisitor;

	/// <summary>
	/// Current scores, refreshed from the globals in Update each frame and compared against the two
	/// m_Marcador snapshots below to detect a new goal.
	/// </summary>
	private int m_GoalLocal;
	private int m_GoalVisitor;
	private int m_GoalNumber = 0;
	private int m_MarcadorGoalLocal; 
	private int m_MarcadorGoalVisitor;
    /// <summary>
    /// Update sets this true when a score changes, RoundPlaying polls it and RoundEnding clears it,
    /// so one goal yields one pass through GameLoop.
    /// </summary>
    private bool m_Goal; 
	/// <summary>
	/// False only after a valid release; the shot-finished block in Update sets it back to true so
	/// the turn change fires once per shot. Its first value comes from the stored shoot flag.
	/// </summary>
	private bool m_isShooting;
	/// <summary>
	/// Side allowed to shoot: true means chapas 0–3 (those detectarChapa returns true for), false
	/// means chapas 4–7.
	/// </summary>
	private bool m_cambioTurno;
	/// <summary>
	/// Side of the last pressed chapa as returned by detectarChapa: true for 0–3, false for 4–7 or
	/// for a press that hit no chapa.
	/// </summary>
	private bool m_chapaPulsadaCorrecta;
	/// <summary>
	/// Gate for the turn change: detectarChapa sets it to 0 on any chapa hit and Update sets it to
	/// 3 after switching turns, so each switch needs a fresh press. As a field it starts at 0, so
	/// on the first frame the switch can run without a press if the stored shoot flag was false.
	/// </summary>
	private int m_chapaPulsadaCorrectaINT;
	float spacing = 1f;
	float gridX = 24;
	float gridY = 4;
	private Rigidbody ChapaPlayer1;
	private GameObject[] canvasTurno1;
	private GameObject[] canvasTurno2;
	List<GameObject> m_chapa;
	List<Rigidbody> m_chapa_rigid;
	float pospublicoX = -12.5f;
	float pospublicoY = 2.5f;
	float pospublicoZ = 17.7f;
	string m_chapaPulsada;
	string m_Equipo;
	GameObject[] m_Publico;
	GameObject[] m_PublicoLat;
	/// <summary>
	/// Offset added to every crowd animation speed: 0 between goals, 0.8 during the goal
	/// celebration.
	/// </summary>
	float m_Random;
	AudioSource audioSource;
	AudioSource audioSourceSFXaplausos;
	AudioSource audioSourceSFXFin;

	private void Start()
	{
		//Detiene la musica establecida en las variables globales
        audioSourceInicio = GameObject.Find("VariablesGlobales").GetComponent<VariablesGlobales>();
        // The audio source held by the globals is stopped so it does not play over the match.
        audioSource = audioSourceInicio.getAudioSource();
        audioSource.Stop();

        audioSourceSFXaplausos = GameObject.Find("SFXGoal").GetComponent<AudioSource>();
        audioSourceSFXFin = GameObject.Find("SFXFin").GetComponent<AudioSource>();


        //Reinicia el mensaje de GO
		m_GoalText.text = string.Empty;

		// This line creates a WaitForSeconds object which will not entirely halt all processes after the time delay, but will prevent code in this routine after this is created from running until delay seconds has passed.
		m_StartWait = new WaitForSeconds (m_StartDelay);

		// This creates a WaitForSeconds object much like m_StartWait above.  The endWait gives a longer pause before the next round starts and gives players time to recover after the round.
		m_EndWait = new WaitForSeconds (m_EndDelay);
		

		//Recupera el marcador de la escena anterior
		GoalVisitor = GameObject.Find("VariablesGlobales").GetComponent<VariablesGlobales>();
		// Snapshot and current value start equal, so a score carried in from the previous scene
		// does not count as a new goal on the first frame.
		m_GoalVisitor = GoalVisitor.getVaribleGoalVisitor();  
		m_MarcadorGoalVisitor = m_GoalVisitor;

		GoalLocal = GameObject.Find("VariablesGlobales").GetComponent<VariablesGlobales>();
		m_GoalLocal = GoalLocal.getVaribleGoalLocal();  
		m_MarcadorGoalLocal =  m_GoalLocal;

		//El marcador viene de la escena anterior, comienza desactivado
		m_Goal = false;


		//Recuperamos el variable booleana global de la direccion del disparo
		boolShooting = GameObject.Find("VariablesGlobales").GetComponent<VariablesGlobales>();
		// Menu inverts this flag and stores it before leaving, so its value alternates between
		// scene loads that go through Menu.
		m_isShooting = boolShooting.getboolShoot();
		m_cambioTurno = true;
		m_chapaPulsadaCorrecta = true;

		//Crear lista y array publico
		m_chapa = new List<GameObject>();
		m_chapa_rigid = new List<Rigidbody>(); 
		m_Random = 0.0f;

		// conocerContrincantes fills the icon strings that generarEquipos and generarPublico read,
		// ResetChapas finds chapas by the names generarEquipos gives them, and the crowd arrays
		// must exist before RoundStarting sets their speeds. RoundStarting runs at once inside
		// StartCoroutine and clears the READY? text that ResetChapas just set.
		conocerContrincantes();
		generarEquipos();
		ResetChapas ();
		generarPublico ();
		// Once the chapas have been created, start the game.
		StartCoroutine (GameLoop());
	}


	/// <summary>
	/// Each frame: refresh the score texts, detect a new goal, then handle press, release and end
	/// of shot in that order, so a valid release and the turn switch happen in the same frame.
	/// </summary>
	private void Update()
	{

        //Recuperamos el valor mientras estamos en el Game
        m_GoalVisitor = GoalVisitor.getVaribleGoalVisitor();
        // m_MarcadorLocal is filled from the visitor count and m_MarcadorVisitor from the local
        // count.
        m_MarcadorLocal.text = string.Empty + m_GoalVisitor;
        m_GoalLocal = GoalLocal.getVaribleGoalLocal();
        m_MarcadorVisitor.text = string.Empty + m_GoalLocal;

        //Detectamos cuando hay un cambio de goal Visitante o local
        if (m_MarcadorGoalVisitor != m_GoalVisitor || m_MarcadorGoalLocal != m_GoalLocal) {

			// Only the side of the last press is checked: when the visitor count changed and the
			// last pressed chapa was one of 0–3, the UITurno2 indicators show, chapas 4–7 are
			// frozen and the turn flag flips. If the scoring count does not match the last pressed
			// side, neither branch runs and only m_Goal is set.
			if (m_MarcadorGoalVisitor != m_GoalVisitor && m_Equipo == "visitante") {
				// With eight chapas, i <= Length - 5 runs from 0 to 3, matching the four
				// indicators per side found in generarEquipos.
				for (int i = 0; i <= m_Chapas.Length - 5; i++) {
					canvasTurno2 [i].SetActive (true);
					canvasTurno1 [i].SetActive (false);
				}
				for (int i = 4; i < 8; i++) {
					m_chapa_rigid [i].constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
				m_cambioTurno = !m_cambioTurno;
			}

			// Mirror case for the local count and chapas 4–7: it shows UITurno1 and freezes chapas
			// 0–3.
			if (m_MarcadorGoalLocal != m_GoalLocal && m_Equipo == "local") {
				for (int i = 0; i <= m_Chapas.Length - 5; i++) {
					canvasTurno2 [i].SetActive (false);
					canvasTurno1 [i].SetActive (true);
				}
				for (int i = 0; i < 4; i++) {
					m_chapa_rigid [i].constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
				m_cambioTurno = !m_cambioTurno;
			}

			// The snapshots catch up so that each goal is reported once.
			m_MarcadorGoalVisitor = m_GoalVisitor;
			m_MarcadorGoalLocal = m_GoalLocal;
			m_Goal = true;
		}

		//Pulsación en móvil
		if (Input.GetMouseButtonDown(0))
		{
			// detectarChapa also records m_Equipo and resets the turn gate; a press on empty space
			// returns false, the same as a chapa from 4–7.
			m_chapaPulsadaCorrecta = detectarChapa ();
			m_isShooting = true;

			// Every chapa is unfrozen on press, whichever side was touched; the release decides
			// whether they stay free.
			for (int i = 0; i < m_Chapas.Length; i++) {
				m_chapa_rigid [i].constraints = RigidbodyConstraints.None;
			}
		}
			

		//Liberar pulsación en móvil
		if(Input.GetMouseButtonUp(0))
		{
			// Example: with m_cambioTurno true, a press on chapaInstantiate2 gives true == true
			// and the shot is allowed; a press on chapaInstantiate5 gives false, so all eight
			// chapas are frozen in position and rotation.
			if (m_chapaPulsadaCorrecta == m_cambioTurno) {
				m_isShooting = false;
				for (int i = 0; i < m_Chapas.Length; i++) {
					m_chapa_rigid [i].constraints = RigidbodyConstraints.None;
				}

			} else {
				for (int i = 0; i < m_Chapas.Length; i++) {
					m_chapa_rigid [i].constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
			}
		}


		//El disparo se ha terminado
		if (!m_isShooting && m_chapaPulsadaCorrectaINT < 3 && m_chapaPulsadaCorrecta == m_cambioTurno)
		{
			// m_isShooting false together with a gate below 3 only happens after a press and a
			// matching release. cambioTurno reads m_chapaPulsadaCorrecta before the flip, so after
			// chapas 0–3 shoot it shows UITurno1 and m_cambioTurno becomes false.
			cambioTurno ();
			m_cambioTurno = !m_cambioTurno;
			m_isShooting = true;
			m_chapaPulsadaCorrectaINT = 3;
		}

	}

	/// <summary>
	/// Player 2's icon colours chapas 0–3 and player 1's icon colours chapas 4–7.
	/// </summary>
	private void conocerContrincantes(){
		IconoPlayer = GameObject.Find("VariablesGlobales").GetComponent<VariablesGlobales>();
		stringIconoPlayer1 = IconoPlayer.getVaribleplayer1();
		stringIconoPlayer2 = IconoPlayer.getVaribleplayer2();
	}
	//Creamos las chapas de los equipos con el color de los iconos elegidos y las ponemos el Tag correspondiente
	private void generarEquipos(){

		// Relies on m_Chapas having eight entries: the tag split at 4, the turn loops and
		// detectarChapa's cases all use indexes 0–7.
		for (int i = 0; i < m_Chapas.Length; i++)
		{
			// The name chapaInstantiate plus the index is what ResetChapas and detectarChapa look
			// up, so it must stay unique and match the index.
			ChapaPlayer1 = Instantiate(ChapaP1, m_Chapas[i].m_SpawnPoint.position, m_Chapas[i].m_SpawnPoint.rotation);
			ChapaPlayer1.name = "chapaInstantiate" + i;
			m_Chapas[i].m_Instance = ChapaPlayer1.gameObject;

			if (i < 4) {
				ChapaPlayer1.tag = "Player2";
			} else {
				ChapaPlayer1.tag = "Player1";
			}
				
			MeshRenderer[] rend = ChapaPlayer1.GetComponentsInChildren<MeshRenderer> ();
			// The loop runs once with j = 1, so the team material goes on the second MeshRenderer
			// under the chapa and the prefab needs at least two. An icon outside Icon4–Icon10
			// leaves the prefab's own material.
			for(int j = 1; j <= 1; j++){
				if (i < 4) {
					iconoPlayer = stringIconoPlayer2;
				} else {
					iconoPlayer = stringIconoPlayer1;
				}
				switch (iconoPlayer) {
				case "Icon4":
					rend[j].material = RealMadrid; 
					break;
				case "Icon5":
					rend[j].material = Barcelona;
					break;
				case "Icon6":
					rend[j].material = Atletico;
					break;
				case "Icon7":
					rend[j].material = Betis;
					break;
				case "Icon8":
					rend[j].material = Valencia;
					break;
				case "Icon9":
					rend[j].material = Rayo;
					break;
				case "Icon10":
					rend[j].material = Sevilla;
					break;
				}
			}

			// Retag the turn indicators according to the chapa's team
			foreach (Transform child in ChapaPlayer1.transform) 
			{
				// Only direct children are visited. A child tagged UITurno becomes UITurno1 on
				// Player1 chapas (4–7) or UITurno2 on Player2 chapas (0–3).
				if (ChapaPlayer1.tag == "Player1") {
					if (child.transform.tag == "UITurno") {
						child.transform.tag = "UITurno1";
					}
				}else{
					if (child.transform.tag == "UITurno") {
						child.transform.tag = "UITurno2";
					}
				}
			}
		}
		// Cached once here because FindGameObjectsWithTag returns only active objects, and half of
		// them are deactivated just below. The order comes from the search, not from the chapa
		// index.
		canvasTurno1 = GameObject.FindGameObjectsWithTag ("UITurno1");
		canvasTurno2 = GameObject.FindGameObjectsWithTag ("UITurno2");
		// Starting state: indicators on chapas 4–7 shown, those on 0–3 hidden. Needs at least four
		// objects with each tag.
		for (int i = 0; i <= 3; i++) {
			canvasTurno1 [i].SetActive(true);
			canvasTurno2 [i].SetActive(false);
		}
	}

	//Bucle del juego repitiéndose tras meter gol.
	private IEnumerator GameLoop ()                                                   
	{
		// Start off by running the 'RoundStarting' coroutine but don't return until it's finished.
		yield return StartCoroutine (RoundStarting ());
        // Stops the confetti left on by the previous goal; the second call does the same before
        // the reset.
        Confeti.enableEmission = false;
        // Once the 'RoundStarting' coroutine is finished, run the 'RoundPlaying' coroutine but don't return until it's finished.
        yield return StartCoroutine (RoundPlaying());
        Confeti.enableEmission = false;
        // Once execution has returned here, run the 'RoundEnding' coroutine, again don't return until it's finished.
        yield return StartCoroutine (RoundEnding());

		// This code is not run until 'RoundEnding' has finished.  At which point check if a player has won the game.
		if (m_GoalLocal >= m_NumRoundsToWin || m_GoalVisitor >= m_NumRoundsToWin)
		{
			// Match over: scores and snapshots are zeroed locally and in the globals so the next
			// match starts at 0–0.
			m_GoalLocal = 0;
			m_GoalVisitor = 0;
			m_MarcadorGoalLocal = 0;
			m_MarcadorGoalVisitor = 0;
			GoalVisitor.setVaribleGoalVisitor (0);
			m_MarcadorLocal.text = string.Empty;
			GoalLocal.setVaribleGoalLocal (0);
			m_MarcadorVisitor.text = string.Empty;
			Application.LoadLevel (0); 
		}
		else
		{
			// No winner yet: a new GameLoop coroutine starts and the current one ends, so one loop
			// runs at a time.
			StartCoroutine (GameLoop ());
		}
	}


	/// <summary>
	/// Clears the text, then ResetChapas writes READY? or FULL TIME, which stays on screen through
	/// m_EndWait until the next RoundStarting clears it. A score change during the wait sets m_Goal
	/// again, so the next RoundPlaying ends at once.
	/// </summary>
	private IEnumerator RoundEnding ()
	{
		m_GoalText.text = string.Empty;
		ResetChapas();
		m_Goal = false;
		m_Random = 0f;
		yield return m_EndWait;
	}
		

	//Al inicio de la partida el publico se muve al 100%
	private IEnumerator RoundStarting ()
	{
		// Resetting m_Random returns crowd speeds to 0–0.5, or 0.2–0.7 for side stands.
		m_GoalText.text = string.Empty;
		m_Random = 0f;
		generarMovientoPublico();
		yield return m_StartWait;
	}
		

	//El gol es detectado en variable booleana y el equipo victorioso contabiliza su variable para saber quien gana la partida
	private IEnumerator RoundPlaying ()
	{
		m_GoalText.text = string.Empty;
		// Polls once per frame; Update is the only code here that sets m_Goal to true.
		while (!m_Goal)
		{
			// ... return on the next frame.
			yield return null;
		}
		m_GoalText.text = "GOAL!!!";
        Confeti.enableEmission = true;
        audioSourceSFXaplausos.Play();
		//El publico se mueve x2
		m_Random = 0.8f;
		// With m_Random at 0.8, main-stand speeds fall in 0.8–1.3 and side-stand speeds in
		// 1.0–1.5.
		generarMovientoPublico();
		yield return m_EndWait;
	}


	//Las chapas se reinician en sus posiciones y se posiciona el balón en el centro
	private void ResetChapas()
	{
		// Uses the scores Update last copied from the globals; with m_NumRoundsToWin at 2, a 2–1
		// score plays the final sound and shows FULL TIME.
		if (m_GoalLocal >= m_NumRoundsToWin || m_GoalVisitor >= m_NumRoundsToWin) {
				audioSourceSFXFin.Play();
				m_GoalText.text = "FULL TIME";
		} else {
			m_GoalText.text = "READY?";
		}
		Vector3 ini = new Vector3 (0.865f, 0.57f, -1.2f);

		for (int i = 0; i < m_Chapas.Length; i++) 
		{
			// Each call appends again, so the lists grow by m_Chapas.Length per round. Indexing
			// with i still reaches the entries from the first call, which are the same objects
			// because the names are unique. Only positions are reset here, not rotations.
			m_chapa.Add(GameObject.Find ("chapaInstantiate" + i));

			//Colocamos todas las chapas en sus posicions
			m_chapa [i].transform.position = m_Chapas[i].m_SpawnPoint.position;

			m_chapa_rigid.Add (m_chapa [i].GetComponent <Rigidbody> ());
		}


		balon.SetActive (true);
		balon.transform.position = ini;
		Rigidbody balonrigid = balon.GetComponent <Rigidbody>();
		balonrigid.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		// The ball's constraints end as None, so the ball can move after the reset.
		balonrigid.constraints = RigidbodyConstraints.None;

	}

	void cambioTurno()
	{
		// True means the last valid shot came from chapas 0–3, so the UITurno1 indicators on
		// chapas 4–7 are shown; false shows UITurno2 on chapas 0–3.
		if (m_chapaPulsadaCorrecta) {
			for (int i = 0; i <= m_Chapas.Length - 5; i++) {
				canvasTurno2 [i].SetActive (false);
				canvasTurno1 [i].SetActive (true);
			}
		}else{
			for (int i = 0; i <= m_Chapas.Length - 5; i++) {
				canvasTurno2 [i].SetActive (true);
				canvasTurno1 [i].SetActive (false);
			}
		}
	}

	//Saber que chapa es pulsada
	bool detectarChapa()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); // Our ray cast 
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 100.0f))
		{       
			// The nearest hit within 100 units is matched by name. Chapas 0–3 return true with
			// team visitante, chapas 4–7 return false with team local, and both reset the gate to
			// 0. Hitting anything else returns false and changes nothing.
			switch(hit.transform.gameObject.name){
			case "chapaInstantiate0": 
				m_chapaPulsadaCorrectaINT = 0;
				m_Equipo = "visitante";
				return true;
			case "chapaInstantiate1": 
				m_chapaPulsadaCorrectaINT = 0;
				m_Equipo = "visitante";
				return true;
			case "chapaInstantiate2": 
				m_chapaPulsadaCorrectaINT = 0;
				m_Equipo = "visitante";
				return true;
			case "chapaInstantiate3": 
				m_chapaPulsadaCorrectaINT = 0;
				m_Equipo = "visitante";
				return true;
			case "chapaInstantiate4": 
				m_chapaPulsadaCorrectaINT = 0;
				m_Equipo = "local";
				return false;
			case "chapaInstantiate5": 
				m_chapaPulsadaCorrectaINT = 0;
				m_Equipo = "local";
				return false;
			case "chapaInstantiate6": 
				m_chapaPulsadaCorrectaINT = 0;
				m_Equipo = "local";
				return false;
			case "chapaInstantiate7": 
				m_chapaPulsadaCorrectaINT = 0;
				m_Equipo = "local";
				return false;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Builds nine blocks of crowd prefabs. Each block is a grid walked with the shared position
	/// fields: every row moves one unit outward and shifts back by the grid width, every column
	/// steps one unit back, and the position is then scaled by spacing.
	/// </summary>
	private void generarPublico(){
		//El estadio es creado a través de cubos con una moment y scale que incorporan un grid.
		pospublicoX = -10.5f;
		pospublicoY = 2f;
		pospublicoZ = 16.7f;
		gridX =6;
		gridY =4;
		spacing = 1.05f;
		// Trace: start X -10.5, Z 16.7, width 6. Row 1 sets Z to 17.7 and X to -4.5; the columns
		// sit at X -4.5 to -9.5 and leave X at -10.5 again. So all four rows share that X range at
		// Z 17.7 to 20.7, times 1.05.
		for(int y = 0; y < gridY; y ++ )
		{
			pospublicoZ = pospublicoZ + 1;
			pospublicoX = pospublicoX + gridX;

			for(int x = 0; x < gridX; x ++ )
			{
				// Integer Random.Range excludes the upper bound, so this roll gives 1–9 and fills
				// a cell 7 times in 9. Blocks using (1, 8) fill 5 in 7, and blocks using (1, 9)
				// fill 6 in 8.
				if (Random.Range (1, 10) > 2) {
					// Multiplying by spacing scales the whole position, Y included, not only the
					// gaps between cells.
					Vector3 pos = new Vector3 (pospublicoX, pospublicoY, pospublicoZ) * spacing;

					MeshRenderer[] rend = Instantiate (PublicoStadio, pos, Quaternion.identity).GetComponentsInChildren<MeshRenderer> ();
					// These two main-stand blocks take player 1's colour; the two blocks starting
					// at Z -24 take player 2's.
					iconoPlayer = stringIconoPlayer1;
					switch (iconoPlayer) {
					case "Icon4":
						rend [0].material = RealMadrid;
						break;
					case "Icon5":
						rend [0].material = Barcelona;
						break;
					case "Icon6":
						rend [0].material = Atletico;
						break;
					case "Icon7":
						rend [0].material = Betis;
						break;
					case "Icon8":
						rend [0].material = Valencia;
						break;
					case "Icon9":
						rend [0].material = Rayo;
						break;
					case "Icon10":
						rend [0].material = Sevilla;
						break;
					}
				}
				pospublicoX = pospublicoX - 1;
			}

		}
		pospublicoX = 1.5f;
		pospublicoY = 2f;
		pospublicoZ = 16.7f;
		gridX =9;
		gridY =4;
		spacing = 1.05f;
		for(int y = 0; y < gridY; y ++ )
		{
			pospublicoZ = pospublicoZ + 1;
			pospublicoX = pospublicoX + gridX;

			for(int x = 0; x < gridX; x ++ )
			{
				if (Random.Range (1, 8) > 2) {
					Vector3 pos = new Vector3 (pospublicoX, pospublicoY, pospublicoZ) * spacing;

					MeshRenderer[] rend = Instantiate (PublicoStadio, pos, Quaternion.identity).GetComponentsInChildren<MeshRenderer> ();
					iconoPlayer = stringIconoPlayer1;
					switch (iconoPlayer) {
					case "Icon4":
						rend [0].material = RealMadrid;
						break;
					case "Icon5":
						rend [0].material = Barcelona;
						break;
					case "Icon6":
						rend [0].material = Atletico;
						break;
					case "Icon7":
						rend [0].material = Betis;
						break;
					case "Icon8":
						rend [0].material = Valencia;
						break;
					case "Icon9":
						rend [0].material = Rayo;
						break;
					case "Icon10":
						rend [0].material = Sevilla;
						break;
					}
				}
				pospublicoX = pospublicoX - 1;
			}

		}
		// Side-stand blocks swap the axes: rows advance in X, columns step back in Z, and the
		// PublicoLat prefab is used.
		pospublicoX = 11;
		pospublicoY = 2f;
		pospublicoZ = 12.15f;
		gridX =4;
		gridY =4;
		spacing = 1.05f;
		for(int y = 0; y < gridY; y ++ )
		{
			pospublicoX = pospublicoX + 1;
			pospublicoZ = pospublicoZ + gridX;

			for(int x = 0; x < gridX; x ++ )
			{
				if (Random.Range (1, 9) > 2) {
					Vector3 pos = new Vector3 (pospublicoX, pospublicoY, pospublicoZ) * spacing;

					MeshRenderer[] rend = Instantiate (PublicoLat, pos, Quaternion.identity).GetComponentsInChildren<MeshRenderer> ();
					// Range(1, 6) gives 1–5, so on this side 3 in 5 filled seats get player 2's
					// material. The blocks near X -14 reverse this preference.
					if (Random.Range (1, 6) > 2) {
						iconoPlayer = stringIconoPlayer2;
					} else {
						iconoPlayer = stringIconoPlayer1;
					}
					switch (iconoPlayer) {
					case "Icon4":
						rend [0].material = RealMadrid;
						break;
					case "Icon5":
						rend [0].material = Barcelona;
						break;
					case "Icon6":
						rend [0].material = Atletico;
						break;
					case "Icon7":
						rend [0].material = Betis;
						break;
					case "Icon8":
						rend [0].material = Valencia;
						break;
					case "Icon9":
						rend [0].material = Rayo;
						break;
					case "Icon10":
						rend [0].material = Sevilla;
						break;
					}
				}
				pospublicoZ = pospublicoZ - 1;
			}

		}
		pospublicoX = 11.7f;
		pospublicoY = 2f;
		pospublicoZ = -9.4f;
		gridX =16;
		gridY =4;
		spacing = 1f;
		for(int y = 0; y < gridY; y ++ )
		{
			pospublicoX = pospublicoX + 1;
			pospublicoZ = pospublicoZ + gridX;

			for(int x = 0; x < gridX; x ++ )
			{
				if (Random.Range (1, 9) > 2) {
					Vector3 pos = new Vector3 (pospublicoX, pospublicoY, pospublicoZ) * spacing;

					MeshRenderer[] rend = Instantiate (PublicoLat, pos, Quaternion.identity).GetComponentsInChildren<MeshRenderer> ();
					if (Random.Range (1, 6) > 2) {
						iconoPlayer = stringIconoPlayer2;
					} else {
						iconoPlayer = stringIconoPlayer1;
					}
					switch (iconoPlayer) {
					case "Icon4":
						rend [0].material = RealMadrid;
						break;
					case "Icon5":
						rend [0].material = Barcelona;
						break;
					case "Icon6":
						rend [0].material = Atletico;
						break;
					case "Icon7":
						rend [0].material = Betis;
						break;
					case "Icon8":
						rend [0].material = Valencia;
						break;
					case "Icon9":
						rend [0].material = Rayo;
						break;
					case "Icon10":
						rend [0].material = Sevilla;
						break;
					}
				}
				pospublicoZ = pospublicoZ - 1;
			}

		}
		pospublicoX = 11.7f;
		pospublicoY = 2f;
		pospublicoZ = -20.5f;
		gridX =4;
		gridY =4;
		spacing = 1f;
		for(int y = 0; y < gridY; y ++ )
		{
			pospublicoX = pospublicoX + 1;
			pospublicoZ = pospublicoZ + gridX;

			for(int x = 0; x < gridX; x ++ )
			{
				if (Random.Range (1, 9) > 2) {
					Vector3 pos = new Vector3 (pospublicoX, pospublicoY, pospublicoZ) * spacing;

					MeshRenderer[] rend = Instantiate (PublicoLat, pos, Quaternion.identity).GetComponentsInChildren<MeshRenderer> ();
					if (Random.Range (1, 6) > 2) {
						iconoPlayer = stringIconoPlayer2;
					} else {
						iconoPlayer = stringIconoPlayer1;
					}
					switch (iconoPlayer) {
					case "Icon4":
						rend [0].material = RealMadrid;
						break;
					case "Icon5":
						rend [0].material = Barcelona;
						break;
					case "Icon6":
						rend [0].material = Atletico;
						break;
					case "Icon7":
						rend [0].material = Betis;
						break;
					case "Icon8":
						rend [0].material = Valencia;
						break;
					case "Icon9":
						rend [0].material = Rayo;
						break;
					case "Icon10":
						rend [0].material = Sevilla;
						break;
					}
				}
				pospublicoZ = pospublicoZ - 1;
			}

		}
		pospublicoX = -10.05f;
		pospublicoY = 2f;
		pospublicoZ = -24f;
		gridX =9;
		gridY =4;
		spacing = 1.05f;
		for(int y = 0; y < gridY; y ++ )
		{
			pospublicoZ = pospublicoZ + 1;
			pospublicoX = pospublicoX + gridX;

			for(int x = 0; x < gridX; x ++ )
			{
				if (Random.Range (1, 10) > 2) {
					Vector3 pos = new Vector3 (pospublicoX, pospublicoY, pospublicoZ) * spacing;

					MeshRenderer[] rend = Instantiate (PublicoStadio, pos, Quaternion.identity).GetComponentsInChildren<MeshRenderer> ();
					iconoPlayer = stringIconoPlayer2;
					switch (iconoPlayer) {
					case "Icon4":
						rend [0].material = RealMadrid;
						break;
					case "Icon5":
						rend [0].material = Barcelona;
						break;
					case "Icon6":
						rend [0].material = Atletico;
						break;
					case "Icon7":
						rend [0].material = Betis;
						break;
					case "Icon8":
						rend [0].material = Valencia;
						break;
					case "Icon9":
						rend [0].material = Rayo;
						break;
					case "Icon10":
						rend [0].material = Sevilla;
						break;
					}
				}
				pospublicoX = pospublicoX - 1;
			}

		}
		pospublicoX = 5;
		pospublicoY = 2f;
		pospublicoZ = -24f;
		gridX =5;
		gridY =4;
		spacing = 1.05f;
		for(int y = 0; y < gridY; y ++ )
		{
			pospublicoZ = pospublicoZ + 1;
			pospublicoX = pospublicoX + gridX;

			for(int x = 0; x < gridX; x ++ )
			{
				if (Random.Range (1, 9) > 2) {
					Vector3 pos = new Vector3 (pospublicoX, pospublicoY, pospublicoZ) * spacing;

					MeshRenderer[] rend = Instantiate (PublicoStadio, pos, Quaternion.identity).GetComponentsInChildren<MeshRenderer> ();
					iconoPlayer = stringIconoPlayer2;
					switch (iconoPlayer) {
					case "Icon4":
						rend [0].material = RealMadrid;
						break;
					case "Icon5":
						rend [0].material = Barcelona;
						break;
					case "Icon6":
						rend [0].material = Atletico;
						break;
					case "Icon7":
						rend [0].material = Betis;
						break;
					case "Icon8":
						rend [0].material = Valencia;
						break;
					case "Icon9":
						rend [0].material = Rayo;
						break;
					case "Icon10":
						rend [0].material = Sevilla;
						break;
					}
				}
				pospublicoX = pospublicoX - 1;
			}

		}
		pospublicoX = -14;
		pospublicoY = 2f;
		pospublicoZ = -19.6f;
		gridX =4;
		gridY =4;
		spacing = 1.05f;
		for(int y = 0; y < gridY; y ++ )
		{
			pospublicoX = pospublicoX + 1;
			pospublicoZ = pospublicoZ + gridX;

			for(int x = 0; x < gridX; x ++ )
			{
				if (Random.Range (1, 9) > 2) {
					Vector3 pos = new Vector3 (pospublicoX, pospublicoY, pospublicoZ) * spacing;

					MeshRenderer[] rend = Instantiate (PublicoLat, pos, Quaternion.identity).GetComponentsInChildren<MeshRenderer> ();
					if (Random.Range (1, 6) > 2) {
						iconoPlayer = stringIconoPlayer1;
					} else {
						iconoPlayer = stringIconoPlayer2;
					}
					switch (iconoPlayer) {
					case "Icon4":
						rend [0].material = RealMadrid;
						break;
					case "Icon5":
						rend [0].material = Barcelona;
						break;
					case "Icon6":
						rend [0].material = Atletico;
						break;
					case "Icon7":
						rend [0].material = Betis;
						break;
					case "Icon8":
						rend [0].material = Valencia;
						break;
					case "Icon9":
						rend [0].material = Rayo;
						break;
					case "Icon10":
						rend [0].material = Sevilla;
						break;
					}
				}
				pospublicoZ = pospublicoZ - 1;
			}

		}
		pospublicoX = -14.5f;
		pospublicoY = 2.5f;
		pospublicoZ = -9.45f;
		gridX =16;
		gridY =4;
		spacing = 1f;
		for(int y = 0; y < gridY; y ++ )
		{
			pospublicoX = pospublicoX + 1;
			pospublicoZ = pospublicoZ + gridX;

			for(int x = 0; x < gridX; x ++ )
			{
				if (Random.Range (1, 9) > 2) {
					Vector3 pos = new Vector3 (pospublicoX, pospublicoY, pospublicoZ) * spacing;

					MeshRenderer[] rend = Instantiate (PublicoLat, pos, Quaternion.identity).GetComponentsInChildren<MeshRenderer> ();
					if (Random.Range (1, 6) > 2) {
						iconoPlayer = stringIconoPlayer1;
					} else {
						iconoPlayer = stringIconoPlayer2;
					}
					switch (iconoPlayer) {
					case "Icon4":
						rend [0].material = RealMadrid;
						break;
					case "Icon5":
						rend [0].material = Barcelona;
						break;
					case "Icon6":
						rend [0].material = Atletico;
						break;
					case "Icon7":
						rend [0].material = Betis;
						break;
					case "Icon8":
						rend [0].material = Valencia;
						break;
					case "Icon9":
						rend [0].material = Rayo;
						break;
					case "Icon10":
						rend [0].material = Sevilla;
						break;
					}
				}
				pospublicoZ = pospublicoZ - 1;
			}

		}

		pospublicoX = -14.5f;
		pospublicoY = 2.5f;
		pospublicoZ = 13f;
		gridX =4;
		gridY =4;
		spacing = 1f;
		for(int y = 0; y < gridY; y ++ )
		{
			pospublicoX = pospublicoX + 1;
			pospublicoZ = pospublicoZ + gridX;

			for(int x = 0; x < gridX; x ++ )
			{
				if (Random.Range (1, 9) > 2) {
					Vector3 pos = new Vector3 (pospublicoX, pospublicoY, pospublicoZ) * spacing;

					MeshRenderer[] rend = Instantiate (PublicoLat, pos, Quaternion.identity).GetComponentsInChildren<MeshRenderer> ();
					if (Random.Range (1, 6) > 2) {
						iconoPlayer = stringIconoPlayer1;
					} else {
						iconoPlayer = stringIconoPlayer2;
					}
					switch (iconoPlayer) {
					case "Icon4":
						rend [0].material = RealMadrid;
						break;
					case "Icon5":
						rend [0].material = Barcelona;
						break;
					case "Icon6":
						rend [0].material = Atletico;
						break;
					case "Icon7":
						rend [0].material = Betis;
						break;
					case "Icon8":
						rend [0].material = Valencia;
						break;
					case "Icon9":
						rend [0].material = Rayo;
						break;
					case "Icon10":
						rend [0].material = Sevilla;
						break;
					}
				}
				pospublicoZ = pospublicoZ - 1;
			}

		}

		//recuperamos de tag "Publico" la lista de objetos para moverlos
		m_Publico = GameObject.FindGameObjectsWithTag ("Publico");
		// Collects every active object carrying these tags, not only the ones just created. Each
		// of them needs an Animator for generarMovientoPublico.
		m_PublicoLat = GameObject.FindGameObjectsWithTag ("PublicoLat");
		generarMovientoPublico();
	}

	/// <summary>
	/// Random.value / 2 spans 0–0.5, side stands add 0.2, and m_Random adds the goal boost.
	/// </summary>
	private void generarMovientoPublico(){
		//Asignamos la velocidad aleatoria de animacion a cada objeto recuperado del array
		for (int i = 0; i < m_Publico.Length; i++) {
			m_Publico [i].GetComponent<Animator> ().speed = Random.value/2 + m_Random;
		}
		for (int i = 0; i < m_PublicoLat.Length; i++) {
			m_PublicoLat [i].GetComponent<Animator> ().speed = Random.value/2 + 0.2f + m_Random;
		}
	}
	//Volver a atras
	public void Menu(){
		//resetamos los marcadores
		m_GoalLocal = 0;
		// Resets the same score state as the end of a match, so a later match starts at 0–0.
		m_GoalVisitor = 0;
		m_MarcadorGoalLocal = 0;
		m_MarcadorGoalVisitor = 0;
		GoalVisitor.setVaribleGoalVisitor(0);
		m_MarcadorLocal.text = string.Empty;
		GoalLocal.setVaribleGoalLocal (0);
		m_MarcadorVisitor.text = string.Empty;

		//Restablecemos los iconos por defecto de los jugadores
		IconoPlayer.setVaribleplayer1 ("Icon4");
		IconoPlayer.setVaribleplayer2 ("Icon5");

		//Invertimos la direccion del disparo y la guardamos en las variables globales
		m_isShooting = !m_isShooting;
		boolShooting.setboolShoot(m_isShooting);

		// Loads build index 1, while the end of a match loads index 0.
		Application.LoadLevel(1);
	}

}
