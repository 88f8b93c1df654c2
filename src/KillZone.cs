using UnityEngine;
/// <summary>
/// Désactive les GameObjects (joueurs ou soldat) trop bas sur la map
/// </summary>
public class KillZone : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "soldier" || collision.gameObject.tag == "player") {
			SoldierScript s = collision.gameObject.GetComponent<SoldierScript>();
			if(s != null){
				// 100 damage is taken as lethal for anything touching the zone.
				s.loseLife(100); //enlève 100 vie à la GameObject qui est rentré en collision avec le sol
			}
		}
	}
}
