using UnityEngine;
//Script qui permet de ne pas faire avancer une GameObject sur du sol

public class Hover : MonoBehaviour {
	
	public bool fly;
	private Vector3 toffset = new Vector3 (0f, -0.3f, 0f);

	private Vector3 force = new Vector3 (0f, 0f, 0f);
	private Vector3 movement = new Vector3 (0f, 0f, 0f);

	void FixedUpdate () {
		// Only layer 11 counts as ground.
		int mask = 1 << 11;
		Ray r = new Ray(transform.position, -Vector3.up);
		RaycastHit hit;
		float distanceToGround = 0.5f;
		float ratio = 65.0f;
		if (Physics.Raycast(r, out hit, distanceToGround,mask)) //Si la GameObject est à une certaine hauteur du sol, on la meut dans le sens oppsé au sol
		{
			if(fly){
				// The force grows linearly as the object sinks: at 0.25 above ground offset is
				// 0.5, giving 32.5 of upward acceleration.
				float terrainHeightOffset = (distanceToGround - hit.distance) / distanceToGround;
				Vector3 pushDirection = Vector3.up * terrainHeightOffset * ratio;
				GetComponent<Rigidbody>().AddForce(pushDirection, ForceMode.Acceleration);
			} else {
				// Non-flying objects are snapped up to exactly 0.5 above ground and lose vertical
				// speed.
				transform.position = new Vector3 (transform.position.x, transform.position.y + (distanceToGround - hit.distance), transform.position.z);
				GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0.0f, GetComponent<Rigidbody>().velocity.z); //Modif du vecteur du déplacement
			}
		}
	}//void FixedUpdate()
}//public class Hover : MonoBehaviour
