/*
 * Holds a soldier's life, firing and trigger reactions: trigger contacts heal the player, drain
 * life in kill zones or capture bases of another faction, loseLife adjusts and clamps life, and
 * reaching zero explodes the soldier once and destroys it. Start needs a FactionObject and at
 * least one AudioSource on the same object.
 */
using UnityEngine;

public class SoldierScript : MonoBehaviour
{

	public GameObject explosion;
	private AudioSource bulletSound;
	
	private float nextFire;
	

	public GameObject bulletPrefab;
	
	private float fireRate = 0.8f;
	
	Vector3 toffset = new Vector3(0,0.6f,0);

	public int life = 45;

	private string fn = string.Empty;

	private bool exploded;

	void Start()
	{
		fn = GetComponent<FactionObject>().getFactionName();

		AudioSource[] sounds = GetComponents<AudioSource>();

		bulletSound = sounds[0];
	}
	
	void Update()
	{
		if (life <= 0) explode();
	}
	
	private void explode()
	{
		// A soldier killed by loseLife still has life 0 in this frame's Update: it explodes once.
		if (exploded) return;
		exploded = true;
		Instantiate(explosion, transform.position, Quaternion.identity);
		
		Destroy(gameObject);
	}
	
	void OnTriggerStay(Collider other) 
	{
		if (other.gameObject.tag == "PickUp" && isPlayer())
		{
			other.gameObject.transform.parent.gameObject.GetComponent<HealthScript>().pickItUp();
			// A negative loss heals: 95 becomes 110, then loseLife caps it at 100.
			loseLife(-15);

		}

		if (other.gameObject.tag == "killzone")
		{
			// OnTriggerStay runs every physics step while overlapping, so contact with a kill zone
			// takes the life to zero.
			loseLife(100);
		}

		if (other.gameObject.tag == "base")
		{
			BaseController bc = other.gameObject.GetComponent<BaseController>();
			FactionObject fo = other.gameObject.GetComponent<FactionObject>();
			if (bc != null && fo != null && fo.getFactionName () != fn)
			{
				bc.capture (fn);						
			}
		}
	}

	public void loseLife(int value = 1)
	{
		life = life - value;

		if (life > 100)
		{
			life = 100;
		}

		if (life <= 0)
		{
			life = 0;
			explode();
		}
	}

	public void fireToPos(Vector3 point)
	{
		// Aims from the spawn point of the bullet, 0.6 up and 3 ahead, so the bullet heads at the
		// target itself.
		Vector3 dir = point - (transform.position + toffset + transform.forward*3);
		dir.Normalize();

		fire (dir);
	}
	
	public void fire(Vector3 dir)
	{

		// Shots are throttled: a shot at time 2.0 with rate 0.3 blocks further shots until after
		// 2.3.
		if(Time.time > nextFire)
		{
			bulletSound.Play();
	
			nextFire = Time.time + fireRate;
			
			GameObject bullet;

			bullet = (GameObject) Instantiate(bulletPrefab, transform.position + toffset + transform.forward*3, Quaternion.identity);

			bullet.transform.forward = dir;



		}
	}

	private bool isPlayer()
	{
		PlayerController pc = GetComponent<PlayerController>();
		
		if (pc)
		{
			return true;
		}
		return false;
	}

	public void setLife(int l)
	{
		life = l;
	}

	public float getLife()
	{
		return life;
	}

	public void setFireRate(float r)
	{
		fireRate = r;
	}
	
	void OnCollisionEnter (Collision collision)
	{

	}
}
