// The scenes, built in code the way the Unity scenes hold them: objects, components, fields, tags, prefabs,
// sprites and clips. Each is built under an inactive root, wired, then activated (Awake runs then).
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// ---------- building blocks ----------
	static GameObject Obj (string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		// The parent is set before the position, and position is a world position, so x, y and z
		// place the object in world space whatever its parent.
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.SetParent (parent.transform);
		}
		go.transform.position = new Vector3 (x, y, z);
		return go;
	}

	static GameObject UI (string name, GameObject parent)
	{
		// The RectTransform is what makes Host.Tree print this object in the screen dump rather
		// than the world dump; parent must not be null.
		GameObject go = new GameObject (name, typeof(RectTransform));
		go.transform.SetParent (parent.transform);
		return go;
	}

	static GameObject Inactive (GameObject go)
	{
		// Returns the same object so creation and deactivation fit in one expression; an object
		// switched off this way stays inactive when its root is activated.
		go.SetActive (false);
		return go;
	}

	static Text Label (string name, GameObject parent, string text)
	{
		Text t = UI (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	static Image Img (string name, GameObject parent, Sprite sprite = null)
	{
		Image i = UI (name, parent).AddComponent<Image> ();
		// The sprite may be null, and then the screen dump prints no sprite for this Image.
		i.sprite = sprite;
		return i;
	}

	static Button Btn (string name, GameObject parent)
	{
		// Every button gets the "button" placeholder sprite, and setting b.image makes that Image
		// the button's graphic.
		Image i = Img (name, parent, Art ("button"));
		Button b = i.gameObject.AddComponent<Button> ();
		b.image = i;
		return b;
	}

	static Slider Slide (string name, GameObject parent)
	{
		return UI (name, parent).AddComponent<Slider> ();
	}

	static AudioSource Audio (string name, GameObject parent, AudioClip clip = null)
	{
		AudioSource a = Obj (name, parent).AddComponent<AudioSource> ();
		a.clip = clip;
		return a;
	}

	static AudioClip Clip (string name)
	{
		// A clip carries only its name, which the world dump prints after "playing" or "played".
		AudioClip c = new AudioClip ();
		c.name = name;
		return c;
	}

	// scene art that the scripts do not load by path: blank placeholders named after what they show
	static Sprite Art (string name)
	{
		Sprite s = new Sprite ();
		s.name = name;
		return s;
	}

	static T Add<T> (GameObject go) where T : Component
	{
		return go.AddComponent<T> ();
	}

	// ---------- scene 0: main menu ----------
	public static void MainMenu ()
	{
		GameObject scene = Inactive (new GameObject ("MainMenuScene"));
		GameObject canvas = UI ("Canvas", scene);
		GameObject menu = Obj ("MainMenu", scene);
		// All the controller's fields are filled while the root is inactive, so they are already
		// set when the scene is switched on.
		MainMenuController mm = Add<MainMenuController> (menu);
		mm.playerPrefereces = Add<PlayerPreferences> (menu);
		mm.languageController = Add<LanguageController> (menu);
		mm.googleAnalytics = Add<GoogleAnalyticsV3> (Obj ("GAv3", scene));
		mm.audioSource = Audio ("MenuMusic", scene, Clip ("menu_music"));
		// Both menu sources loop and are started here, while their objects are still inactive in
		// the hierarchy.
		mm.audioSource.loop = true;
		mm.audioSource.Play ();
		mm.audioSource2 = Audio ("MenuGroans", scene, Clip ("menu_groans"));
		mm.audioSource2.loop = true;
		mm.audioSource2.Play ();
		mm.bark = Clip ("bark");
		Label ("Title", canvas, "Zombie Run");
		// The Zombies, Training and Quit buttons are stored in no field; commands reach them by
		// name.
		Btn ("ZombiesButton", canvas);
		Btn ("TrainingButton", canvas);
		Btn ("QuitButton", canvas);
		mm.soundOnButton = Btn ("SoundOnButton", canvas).gameObject;
		mm.soundOffButton = Btn ("SoundOffButton", canvas).gameObject;
		// The Loading label is switched off on its own, so it stays hidden after the root is
		// activated.
		mm.loadingObj = Inactive (Label ("Loading", canvas, "Loading...").gameObject);
		scene.SetActive (true);
	}

	// ---------- scenes 1 and 2: the game ----------
	public static void Game ()
	{
		GameObject scene = Inactive (new GameObject ("GameScene"));
		// The Prefabs root is not activated anywhere in this code, so its templates stay inactive
		// in the hierarchy and Find and the dumps skip them.
		GameObject prefabs = Inactive (new GameObject ("Prefabs"));

		GameObject gcObj = Obj ("GameController", scene);
		// Host.Arg finds the InventoryManager through this tag when a command passes an Item
		// argument.
		gcObj.tag = "GameController";
		GameController game = Add<GameController> (gcObj);
		InventoryManager inventory = Add<InventoryManager> (gcObj);
		InputHandler input = Add<InputHandler> (gcObj);
		game.languageController = Add<LanguageController> (gcObj);
		game.playerPrefereces = Add<PlayerPreferences> (gcObj);
		game.ads = Add<Ads> (gcObj);
		game.googleAnalytics = Add<GoogleAnalyticsV3> (Obj ("GAv3", scene));
		game.inventoryManager = inventory;
		input.game = game;

		// weapon prefabs, one per ItemID of the item index
		ItemIndex index = (ItemIndex)new XmlSerializer (typeof(ItemIndex)).Deserialize (new StringReader (Resources.Load<TextAsset> (inventory.indexFile).text));
		// prefabObjects is indexed by ItemID, so IDs must run from 0 to Count-1: an ID of Count or
		// more throws, and a repeated ID overwrites the earlier prefab.
		inventory.prefabObjects = new GameObject[index.Weapons.Count];
		foreach (Weapon w in index.Weapons) {
			// Each prefab takes the last path part of SpriteIcon as its name, for example
			// "weapons/axe" gives "axe".
			GameObject wp = Obj (Path.GetFileName (w.SpriteIcon), prefabs);
			wp.tag = "Weapon";
			Add<BoxCollider> (wp);
			Add<WeaponScript> (wp);
			inventory.prefabObjects [w.ItemID] = wp;
		}

		// world bounds and ground
		game.boundsHigh = Obj ("BoundsHigh", scene, 3);
		game.boundsHigh2 = Obj ("BoundsHigh2", scene, 8);
		game.boundsLow = Obj ("BoundsLow", scene, -3);
		game.boundsLow2 = Obj ("BoundsLow2", scene, -8);
		game.meshWorld = Obj ("MeshWorld", scene);
		game.topViewTransform = Obj ("TopView", scene, 0, 12, 2);
		game.moveLeftRight = Obj ("Ground", scene);

		// camera rig
		GameObject camObj = Obj ("MainCamera", scene, 0, 1.6f, 0);
		Camera cam = Add<Camera> (camObj);
		input.cam = cam;
		input.touchDepth = 2;
		GameObject swipeTop = Obj ("SwipePlaneTop", scene, 0, 0.5f, -1);
		GameObject swipeFirst = Obj ("SwipePlaneFirst", scene, 0, 1.2f, -1);
		// Both swipe planes carry the "SwipePlane" tag and a box collider, one at y 0.5 and one at
		// y 1.2.
		foreach (GameObject sp in new[] { swipeTop, swipeFirst }) {
			sp.tag = "SwipePlane";
			Add<BoxCollider> (sp);
		}

		// the player, its arms and hands
		GameObject playerObj = Obj ("Player", scene);
		playerObj.tag = "Player";
		Add<CapsuleCollider> (playerObj);
		Player player = Add<Player> (playerObj);
		game.player = player;
		player.game = game;
		player.anim = Add<Animator> (playerObj);
		player.playerSoundManager = Add<PlayerSoundManager> (playerObj);
		game.talkingSource = Audio ("Voice", playerObj);
		// The same AudioSource serves as the game's talking source and as the player's voice.
		player.playerSoundManager.voiceSource = game.talkingSource;
		player.playerSoundManager.clips = new[] { Clip ("tired"), Clip ("ouch") };
		player.leftArm = MakeArm (player, playerObj, inventory, false);
		// Both Arm components sit on the player object itself; only their shoulder, rest, track
		// and hand transforms are separate objects.
		player.rightArm = MakeArm (player, playerObj, inventory, true);

		HeadTracking head = Add<HeadTracking> (Obj ("CameraRig", scene));
		player.headTracking = head;
		head.player = player;
		head.cam = cam;
		// The head copy sits at the camera's height of 1.6.
		head.copyTransform = Obj ("Head", playerObj, 0, 1.6f, 0).transform;
		head.copyTransformSky = game.topViewTransform.transform;
		head.boundsHigh = game.boundsHigh.transform;
		head.boundsLow = game.boundsLow.transform;
		head.swipePlaneTop = swipeTop;
		head.swipePlaneFirst = swipeFirst;

		// sound
		game.walkingSource = Audio ("Footsteps", scene, Clip ("footsteps"));
		game.gameMusicSource = Audio ("GameMusic", scene);
		game.suspenseMusic = Clip ("suspense");
		game.gameSuspenseMusics = Audio ("SuspenseMusic", scene, game.suspenseMusic);
		game.gameSuspenseMusics.loop = true;
		game.introMusic = Clip ("intro");
		game.introLoopMusic = Clip ("intro_loop");

		// spawners
		GameObject zombiePrefab = Obj ("Zombie", prefabs);
		zombiePrefab.tag = "Zombie";
		Add<CapsuleCollider> (zombiePrefab);
		Add<ObjectMover> (zombiePrefab);
		Add<AudioSource> (zombiePrefab);
		Zombie zombie = Add<Zombie> (zombiePrefab);
		zombie.anim = Add<Animator> (zombiePrefab);
		zombie.tracking = zombiePrefab.transform;
		zombie.mainBody = Add<Rigidbody> (zombiePrefab);
		zombie.centerMass = zombie.mainBody;
		zombie.splatPrefab = Obj ("Splat", prefabs);
		// The sound manager is a plain object made with new, not a component on the prefab.
		zombie.soundManager = new ZombieSoundManager ();
		zombie.soundManager.clips = new[] { Clip ("charge"), Clip ("walkAimed"), Clip ("bite") };
		// The spawner's object is switched off on its own, so it stays inactive when the scene
		// root is activated.
		ZombieSpawner zs = Add<ZombieSpawner> (Inactive (Obj ("ZombieSpawner", scene)));
		game.zombieSpawner = zs;
		zs.game = game;
		zs.borderHigh = game.boundsHigh.transform;
		zs.borderLow = game.boundsLow.transform;
		zs.zombiePrefab = zombiePrefab;
		zs.startZombies = 6;

		GameObject obstacle = Obj ("Obstacle", prefabs);
		obstacle.tag = "Obsticle";
		Add<BoxCollider> (obstacle);
		Add<ObjectMover> (obstacle);
		Add<TripCollider> (obstacle);
		ObsticleSpawner os = Add<ObsticleSpawner> (Obj ("ObsticleSpawner", scene));
		game.obsticleSpawner = os;
		os.game = game;
		os.obsticlePrefabs = new[] { obstacle };
		os.count = 3;

		GameObject drop = Obj ("ItemDrop", prefabs);
		Add<BoxCollider> (drop);
		Add<ObjectMover> (drop);
		Add<ItemDrop> (drop);
		// The weapon spawner sits 30 units back along z, and weaponOdds starts empty.
		WeaponSpawner ws = Add<WeaponSpawner> (Obj ("WeaponSpawner", scene, 0, 0, -30));
		game.weaponSpawner = ws;
		ws.itemDropPrefab = drop;
		ws.weaponOdds = new WeaponOdds[0];

		PerkSpawner ps = Add<PerkSpawner> (Obj ("PerkSpawner", scene));
		game.perkSpawner = ps;
		ps.game = game;
		ps.chance = 3;

		// scenery: two worlds, and the roadside objects that come round again
		ScenoryManager worlds = Add<ScenoryManager> (Obj ("WorldManager", scene));
		game.worldManager = worlds;
		worlds.game = game;
		// City starts at foot mark 0 and Forest at 500.
		worlds.worlds = new[] { MakeWorld ("City", 0, scene, game), MakeWorld ("Forest", 500, scene, game) };
		ScenoryObjectSpawner sos = Add<ScenoryObjectSpawner> (Obj ("ScenorySpawner", scene, 0, 0, -40));
		sos.game = game;
		// The scenery spawner sits 40 units back along z, with six objects from its two templates.
		sos.prefabCount = 6;
		sos.objectPrefabs = new[] { Obj ("Tree", prefabs), Obj ("Car", prefabs) };
		foreach (GameObject sp in sos.objectPrefabs) {
			Add<ObjectMover> (sp);
		}

		BuildHud (scene, prefabs, game, player, inventory);
		scene.SetActive (true);
	}

	static Arm MakeArm (Player player, GameObject playerObj, InventoryManager inventory, bool right)
	{
		string side = right ? "Right" : "Left";
		// The arms sit 0.3 to either side of centre; the shoulder is at y 1.4, rest and track both
		// start at y 0.9, z -0.2, and the hand at y 1, z -0.5.
		float x = right ? 0.3f : -0.3f;
		Arm arm = Add<Arm> (playerObj);
		arm.rightArm = right;
		arm.armAimOverride = Obj (side + "Shoulder", playerObj, x, 1.4f, 0).transform;
		arm.armAimRest = Obj (side + "ArmRest", playerObj, x, 0.9f, -0.2f).transform;
		arm.armAimTrack = Obj (side + "ArmTrack", playerObj, x, 0.9f, -0.2f).transform;
		GameObject handObj = Obj (side + "Hand", playerObj, x, 1, -0.5f);
		// The hand carries the same "Weapon" tag as the weapon prefabs, with a sphere collider.
		handObj.tag = "Weapon";
		Add<SphereCollider> (handObj);
		Hand hand = Add<Hand> (handObj);
		hand.player = player;
		hand.inventorymanager = inventory;
		hand.weaponParent = handObj.transform;
		hand._right = right;
		arm.hand = hand;
		return arm;
	}

	static ScenoryWorld MakeWorld (string name, int foot, GameObject scene, GameController game)
	{
		ScenoryWorld world = new ScenoryWorld ();
		world.worldName = name;
		world.startAtFootMark = foot;
		GameObject ground = Obj (name + "Ground", scene);
		Add<MeshRenderer> (ground);
		GroundTexture gt = Add<GroundTexture> (ground);
		gt.game = game;
		GameObject borders = Obj (name + "Borders", scene);
		// The borders object appears both among the scenery objects and as the world's only border
		// object.
		world.scenoryObjects = new[] { ground, borders };
		world.borderObjects = new[] { borders };
		world.groundTextures = new[] { gt };
		return world;
	}

	static void BuildHud (GameObject scene, GameObject prefabs, GameController game, Player player, InventoryManager inventory)
	{
		GameObject canvas = UI ("Canvas", scene);

		// play panel
		GameObject play = UI ("PlayPanel", canvas);
		game.playPanel = play;
		PlayPanel pp = Add<PlayPanel> (play);
		player.playPanelControl = pp;
		pp.player = player;
		pp.sprintButton = Btn ("SprintButton", play);
		// JumpButton and PauseButton are stored in no field and are reached by name.
		Btn ("JumpButton", play);
		pp.buttonBackpack = Btn ("BackpackOpenButton", play);
		pp.fannyPackButton = Btn ("FannyPackButton", play);
		pp.staminaIndicator = Img ("Stamina", play).GetComponent<RectTransform> ();
		pp.staminaNegativeIndicator = Img ("StaminaNegative", play).GetComponent<RectTransform> ();
		game.distanceText = Label ("Distance", play, "0Ft");
		game.distanceBestText = Label ("DistanceBest", play, "0Ft");
		game.killedTxt = Label ("Kills", play, "0");
		game.killedBestTxt = Label ("KillsBest", play, "0");
		// The messages label starts hidden; the field keeps its Text, not the object.
		game.debugTxt = Inactive (Label ("Messages", play, "").gameObject).GetComponent<Text> ();
		game.turnLeftButton = Btn ("TurnLeftButton", play).gameObject;
		game.turnRightButton = Btn ("TurnRightButton", play).gameObject;
		game.buttonTopDown = Btn ("TopDownButton", play).gameObject;
		game.buttonFirstPerson = Btn ("FirstPersonButton", play).gameObject;
		Btn ("PauseButton", play);
		Hand[] hands = { player.leftArm.hand, player.rightArm.hand };
		foreach (Hand h in hands) {
			// Names follow each hand's _right flag, giving LeftHandIndicator and
			// RightHandIndicator.
			GameObject ind = UI ((h._right ? "Right" : "Left") + "HandIndicator", play);
			WeaponIndicator wi = Add<WeaponIndicator> (ind);
			wi.image = Add<Image> (ind);
			h.weaponIndicator = wi;
		}

		// settings
		GameObject settings = UI ("Settings", canvas);
		game.volumeSliderMusic = Slide ("MusicVolume", settings);
		game.volumeSliderZombies = Slide ("ZombieVolume", settings);
		game.volumeSliderPlayer = Slide ("PlayerVolume", settings);
		game.volumeSliderEffects = Slide ("EffectsVolume", settings);
		game.turnSensativitySlider = Slide ("TurnSensitivity", settings);
		game.ignoreAccelToggle = Add<Toggle> (UI ("UseTilt", settings));
		// Each slider and the tilt toggle forward its new value to the matching GameController
		// setter.
		game.volumeSliderMusic.onValueChanged += game.SetMusicVolume;
		game.volumeSliderZombies.onValueChanged += game.SetZombieVolume;
		game.volumeSliderPlayer.onValueChanged += game.SetPlayerVolume;
		game.volumeSliderEffects.onValueChanged += game.SetEffectsVolume;
		game.turnSensativitySlider.onValueChanged += game.SetTurnSensativity;
		game.ignoreAccelToggle.onValueChanged += game.SetUseAccel;
		game.soundOnButton = Btn ("SoundOnButton", settings).gameObject;
		game.soundOffButton = Btn ("SoundOffButton", settings).gameObject;
		Btn ("MainMenuButton", settings);

		// backpack: the inventory panel and its slots
		GameObject invPanel = UI ("InventoryPanel", canvas);
		game.inventoryPanel = invPanel;
		// BackpackInventory sits on the canvas, not on the inventory panel it reaches through
		// mainPanel.
		BackpackInventory bp = Add<BackpackInventory> (canvas);
		player.backpack = bp;
		bp.game = game;
		bp.inventoryManager = inventory;
		bp.mainPanel = invPanel.transform;
		bp.contentParent = UI ("Content", invPanel).GetComponent<RectTransform> ();
		// The content area is 700 by 300.
		bp.contentParent.sizeDelta = new Vector2 (700, 300);
		bp.leftHandButton = MakeSlot ("LeftHandSlot", invPanel, bp);
		bp.leftHandButton._handLeft = true;
		bp.rightHandButton = MakeSlot ("RightHandSlot", invPanel, bp);
		bp.rightHandButton._handRight = true;
		// The slot template is built under Prefabs with no BackpackInventory and is then switched
		// off; the two hand slots differ only in their _handLeft and _handRight flags.
		bp.buttonPrefab = Inactive (MakeSlot ("Slot", prefabs, null).gameObject);
		Btn ("CloseBackpackButton", invPanel);
		InventoryPanel ip = Add<InventoryPanel> (UI ("InventoryHands", invPanel));
		ip.player = player;
		ip.leftHandButton = Btn ("LeftHandButton", ip.gameObject);
		ip.rightHandButton = Btn ("RightHandButton", ip.gameObject);

		// fanny pack
		GameObject fanny = UI ("FannyPack", canvas);
		PerkPanel perks = Add<PerkPanel> (fanny);
		player.perkPanel = perks;
		perks.player = player;
		perks.perkButtonPanel = UI ("PerkButtons", fanny).GetComponent<RectTransform> ();
		// The perk button panel spans x 0 to 0.3 and y 0 to 0.6 of its parent, the lower left.
		perks.perkButtonPanel.anchorMin = new Vector2 (0, 0);
		perks.perkButtonPanel.anchorMax = new Vector2 (0.3f, 0.6f);
		perks.baseRect = UI ("PerkBase", perks.perkButtonPanel.gameObject).GetComponent<RectTransform> ();
		perks.baseRect.sizeDelta = new Vector2 (200, 60);
		perks.emptyText = Inactive (Label ("EmptyText", perks.perkButtonPanel.gameObject, "Your fanny pack is empty").gameObject).GetComponent<Text> ();
		GameObject perkButton = Inactive (UI ("PerkButton", prefabs));
		PerkButton pb = Add<PerkButton> (perkButton);
		pb.buttonImage = Add<Image> (perkButton);
		// The template's Button uses the same Image as pb.buttonImage.
		Add<Button> (perkButton).image = pb.buttonImage;
		pb.buttonText = Label ("PerkName", perkButton, "");
		perks.perkButtonPrefab = perkButton;
		// Each perk effect panel is an inactive Image whose placeholder sprite has the panel's
		// name.
		perks.staminaPerkPanel = PerkEffect ("StaminaPerk", fanny);
		perks.invulnerablePerkPanel = PerkEffect ("InvulnerablePerk", fanny);
		perks.camoPerkPanel = PerkEffect ("CamoPerk", fanny);
		perks.freezePerkPanel = PerkEffect ("FreezePerk", fanny);
		perks.repairPerkPanel = PerkEffect ("RepairPerk", fanny);
		perks.bombPerkPanel = PerkEffect ("BombPerk", fanny);

		// weapon choice
		ChooseWeaponPanel choose = Add<ChooseWeaponPanel> (Inactive (UI ("ChooseWeaponPanel", canvas)));
		choose.game = game;
		// ItemDrop.Randomize rolls one weapon per button, so three buttons mean three weapons per
		// drop; they share one name, so commands reach them as "ChooseWeaponButton",
		// "ChooseWeaponButton#2" and "ChooseWeaponButton#3".
		choose.buttons = new ChooseWeaponButton[3];
		for (int i = 0; i < 3; i++) {
			Button b = Btn ("ChooseWeaponButton", choose.gameObject);
			choose.buttons [i] = Add<ChooseWeaponButton> (b.gameObject);
			choose.buttons [i].button = b;
		}
		// This reads game.weaponSpawner, so BuildHud must run after Game has built the spawners.
		game.weaponSpawner.rewardsPanel = choose;

		// hit panel
		HitPanel hit = Add<HitPanel> (Inactive (UI ("HitPanel", canvas)));
		player.hitPanel = hit;
		hit.player = player;
		hit.panelBorderImg = Add<Image> (hit.gameObject);
		hit.panelBorderImg.sprite = Art ("blood_border");
		hit.hitSplatImgPrefab = Img ("HitSplat", prefabs);
		hit.hitSplatSprites = new[] { Art ("splat1"), Art ("splat2"), Art ("splat3") };

		// death panel
		DeathPanel death = Add<DeathPanel> (Inactive (UI ("DeathPanel", canvas)));
		player.deathPanel = death;
		death.game = game;
		death.bgColor = Add<Image> (death.gameObject);
		// The death background starts black and fully transparent.
		death.bgColor.color = new Color (0, 0, 0, 0);
		// headLine keeps the Text, while the other four fields keep the TranslateText component.
		death.headLine = Translated ("Headline", "You were eaten", death.gameObject, game).txt;
		death.killsTxt = Translated ("DeathKills", "Killed", death.gameObject, game);
		death.evadesTxt = Translated ("DeathEvades", "Evaded", death.gameObject, game);
		death.distanceTxt = Translated ("DeathDistance", "Distance", death.gameObject, game);
		death.maxPointsTxt = Translated ("DeathPoints", "Points", death.gameObject, game);
		death.tryAgainBtn = Inactive (Btn ("TryAgainButton", death.gameObject).gameObject);

		// tutorial
		TutorialController tut = Add<TutorialController> (Inactive (UI ("Tutorial", canvas)));
		game.tutorialController = tut;
		tut.game = game;
		string[] steps = {
			"Tilt the phone to turn", "Press sprint to run faster", "Touch and hold to push", "Swipe down to chop",
			"Swipe sideways to swing", "Swipe up to swing up", "Each weapon has its own move: watch its health bar",
			"Zombies bite: keep moving", "Press jump to leap", "Open the fanny pack", "Close the fanny pack",
			"Open the backpack", "Close the backpack"
		};
		tut.tutorialStepsObjs = new GameObject[steps.Length];
		for (int i = 0; i < steps.Length; i++) {
			tut.tutorialStepsObjs [i] = Label ("Step" + i, tut.gameObject, steps [i]).gameObject;
			// Only the first step starts active.
			tut.tutorialStepsObjs [i].SetActive (i == 0);
		}
		tut.nextButton = Btn ("NextButton", tut.gameObject).gameObject;
		tut.prevButton = Btn ("PrevButton", tut.gameObject).gameObject;
		tut.finishedButton = Btn ("FinishButton", tut.gameObject).gameObject;
		// Steps 2 to 5 (push, chop, sideways swing, upward swing) hold the hand images; HandUp
		// starts hidden, and the others are active under steps that start hidden.
		tut.handUpDefault = Inactive (Img ("HandUp", tut.tutorialStepsObjs [2], Art ("hand_up")).gameObject);
		tut.handPointDefault = Img ("HandPoint", tut.tutorialStepsObjs [2], Art ("hand_point")).gameObject;
		tut.handPointChop = Img ("HandChop", tut.tutorialStepsObjs [3], Art ("hand_point")).gameObject;
		tut.handPointSwing = Img ("HandSwing", tut.tutorialStepsObjs [4], Art ("hand_point")).gameObject;
		tut.handPointSwingUp = Img ("HandSwingUp", tut.tutorialStepsObjs [5], Art ("hand_point")).gameObject;
	}

	static BackpackButton MakeSlot (string name, GameObject parent, BackpackInventory inventory)
	{
		Button b = Btn (name, parent);
		BackpackButton slot = Add<BackpackButton> (b.gameObject);
		slot.button = b;
		slot.inventoryController = inventory;
		// Each slot holds art for its selected and unselected states; its health bar starts
		// hidden, with green as the healthy colour and red as the broken one.
		slot.selected = Art ("slot_selected");
		slot.notselected = Art ("slot");
		slot.iconImage = Img ("Icon", b.gameObject);
		slot.labelText = Label ("Label", b.gameObject, "");
		slot.healthBarImg = Inactive (Img ("Health", b.gameObject).gameObject).GetComponent<Image> ();
		slot.healthBar = slot.healthBarImg.GetComponent<RectTransform> ();
		slot.healthyColor = new Color (0, 1, 0);
		slot.brokenColor = new Color (1, 0, 0);
		return slot;
	}

	static GameObject PerkEffect (string name, GameObject parent)
	{
		return Inactive (Img (name, parent, Art (name)).gameObject);
	}

	static TranslateText Translated (string name, string text, GameObject parent, GameController game)
	{
		Text t = Label (name, parent, text);
		TranslateText tt = Add<TranslateText> (t.gameObject);
		tt.txt = t;
		// Every translated label shares the game's LanguageController.
		tt.languageController = game.languageController;
		return tt;
	}
}
