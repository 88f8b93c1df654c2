using UnityEngine;
/// <summary>
/// Script pour la gestion des intelligences artificielles
/// </summary>
public class IAScript : MonoBehaviour {
	/// <summary>
	/// Distance de visibilté de l'IA
	/// </summary>
	public float sightRange;
	/// <summary>
	/// Si vrai, démarre l'IA en mode passif (ne bougera seulement si un ennemi rentre dans sa zone de visibilité)
	/// </summary>
	public bool startPassive;
	/// <summary>
	/// Vrai si on permet à l'IA de bouger
	/// </summary>
	private bool inMovement;

	/// <summary>
	/// Cible de l'ennemi (Joueur, soldat, base)
	/// </summary>
	private GameObject target;
	/// <summary>
	/// Faction de l'IA
	/// </summary>
	private string fn;
	/// <summary>
	/// Comportement (tire ou capture)
	/// </summary>
	private string currentBehaviour = "firing";

	// Use this for initialization
	void Start () {
		this.fn = GetComponent<FactionObject>().getFactionName();
		inMovement = true;
		if(startPassive) {
			inMovement = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed each frame because a FactionObject's faction can be changed at runtime.
		this.fn = GetComponent<FactionObject>().getFactionName();
		updateTarget(); //On choisi la cible
		bool targetInSight = this.targetOnSight(); //Vrai si la cible entre son champ de vision
		if(targetInSight) {
			inMovement = true;
		}
		if(this.target != null && inMovement) {
			moveToTarget(); //On avance vers la cible si une cible est disponible et que l'IA est en mouvement
		}
		if(targetInSight && inMovement && currentBehaviour == "firing") { //Si on tire, et que la cible est sur son champ de vision et qu'on peut avancer
			SoldierScript s = GetComponent<SoldierScript>();
			s.fire(this.transform.forward); //On tire
		}
	}
	/// <summary>
	/// On met à jour la cible et le comportement de l'IA
	/// </summary>
	private void updateTarget(){
		
		// min is shared by both searches, so the player is chosen only if nearer than the nearest
		// soldier.
		float min = -1;
		//On cherche un soldat ennemi
		GameObject nearestSoldier = findNearestObject(ref min, "soldier");
		//On cherche le joueur ennemi
		GameObject p = findNearestObject(ref min, "player");
		//Si le joueur semble plus proche que le soldat, on reprend le joueur
		this.target = nearestSoldier;

		if (p != null) {
			this.target = p;
		}
		this.currentBehaviour = "firing";
		// Firing targets are approached to within 10 units, while bases are walked up to (1 unit)
		// so capture can occur.
		GetComponent<UnityEngine.NavMeshAgent> ().stoppingDistance = 10;

		//Si base ennemie plus proche de 5 unité que la cible, on choisi la base
		float min2 = -1;
		GameObject nearestBase = findNearestObject(ref min2, "base");
		if(nearestBase != null) {
			// A base wins when there is no combat target or it is more than 5 units nearer than
			// that target.
			if(this.target == null || min-min2 > 5) {
				this.target = nearestBase;
				this.currentBehaviour = "capturing";
				GetComponent<UnityEngine.NavMeshAgent> ().stoppingDistance = 1;
			}
		}
	}
	/// <summary>
	/// Fonction de recherche de l'objet ennemi le plus proche
	/// </summary>
	/// <param name="nearestDist">Distance par rapport à cette fonction</param>
	/// <param name="tag">Tag de l'objet recherché</param>
	/// <returns> L'objet le plus proche</returns>
	private GameObject findNearestObject(ref float nearestDist, string tag){
		GameObject[] objects = GameObject.FindGameObjectsWithTag(tag); //on récupère tous les objets qui matches le tag
		GameObject target = null;
		foreach(GameObject s in objects){ //Parmi ces objets, on cherche pour l'ennemi le plus proche
			float distToAgent = Vector3.Distance(this.transform.position, s.transform.position);
			// -1 means nothing found yet; a non-matching object at a shorter distance does not
			// change nearestDist.
			if(distToAgent < nearestDist || nearestDist == -1){
				if(this.gameObject != s && s.GetComponent<FactionObject>().getFactionName() != fn){ //Si il ne s'agit pas de soit même, et l'ennemi n'est pas de la même faction
					nearestDist = distToAgent;
					target = s;
				}
			}
		}
		return target;
	}

	/// <summary>
	/// Vrai si la cible est à portée de vision de l'IA (quelques calculs)
	/// </summary>
	private bool targetOnSight(){
		if(target == null){
			return false;
		}
		float distWithoutEnemyMask = float.PositiveInfinity; //Variables pour comparer les distances avec ou sans masque au rayon
		float distWithEnemyMask = float.PositiveInfinity;
		int mask = 1 << 11; //reste le mask du sol
		Vector3 pos = target.transform.position - this.transform.position; //Position de la cible
		pos.Normalize();
		Ray r = new Ray(this.transform.position + new Vector3(0, 0.9f, 0), pos); //Calcul de la ligne de mire de l'IA
		RaycastHit hit;
		// The ground ray reaches twice sightRange, so terrain beyond sight still blocks.
		if(Physics.Raycast(r, out hit, sightRange*2, mask))
		{
			distWithoutEnemyMask = hit.distance;
		}
		bool hitSoldier = false;
		mask = 1 << 9;
		// Layers 9 and 12 are the ones that count as visible bodies.
		mask = mask | (1 << 12);
		
		if(Physics.Raycast(r, out hit, sightRange, mask))
		{
			distWithEnemyMask = hit.distance;
			hitSoldier = true;
		}
		
		// True only if a body lies within sightRange and before any ground hit; the body need not
		// be the target itself.
		if(distWithEnemyMask < distWithoutEnemyMask) { //Si on a bien eu une collision sur le rayon avec, et que c'est plus proche de l'ennemi que sans avoir pris le mask
			if(hitSoldier) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Fait tourner l'IA vers la cible et se déplace vers elle
	/// </summary>
	private void moveToTarget(){
		if(this.target != null){
			this.transform.forward = target.transform.position - this.transform.position;
			GetComponent<UnityEngine.NavMeshAgent>().SetDestination(target.transform.position);
		}
	}
}
