// The engine's part of loading the game's two scenes, Menu and Valley: their objects, as the engine
// would load them, built in code. Materials and bodies are blank placeholders.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Only records the builders. A builder runs at the end of the frame after
	/// Application.LoadLevel, once every object of the old scene has been destroyed.
	/// </summary>
	public static void Register() {
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("Valley", Valley);
	}

	// Layers: bullets 8, soldiers 9, ground 11, player 12.
	static GameObject Make(string name, Transform parent = null, string tag = "Untagged", int layer = 0, float x = 0, float y = 0, float z = 0) {
		// The constructor adds the object to the engine's list, so it is in the scene from here
		// on.
		GameObject o = new GameObject(name) { tag = tag, layer = layer };
		// The parent is set before the position, so x, y and z are offsets from the parent's
		// position: ViewTarget lands 2 above the player.
		o.transform.parent = parent;
		o.transform.position = (parent ? parent.position : new Vector3(0, 0, 0)) + new Vector3(x, y, z);
		return o;
	}

	// A button, or a label when onClick is null, with its text; levelID -2 gives no ButtonController.
	static GameObject MakeButton(string name, Transform parent, UnityAction onClick, int levelID = -2) {
		GameObject o = Make(name, parent);
		// Without onClick there is no Button, so "click" on that object reports unknown.
		if (onClick != null) o.AddComponent<Button>().onClick.AddListener(onClick);
		if (levelID > -2) o.AddComponent<ButtonController>().levelID = levelID;
		GameObject t = Make(name + "Text", o.transform);
		Text text = t.AddComponent<Text>();
		text.text = name;
		// Converted to Color on assignment, this holds 44/255, 95/255 and 195/255, which print as
		// 0.17, 0.37 and 0.76.
		text.color = new Color32(44, 95, 195, 255);
		t.AddComponent<MenuTextStyle>();
		return o;
	}

	static void Menu() {
		// One controller serves the handlers of both panels.
		MenuController mc = Make("Menu").AddComponent<MenuController>();
		Transform start = Make("StartPanel", null, "menustart").transform;
		MakeButton("Campaign", start, () => mc.loadMenu("campaign"));
		MakeButton("Quit", start, mc.quitGame);
		GameObject campaign = Make("CampaignPanel", null, "menucampaign");
		campaign.AddComponent<CampaignController>();
		// Continue gets level 0, the level buttons get 1 and 2, and the label gets -1.
		MakeButton("Continue", campaign.transform, mc.startCampaign, 0);
		for (int i = 1; i <= 2; i++) {
			// Made without onClick, so the Button is added below. Its handler marks this button's
			// level as playing before loading Valley. Because level is declared inside the loop,
			// each handler keeps its own button.
			GameObject level = MakeButton("Level" + i, campaign.transform, null, i);
			level.AddComponent<Button>().onClick.AddListener(() => {
				level.GetComponent<ButtonController>().setLevelPlaying();
				mc.startLevel("Valley");
			});
		}
		// State prints its text through TextOf, and with no Button it cannot be clicked.
		MakeButton("Label", campaign.transform, null, -1);
		MakeButton("Back", campaign.transform, () => mc.loadMenu("start"));
	}

	static void Valley() {
		// The order is green, white, red, blue, neutral, and Faction reads the materials by that
		// index.
		Material[] m = { new Material("green"), new Material("white"), new Material("red"), new Material("blue"), new Material("neutral") };
		GameObject controller = Make("GameController", null, "GameController");
		GameController gc = controller.AddComponent<GameController>();
		controller.AddComponent<DialogController>();
		Transform box = Make("DialogBox", null, "dialogbox").transform;
		// Each entry is a triple of object name, tag and text; the loop below steps by three.
		string[] lines = {
			"begin1", "dialogbegin", "The red army holds the valley.",
			"begin2", "dialogbegin", "Take every base and clear out its soldiers.",
			"win1", "dialogwin", "The valley is ours.",
			"win2", "dialogwin", "On to the next level.",
			"lose1", "dialoglose", "You have fallen.",
			"lose2", "dialoglose", "Back to the menu.",
		};
		for (int i = 0; i < lines.Length; i += 3) Make(lines[i], box, lines[i + 1]).AddComponent<Text>().text = lines[i + 2];
		// Each text object is named and tagged with its tag, which is how State finds it.
		foreach (string tag in new[] { "whitesoldiertext", "whitebasetext", "redsoldiertext", "redbasetext", "healthtext" })
			Make(tag, null, tag).AddComponent<Text>();
		GameObject damage = Make("DamageEffect", null, "takedamageeffect");
		damage.AddComponent<CanvasRenderer>();
		damage.AddComponent<Flash>();
		Make("Restart").AddComponent<Button>().onClick.AddListener(gc.restartLevel);

		// Centred at y -0.5 with height 1, so its top is at y 0.
		Make("Ground", null, "Untagged", 11, 0, -0.5f, 0).AddComponent<Collider>().size = new Vector3(200, 1, 200);
		// Lies 30 below the ground and is 400 wide on x and z.
		GameObject killZone = Make("KillZone", null, "killzone", 0, 0, -30, 0);
		killZone.AddComponent<Collider>().size = new Vector3(400, 1, 400);
		killZone.AddComponent<KillZone>();

		GameObject explosion = Make("Explosion");
		explosion.AddComponent<ExplosionScript>();
		explosion.AddComponent<ParticleSystem>();
		explosion.AddComponent<ParticleScript>();
		GameObject hole = Make("BulletHole");
		GameObject bullet = Make("Bullet", null, "bullet", 8);
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Collider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		Bullet b = bullet.AddComponent<Bullet>();
		// The light is a child of the bullet, so each clone gets its own light. The hole and the
		// explosion lie outside the bullet's hierarchy, so clones keep pointing at these objects.
		b.light = Make("Light", bullet.transform);
		b.bulletHole = hole;
		b.explosion = explosion;
		GameObject soldier = Soldier("Soldier", "soldier", 9, "red", bullet, explosion, m);
		soldier.AddComponent<NavMeshAgent>();
		soldier.AddComponent<IAScript>().sightRange = 25;
		// After all four are built, each is taken out of the scene together with its children;
		// only the clones made by Instantiate play.
		foreach (GameObject prefab in new[] { explosion, hole, bullet, soldier }) Engine.MakePrefab(prefab);

		// The camera comes first, so that its direction reaches the player before the player moves.
		CameraController cam = Make("Camera", null, "MainCamera", 0, 0, 3.5f, -9.95f).AddComponent<CameraController>();
		GameObject player = Soldier("Player", "player", 12, "white", bullet, explosion, m);
		PlayerController pc = player.AddComponent<PlayerController>();
		pc.speed = 1000;
		pc.explosion = explosion;
		cam.player = player;
		// A child 2 above the player, so it moves with the player.
		cam.viewTarget = Make("ViewTarget", player.transform, "Untagged", 0, 0, 2, 0);

		// The bases stand at z 20 and z 60.
		Base("NeutralBase", "neutral", 20, soldier, m);
		Base("RedBase", "red", 60, soldier, m);
		// A clone, so it plays in the scene, unlike the soldier prefab it is copied from.
		GameObject red = (GameObject)Object.Instantiate(soldier, new Vector3(0, 0.5f, 56), Quaternion.identity);
		red.GetComponent<IAScript>().startPassive = true;
		GameObject spawner = Make("Spawner", null, "Untagged", 0, 5, 0.5f, 60);
		Faction(spawner, "red", m);
		Spawner s = spawner.AddComponent<Spawner>();
		s.soldierPrefab = soldier;
		s.spawnAfter = 30;
		GameObject kit = Make("HealthKit", null, "Untagged", 0, 4, 0.5f, 8);
		kit.AddComponent<HealthScript>().explosion = explosion;
		kit.AddComponent<Rotator>();
		// A trigger child: while a body overlaps it, both objects get OnTriggerStay on every
		// physics step.
		Make("PickUp", kit.transform, "PickUp").AddComponent<Collider>().isTrigger = true;
	}

	static GameObject Soldier(string name, string tag, int layer, string faction, GameObject bullet, GameObject explosion, Material[] m) {
		// Centred at y 0.5 with a box 2 high, so it reaches from y -0.5 to 1.5.
		GameObject s = Make(name, null, tag, layer, 0, 0.5f, 0);
		s.AddComponent<Rigidbody>();
		s.AddComponent<Collider>().size = new Vector3(2, 2, 2);
		s.AddComponent<AudioSource>();
		Faction(s, faction, m);
		SoldierScript ss = s.AddComponent<SoldierScript>();
		ss.bulletPrefab = bullet;
		ss.explosion = explosion;
		s.AddComponent<Hover>();
		return s;
	}

	static void Base(string name, string faction, float z, GameObject soldier, Material[] m) {
		// A 6 by 6 trigger box at the given z, with its status text 2 above it.
		GameObject b = Make(name, null, "base", 0, 0, 0, z);
		Collider c = b.AddComponent<Collider>();
		c.size = new Vector3(6, 2, 6);
		c.isTrigger = true;
		Faction(b, faction, m);
		BaseController bc = b.AddComponent<BaseController>();
		bc.soldierPrefab = soldier;
		bc.text = Make("Status", b.transform, "Untagged", 0, 0, 2, 0).AddComponent<TextMesh>();
	}

	// The faction, with a body whose material shows it.
	static void Faction(GameObject o, string faction, Material[] m) {
		// The Body renderer gets no material here; FactionObject is handed all five materials.
		Make("Body", o.transform).AddComponent<Renderer>();
		FactionObject f = o.AddComponent<FactionObject>();
		f.factionName = faction;
		f.green = m[0];
		f.white = m[1];
		f.red = m[2];
		f.blue = m[3];
		f.neutral = m[4];
	}
}
