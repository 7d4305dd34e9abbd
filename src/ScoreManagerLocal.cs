/*
 * Writes the static scoreLocal into this object's Text every frame; Awake resets the score to
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManagerLocal : MonoBehaviour {
    public static int scoreLocal;
    Text text;
    void Awake () 
    {
        text = GetComponent <Text> ();
        scoreLocal = 0;
    }
    void Update () 
    {
        text.text = string.Empty + scoreLocal;
    }
}
