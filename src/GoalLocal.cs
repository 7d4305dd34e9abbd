/*
 * Counts goals for the local side: when the object named BalonBlancoNegro hits this collider, the
 * tally kept in the shared VariablesGlobales component goes up and the ball is deactivated.
 */
using UnityEngine;

public class GoalLocal : MonoBehaviour
{
    private VariablesGlobales GoalLocalv;
    private int m_GoalLocal;
    void Start()
    {
        GoalLocalv = GameObject.Find("VariablesGlobales").GetComponent<VariablesGlobales>();
        // The count is seeded from the shared total, so counting continues from it.
        m_GoalLocal = GoalLocalv.getVaribleGoalLocal();
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter (Collision col){
        if (col.gameObject.name == "BalonBlancoNegro") {
            m_GoalLocal++;
            GoalLocalv.setVaribleGoalLocal(m_GoalLocal);
            col.gameObject.SetActive (false);
        }
    }

}
