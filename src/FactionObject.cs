using UnityEngine;

/// <summary>
/// Script qui gère la faction de l'objet sur les différentes GameObject de la scène
/// </summary>
public class FactionObject : MonoBehaviour {

	/// <summary>
	/// Récupère les matériels du prefab de l'objet.
	/// </summary>
	private GameObject objectWithMaterial;

	//Les matériels ou texture à utiliser pour les différentes factions
	public Material green;
	public Material white;
	public Material red;
	public Material blue;
	public Material neutral;

	/// <summary>
	/// Nom de la faction de l'objet
	/// </summary>
	public string factionName = "white";

	// Use this for initialization
	void Start () {
		this.objectWithMaterial = null;
		// Must come before setFactionName, which does nothing while no renderer child was found.
		iniObjectWithMaterial (this.transform); //appel du la fonction pour aller récupérer l'objet puis changement du matériel
		setFactionName (factionName);
	}

	/// <summary>
	/// Attribu le nom de la faction à l'objet puis change le matériel en conséquence
	/// </summary>
	/// <param name="fn">Nom de la faction</param>
	public void setFactionName(string fn) {
		factionName = fn;
		// Unknown faction names keep the current material but are still stored.
		if (objectWithMaterial != null) { 
			if (factionName == "green") {
				objectWithMaterial.GetComponent<Renderer> ().material = green;
			} else if (factionName == "white") {
				objectWithMaterial.GetComponent<Renderer> ().material = white;
			} else if (factionName == "red") {
				objectWithMaterial.GetComponent<Renderer> ().material = red;
			} else if (factionName == "blue") {
				objectWithMaterial.GetComponent<Renderer> ().material = blue;
			} else if (factionName == "neutral") {
				objectWithMaterial.GetComponent<Renderer> ().material = neutral;
			}
		}
	}

	/// <summary>
	/// Retourne le nom de la faction de l'objet
	/// </summary>
	public string getFactionName(){
		return factionName;
	}

	/// <summary>
	/// Parcour de l'arbre des enfants de l'objet jusqu'à trouver un objet dont le composant Renderer est non NUL.
	/// </summary>
	private void iniObjectWithMaterial(Transform t){
		foreach (Transform child in t) {
			// Keeps the last renderer found in a depth-first walk; the root object's own renderer
			// is never checked.
			if(child.gameObject.GetComponent<Renderer>() != null) { //on a trouvé un objet avec les propriétés
				objectWithMaterial = child.gameObject;
			}
			iniObjectWithMaterial(child);
		}
	}
}
