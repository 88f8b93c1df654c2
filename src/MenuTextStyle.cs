using UnityEngine;
using UnityEngine.UI;
//Script gérant l'affichage des boutons du menu
public class MenuTextStyle : MonoBehaviour {

	private Renderer renderer;
	// Use this for initialization
	void Start () {
	}
	
	void OnGUI ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnMouseEnter() {
		this.GetComponent<Text>().color = Color.red;
	}
	
	void OnMouseExit() {
		// The colour restored when the pointer leaves, matching the buttons' default text colour.
		this.GetComponent<Text>().color = new Color32(44, 95, 195, 255); //Change la valeur hex en valeur rgb
	}
}
