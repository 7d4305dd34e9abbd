/*
 * When the object named BalonBlancoNegro touches this one, the ball's transform is moved along the
 * main camera's right axis by one frame's deltaTime.
 */
using UnityEngine;

public class ScriptRebote : MonoBehaviour {
    Rigidbody rb;
    void OnCollisionEnter (Collision col){
        if (col.gameObject.name == "BalonBlancoNegro") {
            rb = col.gameObject.GetComponent<Rigidbody>();

            rb.transform.Translate(Vector3.right * Time.deltaTime, Camera.main.transform);
        }
    }
}
