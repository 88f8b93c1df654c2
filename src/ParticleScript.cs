using UnityEngine;

public class ParticleScript : MonoBehaviour {

	ParticleSystem ps;

	// Use this for initialization
	void Start () {
		ps = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// Once all particles have died, remove the object two seconds later.
		if (ps && !ps.IsAlive())
		{
			Destroy(this.gameObject, 2f);
		}
	}
}
