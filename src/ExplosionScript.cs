using UnityEngine;
/// <summary>
/// GameObject qui représente une explosion. Sa vie est prédéfinie dans le Start
/// </summary>
public class ExplosionScript : MonoBehaviour {
		

	// Use this for initialization
	void Start () {
		// Any object with this script lives exactly 1 s.
		Object.Destroy (gameObject, 1);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
