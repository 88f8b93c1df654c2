using UnityEngine;
public class Bullet : MonoBehaviour {

	//Variables pourr eviter le multi collision lors d'un coup
	bool collided;

	//Vitesse de la balle
	float speed;

	//Lumière générée lors du départ de l'arme
	public GameObject light;

	//Variables pour la détection de collision
	public GameObject bulletHole;
	public GameObject explosion;

	//Effet de blessure lors d'un hit sur un joueur
	public GameObject takeDamage;
	
	// Use this for initialization
	void Start () {
		// collided guards against a second OnCollisionEnter in the same impact and also stops
		// Update from driving velocity.
		collided = false;
		speed = 100;
		startTime = Time.time;
		Object.Destroy (gameObject, 2.5f); //Destruction de la balle après son lifetime
		// This changes the global physics matrix for layers 8 and 13, for every object, not just
		// this bullet.
		Physics.IgnoreLayerCollision(8, 13); //On ignore la collision avec les ennemis pour la balle du joueur
	}

	void OnCollisionEnter(Collision collision)
	{
		if (!collided) {
			if(collision.gameObject.tag == "soldier" || collision.gameObject.tag == "player") {
				SoldierScript soldier = collision.gameObject.GetComponent<SoldierScript>();
				// Assumes every object tagged soldier or player carries a SoldierScript.
				soldier.loseLife(10); //Soldat perd 10 points de vie sur collision

				//On joue l'effet de dégâts pour le joueur
				if(collision.gameObject.tag == "player") {
					GameObject de = GameObject.FindGameObjectWithTag("takedamageeffect");
					if(de) {
						de.GetComponent<Flash>().startFlash();
					}
				} 
			} 
			//Destruction de la balle
			collided = true;
			Object.Destroy(light); //Destruction de la lumère
			Object.Destroy (gameObject); //On detruit la balle

			// At the ContactPoint specified by the collision, 
			// draw a green ray in the Scene view. Draw the ray 
			// at the collision point for 2000 seconds using 
			// depth testing.
			Vector3 p = new Vector3(0,0,0); 
			Vector3 np = new Vector3(0,0,0);
			// Only the last contact point and normal are kept for placing the hole.
			foreach(ContactPoint contact in collision.contacts) {
				Debug.DrawRay(contact.point, contact.normal, Color.green,2000f, false);
				p = contact.point;
				np = contact.normal;
			}
			{
				// And finally create the object representing a hit and attach it to the impact location
				GameObject impact
				 = (GameObject)Instantiate(bulletHole, p, Quaternion.FromToRotation(Vector3.up, np));
				// Parenting the hole to the hit object makes it follow moving targets.
				impact.transform.parent = collision.transform;
				Destroy(impact.gameObject,5f);
				Instantiate(explosion, transform.position,Quaternion.FromToRotation(Vector3.up,np)  );
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!collided)
		{
			GetComponent<Rigidbody>().velocity = transform.forward * speed;
			// After 1 s the muzzle light is removed and velocity is no longer forced, so the
			// bullet coasts under physics until its 2.5 s lifetime ends.
			if(Time.time - startTime > 1){
				Object.Destroy(light);
				collided = true;
			}
		}
	}
	//Variables de temporisation
	private float startTime;
}
