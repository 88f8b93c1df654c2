using UnityEngine;
//Gère la trousse de soins placé sur les niveaux
public class HealthScript : MonoBehaviour {

	public GameObject explosion;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// The explosion is the pickup effect; the kit is removed on the same frame.
	/// </summary>
	public void pickItUp() { //Fonction appelée si le joueur prends la trousse de soins
		Instantiate (explosion, transform.position, Quaternion.identity);
		Object.Destroy (this.gameObject, 0f); //On la retire de la scène
	}
}
