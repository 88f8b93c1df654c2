using UnityEngine;
/// <summary>
/// Script qui gère la base. Elle spawn des soldats à interval régulier, s'occupe de sa capture.
/// </summary>
public class BaseController : MonoBehaviour {
	/// <summary>
	/// Prefab de soldat à spawn
	/// </summary>
	public GameObject soldierPrefab;
	/// <summary>
	/// Facteur de spawn d'un soldat. Plus le nombre est haute, plus le taux de spawn est lent. 
	/// </summary>
	private float spawnRate = 10;
	/// <summary>
	/// Temps du prochain spawn
	/// </summary>
	private float nextSpawn;
	/// <summary>
	/// Vrai si la base est en cours de capture
	/// </summary>
	private bool beingCaptured;
	/// <summary>
	/// Faction qui capture
	/// </summary>
	private string beingCapturedBy;
	/// <summary>
	/// Time code de la dernière capture d'un soldat sur la base
	/// </summary>
	private float lastCapturedAt;
	/// <summary>
	/// Texte qui affiche le statut de la base
	/// </summary>
	public TextMesh text;
	/// <summary>
	/// Vie de la base. Si la vie atteint 0, la base change de faction. Se régénère quand lastCapturedAt depasse plus de 2 secondes.
	/// </summary>
	private float captureLife;
	/// <summary>
	/// Vie maximale de la base
	/// </summary>
	float maxLife = 3;
	/// <summary>
	/// Nom de la faction dont appartient la base
	/// </summary>
	private string fn = string.Empty;

	/// <summary>
	/// Called every frame a soldier stands on the base; each call removes one frame of time from
	/// captureLife, so an uninterrupted capture by one faction takes maxLife seconds (3 s).
	/// </summary>
	public void capture(string factionName){
		// The first faction to touch an idle base locks the capture; other factions are ignored
		// until it ends or decays.
		if(!beingCaptured){
			this.beingCapturedBy = factionName;
			this.beingCaptured = true;
		}
		if(factionName == this.beingCapturedBy && this.beingCaptured){ //Si la capture est la même que celle en cours sur la base
			this.lastCapturedAt = Time.time;
			this.captureLife = this.captureLife - Time.deltaTime;
			if(this.captureLife <= 0){ //Si la vie de la base atteint 0
				// The faction is read back from FactionObject so spawned soldiers and the neutral
				// check use the stored name.
				this.GetComponent<FactionObject>().setFactionName(factionName);
				this.fn = this.GetComponent<FactionObject>().getFactionName();
				this.captureLife = this.maxLife;
				this.beingCaptured = false;
				// Without this reset, a base whose timer had expired would spawn for the new owner
				// on the very next frame.
				this.nextSpawn = Time.time+this.spawnRate; //On recalcule le prochain spawn depuis le changement de faction
			}
		}
	}

	// Use this for initialization
	void Start () {
		//INITIALISATIONS
		this.beingCaptured = false;
		this.beingCapturedBy = string.Empty;
		this.lastCapturedAt = 0;
		this.captureLife = maxLife;
		// The first soldier appears spawnRate seconds after load, not immediately.
		this.nextSpawn = Time.time + spawnRate;
		fn = this.GetComponent<FactionObject>().getFactionName();
	}
	
	// Update is called once per frame
	void Update () {
		//Si le moment est venu de spawn un nouveau soldat et la base n'est pas neutre et pas en cours de capture
		if(Time.time>nextSpawn && !beingCaptured && fn != "neutral"){
			// Only one soldier per timer expiry; a base kept busy by capture skips spawns instead
			// of queueing them.
			nextSpawn = Time.time + spawnRate; //On calcule le prochain spawn
			GameObject soldier = (GameObject) Instantiate(soldierPrefab,this.transform.position,Quaternion.identity); //On instantie un soldat
			FactionObject faction = soldier.GetComponent<FactionObject>();
			faction.setFactionName(fn);
		}
		//On regénère la base si pas de capture depuis 2 secondes
		if(Time.time - lastCapturedAt > 2 && beingCaptured){
			this.captureLife = this.maxLife;
			this.beingCaptured = false;
		}
		
		updateText(); //On update le statut de la base
		
	}

	/// <summary>
	/// Met à jour le statut de la base affiché aux joueurs
	/// </summary>
	private void updateText(){
		// Exact float equality works because captureLife is only ever reset by assignment of
		// maxLife.
		if(this.captureLife == this.maxLife){ //Si la base n'est pas en cours de capture
			text.text = string.Empty;
		} else { //On affiche le pourcentage de capture
			// Example: captureLife 1.2 of 3 gives ceil(100*1.8/3) = 60 %.
			text.text = "Capturing: " + Mathf.Ceil(100*(maxLife - captureLife)/(maxLife)) + " %";
			GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");
			foreach (GameObject c in cameras){
				text.transform.LookAt(c.transform);
			}
			// LookAt points the text's forward at the camera, which shows TextMesh mirrored, so it
			// is turned half a turn.
			text.transform.Rotate(new Vector3(0,180,0));
		}
	}
}
