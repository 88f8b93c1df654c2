using UnityEngine;
using UnityEngine.UI;

public class CampaignController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		

	}

	public void loadCampaign(){
		// Returns 0 when nothing was ever saved, which leaves only level 1 playable.
		int levelUnlocked = PlayerPrefs.GetInt("levelUnlocked");
		foreach (Transform child in transform) {


			ButtonController bc = child.gameObject.GetComponent<ButtonController>();
			Button btn = child.gameObject.GetComponent<Button>();
			if(bc) {
				int id = bc.levelID;
				if(id > 0) { //Si le bouton est un bouton de niveau
					// Levels up to one past the last completed level are playable; e.g.
					// levelUnlocked 2 enables ids 1 to 3.
					if(id <= levelUnlocked + 1)
					{ //On bloque les niveaux non parcourus
						btn.interactable = true;
					} else {
						btn.interactable = false;
					}
				} else if( id == 0 ){ //Si c'est le bouton "Continuer"
					child.gameObject.SetActive(true); //On l'affiche
				} else if(id == -1) { //Si c'est le bouton du label affichant le niveau de la campagne
					child.gameObject.SetActive(true);
					bc.setTxt(levelUnlocked.ToString()); //On affiche le niveau auquel le joueur est arrivé
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
