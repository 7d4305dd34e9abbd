using UnityEngine;

/// <summary>
/// The chapa's movement control, that ManagerChapaP1.EnableControl switches on.
/// </summary>
public class ChapaP1Movement : MonoBehaviour {
}
