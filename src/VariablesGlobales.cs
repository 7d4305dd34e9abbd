/*
 * Shared state for other scripts, such as the goal counters: icon names, both goal counts, two
 * flags and an AudioSource. Each value is read and written through a paired get and set method,
 * and the holder survives scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VariablesGlobales : MonoBehaviour {

 
    public string IconoPlayer1 = "Icon4";
	[HideInInspector]
	public string IconoPlayer2 = "Icon5";
	[HideInInspector]
	public int m_GoalLocal;
	[HideInInspector]
	public int m_GoalVisitor;
	[HideInInspector]
	public bool m_boolGoal;
	[HideInInspector]
	public bool m_boolShooting;

	public AudioSource audioSource;

	void Awake() {
		// Keeping the object across scene loads lets goal totals and chosen icons persist, and
		// other scripts still find it by the name VariablesGlobales.
		DontDestroyOnLoad (gameObject);
		audioSource = GetComponent<AudioSource> ();
		// Reassigning the icons here makes these defaults win over any values set in the
		// Inspector.
		IconoPlayer1 = "Icon4";
		IconoPlayer2 = "Icon5";
	}
    

    public void setVaribleplayer1(string variable) {
        IconoPlayer1 = variable;
    }
    
    public string getVaribleplayer1() {
        return IconoPlayer1;
    }
    public void setVaribleplayer2(string variable)
    {
        IconoPlayer2 = variable;
    }

    public string getVaribleplayer2()
    {
        return IconoPlayer2;
    }

	/// <summary>
	/// GoalLocal calls this after raising its own copy of the count, so the value passed becomes
	/// the new total.
	/// </summary>
	public void setVaribleGoalLocal(int variable){
		m_GoalLocal = variable;
	}
	
	public int getVaribleGoalLocal (){
		return m_GoalLocal;
	}

	public void setVaribleGoalVisitor(int variable){
		m_GoalVisitor = variable;
	}
	
	public int getVaribleGoalVisitor (){
		return m_GoalVisitor;
	}


	public void setboolGoal(bool variable){
		m_boolGoal = variable;
	}

	public bool getboolGoal(){
		return m_boolGoal;
	}

	public void setboolShoot(bool variable){
		m_boolShooting = variable;
	}

	public bool getboolShoot(){
		return m_boolShooting;
	}
	/// <summary>
	/// Repeats the AudioSource lookup done in Awake.
	/// </summary>
	public void setAudioSource(){
		audioSource = GetComponent<AudioSource> ();
	}
	public AudioSource  getAudioSource(){
		return audioSource;
	}
}
