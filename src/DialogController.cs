using UnityEngine;
using System.Collections.Generic;
public class DialogController : MonoBehaviour {

	//Différents texts de dialogue
	private GameObject dialogBox;
	private GameObject[] beginText; //Texte au début du niveau
	private GameObject[] winText; //Texte quand le joueur a gagné
	private GameObject [] loseText; //Texte quand le joueur a perdu

	//Variables de fonctionnement
	private bool playing; //Vrai si le dialogue est en cours de lecture
	private int currentText; //La sequence de dialogue actuelle
	private GameObject [] currentArray; //Le texte du dialogue actuel
	GameController gc; 

	private string currentArrayName; //Nom du dialogue actuel

	void Start () {
		// Throws if no object is tagged GameController.
		gc = GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<GameController>();
		GameObject[] d = GameObject.FindGameObjectsWithTag("dialogbox");
		if(d.Length > 0){
			dialogBox = d[0]; //Récupération de la boite de dialogue
			beginText = this.GetChildrenFromObjectWithTag(dialogBox, "dialogbegin");
			winText = this.GetChildrenFromObjectWithTag(dialogBox, "dialogwin");
			loseText = this.GetChildrenFromObjectWithTag(dialogBox, "dialoglose");
			disableAll(beginText);
			disableAll(winText);
			disableAll(loseText);
		}
		// If no dialog box exists, every array stays null and this call does nothing, so the game
		// is never paused by dialog.
		startDialog("dialogbegin"); //on démarre le dialogue de début
	}

	/// <summary>
	/// Pour classer par ordre alphabétique croissant les sequences de dialogue
	/// </summary>
	/// <returns>The by name.</returns>
	/// <param name="o1">O1.</param>
	/// <param name="o2">O2.</param>
	private static int SortByName(GameObject o1, GameObject o2) {
		return o1.name.CompareTo(o2.name);
	}

	private GameObject[] GetChildrenFromObjectWithTag(GameObject o, string tag){
		List<GameObject> list = new List<GameObject> ();
		foreach(Transform child in o.transform) {
			if(child.gameObject.tag == tag) {
				list.Add(child.gameObject);
			}
		}
		// Lines of a dialog play in alphabetical order of object name, so names must sort in the
		// intended order (e.g. "10" sorts before "2").
		list.Sort (SortByName);
		return list.ToArray();
	}

	/// <summary>
	/// Démarage du dialogue passé en paramètres
	/// </summary>
	/// <param name="whichDialog">Le dialogue à démarrer, 'dialogbegin', 'dialogwin', 'dialoglose</param>
	public void startDialog(string whichDialog){
		if(whichDialog == "dialogbegin" && beginText != null && beginText.Length > 0){
			startDialog(beginText);
			currentArrayName = whichDialog;
			gc.pauseGame();
		} else if(whichDialog == "dialogwin" && winText != null && winText.Length > 0) {
			startDialog(winText);
			currentArrayName = whichDialog;
			gc.pauseGame();
		} else if(whichDialog == "dialoglose" && loseText != null) {
			startDialog(loseText);
			// The lose dialog does not pause the game.
			currentArrayName = whichDialog;
		}
	}

	/// <summary>
	/// Démarrage du dialogue passé en paramètres
	/// </summary>
	/// <param name="array">L'array GameObject du dialogue à démarrer</param>
	private void startDialog(GameObject[] array){
		// An empty dialog never starts, so endDialog never runs and a begin dialog with no lines
		// leaves the game unpaused and winLevel uncalled.
		if(array.Length > 0){
			dialogBox.SetActive(true);
			currentArray = array;
			playing = true;
			currentText = 0;

			currentArray[currentText].SetActive(true); //on active le premier texte
		}
	}

	/// <summary>
	/// Fin du dialogue en cours
	/// </summary>
	private void endDialog(){
		dialogBox.SetActive (false);
		playing = false;


		if(this.currentArrayName == "dialogbegin") { //dialogue de début terminé
			gc.unpauseGame(); //on démarre le niveau
		}
		if(this.currentArrayName == "dialogwin") {
			gc.unpauseGame();
			// winLevel has to run before quitLevel loads the menu so the unlock and menu choice
			// are saved first.
			gc.winLevel(); //on valide le niveau comme gagné pour le passer à l'autre dans la campagne (si on est dans la campagne)
			gc.quitLevel(); //et on le quitte
		}
		if(this.currentArrayName == "dialoglose") { 
			gc.quitLevel();
		}
	}

	// Update is called once per frame
	void Update () {
		//On lit la sequence de dialogue
		if(Input.GetButtonUp("Jump") && playing){
			currentArray[currentText].SetActive(false);
			currentText++;
			if(currentArray.Length > currentText){
				currentArray[currentText].SetActive(true);
			} else {
				playing = false; 
				endDialog();
			}
		}
	}

	private void disableAll(GameObject[] array){
		foreach(GameObject o in array) {
			o.SetActive(false);
		}
	}
}
