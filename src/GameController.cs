using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

	DialogController dc;

	//GameObjects pour l'affichage des stats à l'écran
	private Text whiteSoldiersText;
	private Text whiteBasesText;
	private Text redSoldiersText;
	private Text redBasesText;
	private Text healthText;

	private SoldierScript player;

	//Variables de la faction du joueur
	private int friendlySoldiersLeft;
	private int friendlyBasesLeft;
	private int ennemySoldiersLeft;
	private int ennemyBasesLeft;

	private bool gameEnd; //Vrai si la partie est terminée
	private string playerFaction = string.Empty;
	private bool gameRunning = true;
	private string currentLevel = string.Empty;

	void Awake() {
		// Kept so restartLevel reloads the same scene.
		currentLevel = Application.loadedLevelName;//현재 Level의 이름을 저장함

		//Récupération du dialogController
		dc = this.GetComponent<DialogController>();

		//Récupération des différents texts dans la scène 
		GameObject[] wsc = GameObject.FindGameObjectsWithTag("whitesoldiertext");
		if(wsc.Length > 0){
			whiteSoldiersText = wsc[0].GetComponent<Text>();
		}
		wsc = GameObject.FindGameObjectsWithTag("whitebasetext");
		if(wsc.Length > 0){
			whiteBasesText = GameObject.FindGameObjectsWithTag("whitebasetext")[0].GetComponent<Text>();
		}
		wsc = GameObject.FindGameObjectsWithTag("redsoldiertext");
		if(wsc.Length > 0){
			redSoldiersText = GameObject.FindGameObjectsWithTag("redsoldiertext")[0].GetComponent<Text>();
		}
		wsc = GameObject.FindGameObjectsWithTag("redbasetext");
		if(wsc.Length > 0){
			redBasesText = GameObject.FindGameObjectsWithTag("redbasetext")[0].GetComponent<Text>();
		}
		wsc = GameObject.FindGameObjectsWithTag("healthtext");
		if(wsc.Length > 0){
			healthText = GameObject.FindGameObjectsWithTag("healthtext")[0].GetComponent<Text>();
		}
	}

	// Use this for initialization
	void Start()
	{

		// Throws in updatePlayerFaction if no object tagged player exists, since player stays
		// null.
		updatePlayerFaction();
	}//void Start()

	// Update is called once per frame
	void Update()
	{

		if(Input.GetButtonUp("Cancel")) {
			this.quitLevel();
		}

		//Mise à jour des statistiques d'affichage
		UpdateStats();

		//Mise à jour de la faction du joueur
		updatePlayerFaction();

		GameObject[] players = GameObject.FindGameObjectsWithTag("player");
		// The lose dialog starts once the player object no longer exists; gameEnd stops it being
		// repeated.
		if(players.Length <= 0 && !this.gameEnd){ //Si le joueur n'a plus de vie
			this.gameEnd = true;
			dc.startDialog("dialoglose");
		}

		// Counts are rebuilt from scratch each frame, so soldiers and bases of every other
		// faction, neutral included, count as enemy.
		this.ennemySoldiersLeft = 0;
		this.ennemyBasesLeft = 0;
		//다음 코드를 수행하여 게임 내 상황을 계산함
		GameObject[] soldiers = GameObject.FindGameObjectsWithTag("soldier"); //이름에 맞는 GameObject를 배열로 가져옴
		foreach (GameObject s in soldiers) { //이 배열을 foreach를 이용해 검색함 
			FactionObject so = s.GetComponent<FactionObject>();
			if(so.getFactionName() != this.playerFaction){ //Si le soldat n'est pas une allié
				this.ennemySoldiersLeft++;
			}
		}

		GameObject[] bases = GameObject.FindGameObjectsWithTag("base"); //이름에 맞는 GameObject를 배열로 가져옴
		foreach (GameObject b in bases) { //이 배열을 foreach를 이용해 검색함 
			FactionObject ba = b.GetComponent<FactionObject>();
			if(ba.getFactionName() != this.playerFaction){ //Si la base n'est pas une alliée
				this.ennemyBasesLeft++;
			}
		}
		// Winning needs every soldier and base outside the player's faction to be gone or
		// converted.
		if(this.ennemySoldiersLeft == 0 && this.ennemyBasesLeft == 0 && !this.gameEnd) { //Si c'est gagné
			this.gameEnd = true;
			dc.startDialog("dialogwin");
		}

		//Mise à jour du nombre de soldat et de base alliée
		this.friendlySoldiersLeft = 0;
		this.friendlyBasesLeft = 0;
		soldiers = GameObject.FindGameObjectsWithTag("soldier"); //이름에 맞는 GameObject를 배열로 가져옴
		foreach (GameObject s in soldiers) { //이 배열을 foreach를 이용해 검색함 
			FactionObject so = s.GetComponent<FactionObject>();
			if(so.getFactionName() == this.playerFaction){ //Si le soldat est une allié
				this.friendlySoldiersLeft++;
			} 
		}

		bases = GameObject.FindGameObjectsWithTag("base"); //이름에 맞는 GameObject를 배열로 가져옴
		foreach (GameObject b in bases) { //이 배열을 foreach를 이용해 검색함 
			FactionObject ba = b.GetComponent<FactionObject>();
			if(ba.getFactionName() == this.playerFaction){ //Si la base est une alliée
				this.friendlyBasesLeft++;
			} 
		}
	}//void Update()

	void UpdateStats() {
		//Mise à jour des textes à l'affichage
		if(this.whiteSoldiersText != null){
			this.whiteSoldiersText.text = this.friendlySoldiersLeft.ToString();
		}
		if(this.whiteBasesText != null){
			this.whiteBasesText.text = this.friendlyBasesLeft.ToString();
		}
		if(this.redSoldiersText != null){
			this.redSoldiersText.text = this.ennemySoldiersLeft.ToString();
		}
		if(this.redBasesText != null){
			this.redBasesText.text = this.ennemyBasesLeft.ToString();
		}
	}

	//Mise à jour de la vie du joueur
	void updatePlayerFaction() {
		// The faction is taken once; after the player is destroyed, player is a destroyed object
		// and getLife is still called on it.
		if (this.playerFaction == string.Empty) {
			GameObject[] players = GameObject.FindGameObjectsWithTag("player");		
			foreach (GameObject p in players) {
				FactionObject po = p.GetComponent<FactionObject>();
				this.playerFaction = po.getFactionName();
				this.player = p.GetComponent<SoldierScript>();
			}
		}
		float pl = this.player.getLife();
		if(this.healthText != null){
			this.healthText.text = pl.ToString();
		}
	}

	/// <summary>
	/// Fonction qui se charge lorsque le joueur a gagné un niveau
	/// </summary>
	public void winLevel(){
		int levelUnlocked = PlayerPrefs.GetInt("levelUnlocked");
		int levelPlaying = PlayerPrefs.GetInt("levelPlaying");
		PlayerPrefs.SetString("menuToLoad", "campaign"); //On indique au menu de se charger sur la campagne
		// Only raises the unlock; replaying an earlier level never lowers it.
		if(levelPlaying > levelUnlocked) {
			PlayerPrefs.SetInt("levelUnlocked",levelPlaying); //Save du niveau débloqué.
		}
	}

	//Redémarrage du niveau
	public void restartLevel() {
		Application.LoadLevel(this.currentLevel);
	}

	//Quitter le niveau
	public void quitLevel() {
		// Cursor state is set after the load call, which takes effect after this frame.
		Application.LoadLevel("Menu"); 
		Time.timeScale = 1f; //Un dialogue a pu mettre le jeu en pause
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
	}

	public void pauseGame(){
		gameRunning = false;
		// timeScale 0 also stops Time.time-based timers such as base spawns and captures.
		Time.timeScale = 0f;
		Cursor.lockState = CursorLockMode.Locked; //On bloque le curseur
		Cursor.visible = true;
	}

	public void unpauseGame(){
		gameRunning = true;
		Time.timeScale = 1f;
		Cursor.lockState = CursorLockMode.None; //On libère le curseur
		Cursor.visible = false;
	}

	//Si le jeu est démarré ou non.
	public bool getGameRunning(){
		return this.gameRunning;
	}
}//public class GameController : MonoBehaviour
