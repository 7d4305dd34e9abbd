using UnityEngine;

/// <summary>
/// The flick: a press that starts on this chapa pushes it along the swipe when it is released.
/// Whether it moves is left to the constraints that GameManager has set by then.
/// </summary>
public class ChapaShooting : MonoBehaviour {

	private float m_ForceFactor = 5f;
	private Rigidbody m_Rigidbody;
	private Vector3 m_PressPosition;
	private bool m_Pressed;

	void Awake () {
		m_Rigidbody = GetComponent<Rigidbody> ();
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// The same ray as GameManager.detectarChapa.
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			m_Pressed = Physics.Raycast (ray, out hit, 100.0f) && hit.transform == transform;
			m_PressPosition = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp (0) && m_Pressed) {
			m_Pressed = false;
			// Screen x drives world x and screen y drives world z, across the pitch.
			Vector3 swipe = Input.mousePosition - m_PressPosition;
			m_Rigidbody.AddForce (new Vector3 (swipe.x, 0f, swipe.y) * m_ForceFactor);
		}
	}
}
