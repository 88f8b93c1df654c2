/*
 * Drives the player soldier in physics steps: while the GameController reports the game running,
 * input axes push the rigidbody along a fixed diagonal basis, horizontal speed is capped and
 * damped, and Fire1 shoots through the SoldierScript on the same object, aimed at the point last
 * passed to calculShootRayPos or straight ahead.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	private GameController gc;

	public GameObject explosion;

	public float speed;
	public Vector3 m_direction;
	private Vector3 force = new Vector3(0, 0, 0);

	private Vector3 movement = new Vector3(0.0f, 0.0f, 0.0f);

	private Vector3 shootRayPos;
	
	private SoldierScript ss;

	// Use this for initialization
	void Start () {

		// At least one object tagged GameController must exist when Start runs, or the index
		// fails.
		gc = GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<GameController>();

		ss = GetComponent<SoldierScript>();
		// Overrides the soldier defaults, so the player has 100 life and may fire every 0.3
		// seconds.
		ss.setLife (100);
		ss.setFireRate (0.3f);

		m_direction = new Vector3 (1, 0, 1);
	}
	
	// Update is called once per frame
	void Update () {


	}

	void Jump()
	{
		GetComponent<Rigidbody> ().velocity = new Vector3 (GetComponent<Rigidbody> ().velocity.x, 10, GetComponent<Rigidbody> ().velocity.z);
	}

	void FixedUpdate()
	{
		if (gc.getGameRunning())
		{
			float moveHorizontal = Input.GetAxis("Horizontal");

			float moveVertical = Input.GetAxis("Vertical");

			movement = new Vector3(moveHorizontal, 0.0f, moveVertical);


			// onutiliseplus le mouvement ici pour que le perso tourne tjs de la même facon
			movement = new Vector3(1.0f, 0.0f, 1.0f);

			// Since movement is (1,0,1), forward pushes along m_direction itself in world space,
			// whatever the player's rotation; backward is its negation.
			if (Input.GetAxis("Vertical") > 0)
			{
				force = new Vector3(m_direction.x*movement.x, 0.0f, m_direction.z*movement.z);
				GetComponent<Rigidbody>().AddForce(force * speed * Time.deltaTime);
			}
			if (Input.GetAxis("Vertical") < 0)
			{
				force = new Vector3(-m_direction.x*movement.x, 0.0f, -m_direction.z*movement.z);
				GetComponent<Rigidbody>().AddForce(force * speed * Time.deltaTime);
			}
			if (Input.GetAxis("Horizontal") > 0)
			{
				// Sideways uses the perpendicular (z, -x): with m_direction (1,0,1), right is
				// (1,0,-1) and left (-1,0,1).
				force = new Vector3(m_direction.z*movement.z, 0.0f, -m_direction.x*movement.x);
				GetComponent<Rigidbody>().AddForce(force * speed * Time.deltaTime);
			}
			if (Input.GetAxis("Horizontal") < 0)
			{
				force = new Vector3(-m_direction.z*movement.z, 0.0f, m_direction.x*movement.x);
				GetComponent<Rigidbody>().AddForce(force * speed * Time.deltaTime);
			}

			// Velocity limit
			Vector3 horizontalVelocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0.0f, GetComponent<Rigidbody>().velocity.z);
			
			float maxVelocity = 8.0f;
			
			// Clamps only the x/z speed and keeps vertical speed: (6,_,8) has magnitude 10 and
			// becomes (4.8,_,6.4).
			if (horizontalVelocity.magnitude > maxVelocity)
			{
				horizontalVelocity.Normalize();
				horizontalVelocity *= maxVelocity;
				GetComponent<Rigidbody>().velocity = new Vector3(horizontalVelocity.x, GetComponent<Rigidbody>().velocity.y, horizontalVelocity.z);
			}

			float friction = 0.04f;

			friction = 1.03f;

			// Divides horizontal velocity by 1.03 each fixed step, so 8 drops to about 7.77.
			GetComponent<Rigidbody> ().velocity = new Vector3 (GetComponent<Rigidbody> ().velocity.x / friction, GetComponent<Rigidbody> ().velocity.y, GetComponent<Rigidbody> ().velocity.z / friction);

			if (Input.GetButton("Fire1"))
			{
				// An all-zero shootRayPos is treated as no aim point, so the shot goes along
				// transform.forward.
				if (shootRayPos.x != 0 || shootRayPos.y != 0 || shootRayPos.z != 0)
				{
					ss.fireToPos(shootRayPos);
				}
				else
				{
					ss.fire(transform.forward);
				}
			}
		}
	}

	public void setRotationFromCam(Quaternion rotation)
	{
		// Keeps only the camera yaw so the body stays upright.
		transform.rotation = Quaternion.Euler(rotation.eulerAngles.x * 0, rotation.eulerAngles.y, 0);
	}

	public void calculShootRayPos(Vector3 p)
	{
		shootRayPos = p;
	}
}
