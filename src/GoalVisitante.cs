/*
 * Counts goals for the visiting side: when the object named BalonBlancoNegro hits this collider,
 * the tally in the shared VariablesGlobales component goes up and the ball is deactivated.
 */
using UnityEngine;

public class GoalVisitante : MonoBehaviour
{
    private VariablesGlobales GoalVisitor;
    private int m_GoalVisitor;
    void Start()
    {
        GoalVisitor = GameObject.Find("VariablesGlobales").GetComponent<VariablesGlobales>();
        m_GoalVisitor = GoalVisitor.getVaribleGoalVisitor();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter (Collision col){
        if (col.gameObject.name == "BalonBlancoNegro") {
            m_GoalVisitor++;
            GoalVisitor.setVaribleGoalVisitor(m_GoalVisitor);
            // Deactivating the ball stops it from touching this goal again and being counted
            // twice.
            col.gameObject.SetActive (false);
        }
    }
}
