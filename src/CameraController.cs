using UnityEngine;
/// <summary>
/// Script qui gère la caméra à la troisième personne
/// </summary>

public class CameraController : MonoBehaviour {

	//Sensibilité de la caméra
	public float rotateSpeed = 5;

	//Position de la cible à regarder ainsi que du joueur
	public GameObject player;
	public GameObject viewTarget;

	private GameController gc;
	private Vector3 offset; //Offset de la caméra ax coordonnées de la cible
	private float m_rotationY;
	private float m_rotationXZ;
	private PlayerController p;
	private bool collWall;

	void Start () {

		// Throws if no object is tagged GameController.
		this.gc = GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<GameController>();
		p = player.GetComponent<PlayerController>();

		Cursor.lockState = CursorLockMode.Locked;
		// The initial scene distance from target to camera is the orbit radius used for every
		// later frame.
		offset = transform.position - viewTarget.transform.position;
		
		m_rotationY = 0;
		m_rotationXZ = 0;
	}

	void OnMouseDown(){
	}

	void FixedUpdate () {
		if(this.gc.getGameRunning() && viewTarget != null) {
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
			// The orbit is rebuilt from the saved offset each step; this line is overwritten
			// below.
			transform.position = viewTarget.transform.position + offset;

			//Calcul de la nouvelle position de la caméra en fonction de la position de la souris
			float h = Input.GetAxis("Mouse Y") * rotateSpeed;
			float v = Input.GetAxis("Mouse X")* rotateSpeed;
			m_rotationY += v;
			m_rotationXZ -= h;

			//Confinement de la caméra vers le haut et le bas car les rotations amènent une mauvaise position
			if (m_rotationXZ > 20){
				m_rotationXZ = 20;
			}
			if (m_rotationXZ < -40) {
				m_rotationXZ = -40;
			}
			// Yaw only, so the player's move direction stays horizontal whatever the pitch.
			Quaternion r = Quaternion.Euler(0, m_rotationY, 0); //changement sur un seul axe pour les déplacements du joueur
			p.m_direction = r * new Vector3(0, 0, 1); //Envoi de la direction des déplacements au joueur
			p.m_direction.Normalize();

			r = Quaternion.Euler(m_rotationXZ, m_rotationY, 0); //changement du rayon
			transform.position = viewTarget.transform.position + r * offset;
			// Must run after the orbit position is set and before LookAt, so the pulled-in
			// position is the one aimed from.
			CompensateForWalls(); //Bougé la caméra si obstacle entre la cible et elle.

			transform.LookAt(viewTarget.transform); //On centre la caméra sur la cible
			p.setRotationFromCam(r);
			calculShootRayPos(); //Calcul de la position pour le centrage du tir
		}
	}

	//Calcul de la position de la cible, pour éviter les imprécisions entre l'arme et la position visée par la caméra (pas sur le même axe)
	void calculShootRayPos() {

		// Sends a zero point first, which is what the player keeps if the ray below hits nothing.
		p.calculShootRayPos(new Vector3(0f, 0f, 0f));

		float length = 0.0f;
		if(this.collWall) //Si la caméra a été reculée
		{
			// When pulled in against a wall, the ray starts 1.5 units ahead so it does not hit the
			// wall itself.
			length = 1.5f;
		}

		// Layer 13 is excluded from the aim ray.
		int mask = (1 << 13);
		mask = ~mask; //On retire le calcul de l'ennemi pour le joueur, il ne peut pas se tirer dessus

		Ray r = new Ray(transform.position + transform.forward * length, transform.forward); //Rayon depuis la position de la caméra
		RaycastHit hit;
		
		if (Physics.Raycast(r, out hit, 1000.0f, mask))
		{
			Vector3 point = transform.position + transform.forward * hit.distance;
			p.calculShootRayPos(point); //Envoyé au joueur
		}
	}

	//Quand la caméra va à l'encontre d'un mur entre elle et la cible, la recaler entre le mur et la cible pour éviter les bugs
	void CompensateForWalls()
	{
		collWall = false;
		// Layer 11 is ignored by the wall test.
		int mask = (1 << 11);
		mask = ~mask;
        Vector3 pos = transform.position - viewTarget.transform.position;
        pos.Normalize();
        Ray r = new Ray(viewTarget.transform.position, pos);
		RaycastHit hit;
		float distance= 10.0f;
		
		if (Physics.Raycast(r, out hit, 100.0f, mask))
		{
			distance= hit.distance;
		}
		
		// 10 is the assumed orbit distance; any hit closer than that moves the camera onto the hit
		// point.
		if(distance< 10.0f)
		{
			collWall = true;
			transform.position = viewTarget.transform.position + pos * distance;
		}
    }
}
