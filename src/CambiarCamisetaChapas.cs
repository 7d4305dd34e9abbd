using UnityEngine;

/// <summary>
/// Dresses the Camiseta object in the shirt of the team of the icon that a player chose.
/// </summary>
public class CambiarCamisetaChapas : MonoBehaviour {

	public Material Atletico;
	public Material Barcelona;
	public Material Betis;
	public Material Rayo;
	public Material RealMadrid;
	public Material Sevilla;
	public Material Valencia;

	// An icon outside Icon4..Icon10 leaves the material unchanged.
	public void setcambiarcamiseta (string iconoPlayer) {
		MeshRenderer rend = GetComponent<MeshRenderer> ();
		switch (iconoPlayer) {
		case "Icon4":
			rend.material = RealMadrid;
			break;
		case "Icon5":
			rend.material = Barcelona;
			break;
		case "Icon6":
			rend.material = Atletico;
			break;
		case "Icon7":
			rend.material = Betis;
			break;
		case "Icon8":
			rend.material = Valencia;
			break;
		case "Icon9":
			rend.material = Rayo;
			break;
		case "Icon10":
			rend.material = Sevilla;
			break;
		}
	}
}
