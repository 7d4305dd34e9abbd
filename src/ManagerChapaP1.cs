/*
 * Serializable helper for one player's piece. Setup passes an icon string to the
 * CambiarCamisetaChapas component on the scene object named Camiseta. EnableControl switches on
 * the ChapaP1Movement and ChapaShooting components of m_Instance. Reset moves that instance back
 * to m_SpawnPoint.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ManagerChapaP1 
{
    public Transform m_SpawnPoint;
    [HideInInspector]
    public int m_PlayerNumber;
    [HideInInspector]
    public GameObject m_Instance;

    [HideInInspector]
    private VariablesGlobales IconoPlayer;
    
    private GameObject m_camisetaObject;
    private ChapaP1Movement m_Movement;        
	private ChapaShooting m_Shooting;
    public CambiarCamisetaChapas m_camiseta;
    private string stringIconoPlayer1;

    
    
    void Start () {
        
    }
	
    void Update () {
       
    }
    public void Setup(string stringIconoPlayer){
        m_camiseta = GameObject.Find("Camiseta").GetComponent<CambiarCamisetaChapas>();
        m_camiseta.setcambiarcamiseta (stringIconoPlayer);
   
    }
    public void DisableControl (){
    }
    
    
    /// <summary>
    /// m_Instance must be assigned before this call, because both component lookups run on it each
    /// time.
    /// </summary>
    public void EnableControl ()
    {
        m_Movement = m_Instance.GetComponent<ChapaP1Movement> ();
        m_Shooting = m_Instance.GetComponent<ChapaShooting> ();
        m_Movement.enabled = true;
        m_Shooting.enabled = true;
    }
    
    
    /// <summary>
    /// Only the position is restored; rotation and any Rigidbody velocity are left as they are.
    /// </summary>
    public void Reset ()
    {
        m_Instance.transform.position = m_SpawnPoint.position;
    }
}
