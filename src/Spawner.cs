/*
 * Waits spawnAfter seconds from Start, then creates one soldier at its own position, gives it this
 * spawner's faction name and destroys itself, so it spawns only once.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

	public GameObject soldierPrefab;

	public float spawnAfter;

	private float startTime;

	private string fn = string.Empty;

	// Use this for initialization
	void Start () {
		fn = GetComponent<FactionObject>().getFactionName();
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > startTime + spawnAfter)
		{
			GameObject soldier = (GameObject) Instantiate(soldierPrefab, transform.position, Quaternion.identity);

			FactionObject fo = soldier.GetComponent<FactionObject>();
			fo.setFactionName(fn);
			
			Destroy(gameObject);
		}

	}
}
