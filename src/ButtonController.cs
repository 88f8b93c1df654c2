using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonController : MonoBehaviour, IPointerEnterHandler {
	private Text text;
	public int levelID;
	// Use this for initialization
	void Start () {
		foreach (Transform child in transform) {
			// Keeps the last child's Text, whereas setTxt writes to the first child.
			text = child.GetComponent<Text>();
		}
	}

	/// <summary>
	/// Définie le niveau à jouer dans le PlayerPrefs, pour être lu ensuite par PlayerController lors
	/// de l'instantiation des joueurs.
	/// </summary>
	public void setLevelPlaying(){
		// Read back by GameController.winLevel to decide whether a new level becomes unlocked.
		PlayerPrefs.SetInt("levelPlaying",this.levelID);
	}

	/// <summary>
	/// Change le texte du bouton
	/// </summary>
	/// <param name="txt">Texte à écrire</param>
	public void setTxt(string txt){
		int i = 0;
		foreach(Transform child in transform) {
			if(i == 0) {
				child.gameObject.GetComponent<Text>().text = txt;
			}
			i++;
		}
	}

	// Update is called once per frame
	void Update () {
		// Runs every frame so that the cursor lock left over from a level is undone while the menu
		// is shown.
		Cursor.lockState = CursorLockMode.None; //Affichage du curseur dans le menu
	}

	public void OnPointerEnter(PointerEventData eventData) {
		text.color = Color.red;
	}

	void OnGUI() {
	}
}
