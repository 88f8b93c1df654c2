using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {
	
	//GameObject représentant les différents menus
	private GameObject menustart;
	private GameObject menucampaign;

	// Use this for initialization
	void Start () {
		//récupération des menus
		menustart = GameObject.FindGameObjectWithTag("menustart"); 
		menucampaign = GameObject.FindGameObjectWithTag("menucampaign"); 
		// The object must be found while still active, so it is disabled only after the lookup.
		menucampaign.SetActive(false); //menu campagne désactivé au démarrage
		
		string menuToLoad = PlayerPrefs.GetString("menuToLoad");
		//On charge le menu à afficher
		this.loadMenu(menuToLoad);
		// Resets the choice so only the return right after a win opens the campaign menu.
		PlayerPrefs.SetString("menuToLoad","start"); //On redéfinit l'état PlayerPref pour éviter de retourner éternellement au menu campagne

	}
	//Charge le menu nommé m : start, campaign, ...
	public void loadMenu(string m) {
		if(m == "start") {
			menucampaign.SetActive(false);
			menustart.SetActive(true);
		} else if (m == "campaign") {
			menucampaign.SetActive(true);
			CampaignController cc = menucampaign.GetComponent<CampaignController>();
			if(cc) {
				cc.loadCampaign();
			}
			menustart.SetActive(false);
		}
	}

	//démarrer le niveau nommé l
	public void startLevel(string l) {
		Application.LoadLevel(l);
	}
	//démarrer le niveau 1 de la campagne
	public void startCampaign() {
		// The campaign always starts in the Valley scene, whatever levelPlaying holds.
		Application.LoadLevel("Valley");
	}
	//quitter l'application si on est sur le build
	public void quitGame() {
		Application.Quit();
	}

	public void getLevels(){
	}

	// Update is called once per frame
	void Update () {

	}
}
