// The host's scene builder: each scene as the editor would save it, with every field the scripts read wired.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	
	/// <summary>
	/// Creates an object that the GameObject constructor has already added to Engine.objects. x and
	/// y become localPosition, so under a parent they are offsets from it: a WeaponTrigger at 0.5
	/// under a Weapon at 0.5 under the Player at 0 sits at world x 1. An inactive object and its
	/// children get no Start or Update until they are active.
	/// </summary>
	static GameObject Add(string name, float x, float y, GameObject parent = null, string tag = "Untagged", bool active = true){
		GameObject o = new GameObject(name);
		o.tag = tag;
		if(parent != null){
			o.transform.SetParent(parent.transform);
		}
		o.transform.localPosition = new Vector3(x, y, 0);
		o.SetActive(active);
		return o;
	}
	
	/// <summary>
	/// A collider left as non-trigger makes Engine.Contact send OnCollision messages. If either
	/// side is a trigger, both sides get OnTrigger messages instead.
	/// </summary>
	static BoxCollider2D Collider(GameObject o, bool trigger = false){
		BoxCollider2D c = o.AddComponent<BoxCollider2D>();
		c.isTrigger = trigger;
		return c;
	}
	
	static Text Label(string name, float x, float y, GameObject parent, string text = ""){
		Text t = Add(name, x, y, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}
	
	static AudioSource Sound(GameObject o, string clip){
		AudioSource s = o.AddComponent<AudioSource>();
		s.clip = clip == null ? null : new AudioClip { name = clip };
		return s;
	}
	
	// Prefabs sit outside the scene.
	static GameObject Prefab(string name){
		GameObject o = new GameObject(name);
		// The constructor has just put the prefab in the scene. Taking it out keeps the frame loop
		// from running its scripts and keeps it out of Host.Find and the screen, while Instantiate
		// can still copy its components into a new scene object.
		Engine.objects.Remove(o);
		return o;
	}
	
	/// <summary>
	/// SplashScene gets only the splash object. Every other name gets the shared events, UI,
	/// player, camera, ground and portal. MainScene then adds the dark crystal, and any other name,
	/// such as Level0, adds three crystals, two enemies and a box.
	/// </summary>
	public static void Build(string scene){
		if(scene == "SplashScene"){
			Add("Splash", 0, 0).AddComponent<SplashEvent>();
			return;
		}
		GameObject effect = Prefab("Explosion");
		effect.AddComponent<DestroyObject>();
		effect.AddComponent<SoundPlayer>();
		Sound(effect, "explosion");
		GameObject crystal = Prefab("Crystal");
		crystal.AddComponent<CrystalScript>();
		Collider(crystal, true);
		
		GameObject events = Add("GameEvents", 0, 0);
		GameEvents game = events.AddComponent<GameEvents>();
		events.AddComponent<StringResources>();
		SoundManager sound = events.AddComponent<SoundManager>();
		events.AddComponent<KeyboardInput>();
		// BGM is the first AudioSource on GameEvents and attackSound the second, which is the
		// order the tests index through GetComponents<AudioSource>(). attackSound starts with no
		// clip.
		sound.BGM = Sound(events, "music");
		sound.attackSound = Sound(events, null);
		sound.attack1 = new AudioClip { name = "attack1" };
		sound.attack2 = new AudioClip { name = "attack2" };
		sound.attack3 = new AudioClip { name = "attack3" };
		
		// Title and the dialogue, selection and settings panels start inactive, and so do the
		// labels and buttons under them, because activeInHierarchy follows the parent.
		game.title = Add("Title", 0, 2, null, "Untagged", false);
		game.ui = Add("UI", 0, 0);
		game.crystalCount = Label("CrystalCount", -6, 4, game.ui);
		// Only MainScene starts with an empty required count; other scenes show 3, matching the
		// three crystals built below.
		game.crystalRequired = Label("CrystalRequired", -5, 4, game.ui, scene == "MainScene" ? "" : "3");
		Slider hp = Add("HpBar", -6, 3.5f, game.ui).AddComponent<Slider>();
		Slider energy = Add("EnergyBar", -6, 3, game.ui).AddComponent<Slider>();
		game.dialoguePanel = Add("DialoguePanel", 0, -3, null, "Untagged", false);
		game.dialogueText = Label("DialogueText", 0, 0, game.dialoguePanel);
		game.selectionPanel = Add("SelectionPanel", 0, 0, null, "Untagged", false);
		game.selectionText = Label("SelectionText", 0, 0, game.selectionPanel);
		game.settingsPanel = Add("SettingsPanel", 0, 0, null, "Untagged", false);
		sound.soundButton = Add("SoundButton", -1, 0, game.settingsPanel).AddComponent<Image>();
		sound.musicButton = Add("MusicButton", 1, 0, game.settingsPanel).AddComponent<Image>();
		Label("FPS", 6, 4, null).gameObject.AddComponent<fpsCounter>();
		
		GameObject player = Add("Player", 0, 0, null, "Player");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Animator>();
		Collider(player);
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.baseSpeed = 20;
		controller.jumpSpeed = 300;
		controller.hpBar = hp;
		controller.destroyedAnimation = effect;
		player.AddComponent<PlayerAnimator>();
		AttackSystem attack = player.AddComponent<AttackSystem>();
		attack.energyBar = energy;
		attack.weapon = new GameObject[3];
		// Each weapon and its trigger child, tagged Weapon, start inactive. All three triggers
		// share the name WeaponTrigger, so Host.Find picks whichever one is active.
		for(int i = 0; i < 3; i++){
			attack.weapon[i] = Add("Weapon" + i, 0.5f, 0, player, "Untagged", false);
			attack.weapon[i].AddComponent<Animator>();
			GameObject trigger = Add("WeaponTrigger", 0.5f, 0, attack.weapon[i], "Weapon", false);
			Collider(trigger, true);
			trigger.AddComponent<TrailRenderer>();
		}
		
		GameObject cam = Add("Camera", 0, 1, null, "MainCamera");
		// Setting the world position again moves the camera back to z -10; with no parent, this is
		// its localPosition.
		cam.transform.position = new Vector3(0, 1, -10);
		game.maincam = cam.AddComponent<Camera>();
		sound.mainListener = cam.AddComponent<AudioListener>();
		Collider(cam, true);
		CameraScript follow = cam.AddComponent<CameraScript>();
		follow.target = player;
		follow.offset = new Vector3(0, 0.1f, 0);
		follow.Colliding = true;
		
		Collider(Add("Ground", 0, -1, null, "Ground"));
		game.portal = Add("Portal", 12, 0);
		game.portal.AddComponent<PortalScript>();
		// The portal's collider starts disabled, so Engine.Contact ignores touches on it until a
		// script enables it.
		Collider(game.portal, true).enabled = false;
		
		if(scene == "MainScene"){
			GameObject dark = Add("DarkCrystal", 4, 0);
			dark.AddComponent<DarkCrystalScript>();
			Collider(dark, true);
			return;
		}
		for(int i = 1; i <= 3; i++){
			GameObject c = Add("Crystal" + i, 3 * i, 0);
			c.AddComponent<CrystalScript>();
			Collider(c, true);
		}
		Enemy("Enemy1", 5, false, 3, 50, crystal, effect);
		Enemy("Enemy2", -5, true, 2, 100, crystal, effect).increaseX = 4;
		GameObject box = Add("Box", 2, 0, null, "Object");
		Collider(box);
		ObjectScript prop = box.AddComponent<ObjectScript>();
		prop.hitpoints = 3;
		prop.destructible = true;
		prop.drops = crystal;
		prop.destroyedAnimation = effect;
	}
	
	static EnemyController Enemy(string name, float x, bool patrol, int hitpoints, int dropChance, GameObject drop, GameObject effect){
		GameObject o = Add(name, x, 0, null, "Enemy");
		o.AddComponent<Rigidbody2D>();
		o.AddComponent<Animator>();
		Collider(o);
		EnemyController enemy = o.AddComponent<EnemyController>();
		enemy.speed = 1;
		enemy.patrol = patrol;
		enemy.hitpoints = hitpoints;
		enemy.destructible = true;
		enemy.drop = drop;
		enemy.dropChance = dropChance;
		enemy.destroyedAnimation = effect;
		return enemy;
	}
}
