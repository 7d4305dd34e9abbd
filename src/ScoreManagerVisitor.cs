/*
 * Writes the static scoreVisitor into this object's Text every frame; Awake resets it to zero, and
 * any script can change it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManagerVisitor : MonoBehaviour {
    public static int scoreVisitor;
    Text text;
    void Awake () 
    {
        text = GetComponent <Text> ();
        scoreVisitor = 0;
    }
    void Update () 
    {
        text.text = string.Empty + scoreVisitor;
    }
}
