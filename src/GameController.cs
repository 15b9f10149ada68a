/*
 * Runs the main loop of an endless zombie-running game: each FixedUpdate picks a world velocity
 * from the player's state flags, adds distance from it, raises difficulty as distance grows,
 * drives the intro, loop and suspense music and fades the on-screen message log. Other scripts
 * read the public speed and flags such as _pause, while UI callbacks call the setters, which
 * change live state and save choices in PlayerPrefs. Awake restores saved options and starts
 * either the tutorial or a run. Start records the side-bound positions that Reset restores, and
 * Bitten saves best scores before Reset prepares a new run.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public float storeSpeed = 0.35f;

	public Player player;

	/// <summary>
	/// _pause zeroes speed in FixedUpdate and is passed to the player and zombie spawner by
	/// SetPause; _suppressInputs is set here by SetSuppress while the backpack is open.
	/// </summary>
	public bool _pause = false;
	public bool _suppressInputs = false;
	public bool _fullStop = false;
	public bool _frozenEnemies = false;
	public bool _adShowing = false;

	/// <summary>
	/// Extra forward speed added by Jump, for example 0.5 right after a jump, and eased back toward
	/// 0 in every FixedUpdate.
	/// </summary>
	float jumpSpeed = 0;

	public GameObject boundsHigh;
	public GameObject boundsHigh2;
	public GameObject boundsLow;
	public GameObject boundsLow2;
	public GameObject meshWorld;
	public GameObject topViewTransform;
	public GameObject moveLeftRight;
	/// <summary>
	/// Scene positions of the side bounds, captured in Start so that Reset can move the bounds
	/// back.
	/// </summary>
	Vector3 boundsHighStart; 
	Vector3 boundsLowStart;

	/// <summary>
	/// Current world velocity, recomputed each FixedUpdate along the player's forward direction, so
	/// the player's yaw turns part of the forward speed into sideways x drift; z feeds the distance
	/// counters.
	/// </summary>
	public Vector3 speed = new Vector3(0,0,0.35f);
	/// <summary>
	/// Running speed: the walking target is 0.3 times this, sprinting 3 times, and slowed or normal
	/// running 1 times, each plus jumpSpeed.
	/// </summary>
	float baseSpeed = 0.15f;

	public ZombieSpawner zombieSpawner;
	public ObsticleSpawner obsticleSpawner;
	public WeaponSpawner weaponSpawner;
	public ScenoryManager worldManager;
	public PerkSpawner perkSpawner;
	public Text distanceText;
	public Text distanceBestText;

	//MSG
	public string[] debugMsgs = new string[10];
	/// <summary>
	/// Shows the debugMsgs slots joined by newlines; its alpha follows msgAlpha and the object is
	/// hidden once the fade ends.
	/// </summary>
	public Text debugTxt;
	public Text killedTxt,killedBestTxt;

	public bool _tutorial = false;

	public float distance = 0;
	public float bestDistance;

	/// <summary>
	/// Grow with distance in FixedUpdate and go back to 0 on reaching their thresholds, 200 for
	/// spawning and 100 for charge chance.
	/// </summary>
	public float spawnDistance = 0;
	public float chargeChangeDistance = 0;

	public Ads ads;

	public int kills = 0;
	public int killsBest = 0;
	public int evades = 0;
	public int totalPoints = 0;

	public GameObject playPanel;
	public GameObject inventoryPanel;

	public GameObject buttonFirstPerson;
	public GameObject buttonTopDown;

	public GoogleAnalyticsV3 googleAnalytics;

	public LanguageController languageController;
	public PlayerPreferences playerPrefereces;

	public Slider volumeSliderMusic;
	public Slider volumeSliderZombies;
	public Slider volumeSliderPlayer;
	public Slider volumeSliderEffects;

	public TutorialController tutorialController;



	public AudioSource talkingSource;
	public AudioSource walkingSource;
	public AudioSource gameMusicSource;
	public AudioSource gameSuspenseMusics;
	public AudioClip introMusic;
	public AudioClip introLoopMusic;
	public AudioClip suspenseMusic;
	public float volume_music = 1;
	public float volume_zombies = 1;
	public float volume_player = 1;
	public float volume_effects = 1;

	public InventoryManager inventoryManager;

	public bool _suspense = false;
	public bool _startingWeapons;


	//OPTIONS SETTINGS
	float fog = 0.1f;
	/// <summary>
	/// Raised by 0.2 each time spawnDistance reaches 200, and set back to 2 and 3 by Reset.
	/// </summary>
	public float zombieSpeedMin = 2;
	public float zombieSpeedMax = 3;
	/// <summary>
	/// Lowered by 1 every 100 of distance, never below 0, and set back to 10 by Reset.
	/// </summary>
	public int chargeChance = 10;
	public bool _useAccel = true;
	
	public float turnSensativity = 1;

	public Toggle ignoreAccelToggle;
	public Slider turnSensativitySlider;
	public bool _masterSoundOn = true;

	public float overall_volume = 1;

	public InputHandler inputHandler;

	public GameObject turnRightButton;
	public GameObject turnLeftButton;

	public GameObject soundOnButton;
	public GameObject soundOffButton;

	/// <summary>
	/// Saves the inverse flag: ignore_accel 0 means tilt steering is on and the on-screen turn
	/// buttons are hidden; turning tilt off saves 1 and shows the buttons.
	/// </summary>
	public void SetUseAccel (bool set)
	{
		_useAccel = set;

		if (set) {
			PlayerPrefs.SetInt ("ignore_accel", 0);
			turnLeftButton.SetActive (false);
			turnRightButton.SetActive (false);
		} else {
			PlayerPrefs.SetInt ("ignore_accel", 1);
			turnLeftButton.SetActive (true);
			turnRightButton.SetActive (true);
		}
	}

	/// <summary>
	/// Awake restores turn_power only when it is nonzero, so a saved 0 is treated the same as no
	/// saved value.
	/// </summary>
	public void SetTurnSensativity (float set)
	{
		turnSensativity = set;
		PlayerPrefs.SetFloat ("turn_power", turnSensativity);

	}
	/// <summary>
	/// Runs after Awake; the bound positions read here are the ones Reset puts back at the start of
	/// each new run.
	/// </summary>
	void Start ()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		boundsHighStart = boundsHigh.transform.position; 
		boundsLowStart = boundsLow.transform.position;


	}

	/// <summary>
	/// Order matters: the preference and language objects are set up first, the InputHandler is
	/// fetched before the view and accel setters run, and MasterSoundOn runs before the volume
	/// blocks so overall_volume is already known when music volume is computed.
	/// </summary>
	void Awake ()
	{

		Screen.orientation = ScreenOrientation.LandscapeLeft;

		Screen.autorotateToLandscapeLeft = true;

		playerPrefereces.Set ();

		languageController.Set ();

		inputHandler = gameObject.GetComponent<InputHandler> ();

		bestDistance = PlayerPrefs.GetFloat ("best_distance_1");

		killsBest = PlayerPrefs.GetInt ("best_kills_1");

		// A missing key reads as 0, so on first launch the slider keeps its scene value.
		if (PlayerPrefs.GetFloat ("turn_power") != 0) {
			turnSensativity = PlayerPrefs.GetFloat ("turn_power");
			turnSensativitySlider.value = turnSensativity;
		}

		if (PlayerPrefs.GetInt ("game_sounds_off") == 1) {
			MasterSoundOn (false);
		} else {
			MasterSoundOn (true);
		}

		// pref_top_view 1 means the top-down view, so SetViewFirst gets false.
		if (PlayerPrefs.GetInt ("pref_top_view") == 1) {
			SetViewFirst (false);

		} else {
			SetViewFirst (true);
		}

		if (PlayerPrefs.GetInt ("ignore_accel") == 1) {
			SetUseAccel (false);
			ignoreAccelToggle.isOn = false;
		} else {
			SetUseAccel (true);
			ignoreAccelToggle.isOn = true;
		}

		// The saved tutorial flag decides whether a run or the tutorial starts.
		if (PlayerPrefs.GetInt ("tutorial_complete_3") == 1) {
			PlayGame ();
		} else {
			PlayTutorial ();
		}

		//music
		if (PlayerPrefs.GetFloat ("volume_music") == 0) {
			// No saved music volume: full volume is saved as the default.
			SetMusicVolume (1);
			gameMusicSource.volume = 0.4f;
		} else {
			// Volumes are saved as 1 + value, so a missing key, which reads as 0, can be told
			// apart from a saved volume of 0; for example, a slider at 0 saves 1, which reads back
			// as 1 - 1 = 0. Music is then scaled by 0.4 and by the master multiplier.
			volume_music = PlayerPrefs.GetFloat ("volume_music") - 1;
			volumeSliderMusic.value = volume_music;
			gameMusicSource.volume = volume_music * 0.4f * overall_volume;
		}
		//effects
		if (PlayerPrefs.GetFloat ("volume_effects") == 0) {
			// Default effects volume is 0.1, which SetEffectsVolume scales again by 0.1 for the
			// walking source.
			walkingSource.volume = 0.1f;
			SetEffectsVolume (0.1f);
		} else {
			volume_effects = PlayerPrefs.GetFloat ("volume_effects") - 1;
			volumeSliderEffects.value = volume_effects;
			walkingSource.volume = volume_effects * 0.1f;
		}

		// zombies
		if (PlayerPrefs.GetFloat ("volume_zombies") == 0) {
			// Default zombie volume is 0.45, so the spawner receives 0.45 * 0.45 = 0.2025.
			SetZombieVolume (0.45f);
		} else {
			volume_zombies = PlayerPrefs.GetFloat ("volume_zombies") - 1;
			volumeSliderZombies.value = volume_zombies;
		}

		//player talking
		if (PlayerPrefs.GetFloat ("volume_player") == 0) {
			// talkingSource takes the current volume_player (1 unless already changed) before the
			// default is saved.
			talkingSource.volume = volume_player;
			SetPlayerVolume (1);
		} else {
			volume_player = PlayerPrefs.GetFloat ("volume_player") - 1;
			volumeSliderPlayer.value = volume_player;
			talkingSource.volume = volume_player;
		}

	
	}

	/// <summary>
	/// overall_volume acts as a 0 or 1 multiplier on both music sources. The button that shows is
	/// the one that flips the state, so with sound on the off button is visible. The player's sound
	/// manager and the zombie spawner get the same flag.
	/// </summary>
	void MasterSoundOn (bool set)
	{
		_masterSoundOn = set;
		if (set) {
			overall_volume = 1;
			soundOnButton.SetActive (false);
			soundOffButton.SetActive (true);
		} else {
			overall_volume = 0;
			soundOnButton.SetActive (true);
			soundOffButton.SetActive (false);
		}

		player.playerSoundManager.MasterSoundOn (set);
		gameMusicSource.volume = volume_music * 0.4f * overall_volume;
		gameSuspenseMusics.volume = volume_music * 0.4f * overall_volume;

		zombieSpawner.SetSoundEnabled (set);
	
	}

	/// <summary>
	/// UI entry point: saves game_sounds_off (1 means muted), then applies the setting.
	/// </summary>
	public void SetMasterSoundsOn (bool set)
	{
		if (set) {
			PlayerPrefs.SetInt ("game_sounds_off", 0);
		} else {
			PlayerPrefs.SetInt ("game_sounds_off", 1);
		}
		MasterSoundOn (set);
	
	}

	/// <summary>
	/// FixedUpdate calls this while _startingWeapons is false, and the flag is set at the end here,
	/// so it normally runs once per scene load. Each of two random weapons is spawned under this
	/// object, given a weaponId equal to its prefab index, handed to the backpack and placed in a
	/// hand (false, then true). Both spawned objects are destroyed before the method returns.
	/// </summary>
	public void StartingWeapons ()
	{
		//  give player two weapons to start
		Item chooseWeapon = inventoryManager.itemIndex.RandomWeapon (1);

		GameObject newWeapon = GameObject.Instantiate (inventoryManager.prefabObjects [chooseWeapon.ItemID], transform.position + new Vector3 (0, 0.5f, 0), transform.rotation) as GameObject;

		newWeapon.transform.rotation = Quaternion.Euler (new Vector3 (270, 0, 0));
		newWeapon.transform.SetParent (transform);

		WeaponScript ws = newWeapon.GetComponent<WeaponScript> ();

		ws.weaponId = chooseWeapon.ItemID;

		player.backpack.GiveWeapon (ws);

		player.backpack.PlaceInHand (false);

		Item chooseWeapon2 = inventoryManager.itemIndex.RandomWeapon (1);

		GameObject newWeapon2 = GameObject.Instantiate (inventoryManager.prefabObjects [chooseWeapon2.ItemID], transform.position + new Vector3 (0, 0.5f, 0), transform.rotation) as GameObject;

		newWeapon2.transform.rotation = Quaternion.Euler (new Vector3 (270, 0, 0));
		newWeapon2.transform.SetParent (transform);

		WeaponScript ws2 = newWeapon2.GetComponent<WeaponScript> ();

		ws2.weaponId = chooseWeapon2.ItemID;

		player.backpack.GiveWeapon (ws2);

		player.backpack.PlaceInHand (true);

		Destroy (newWeapon2);
		Destroy (newWeapon);

		_startingWeapons = true;
	}

	/// <summary>
	/// Starts a normal run. The intro clip plays once without looping (FixedUpdate swaps it for the
	/// loop), the suspense track is silenced and stopped, distance is cleared, and the zombie
	/// spawner is enabled and reset.
	/// </summary>
	public void PlayGame ()
	{


		gameMusicSource.clip = introMusic;
		gameMusicSource.loop = false;

		gameMusicSource.Play ();
		gameSuspenseMusics.volume = 0;
		gameSuspenseMusics.Stop ();



		_tutorial = false;
		distance = 0;
		zombieSpawner.gameObject.SetActive (true);
		zombieSpawner.Reset ();
		googleAnalytics.LogScreen (new AppViewHitBuilder ().SetScreenName ("Zombie Running"));
	}

	public void Bomb ()
	{
		zombieSpawner.Bomb ();
	}

	/// <summary>
	/// Counterpart of PlayGame for the tutorial: the spawner is disabled so no zombies appear, and
	/// _tutorial stops FixedUpdate from adding distance.
	/// </summary>
	public void PlayTutorial ()
	{
		zombieSpawner.Disable ();
		zombieSpawner.gameObject.SetActive (false);
		_tutorial = true;
		distance = 0;
		googleAnalytics.LogScreen (new AppViewHitBuilder ().SetScreenName ("Tutorial"));
		//  display help
		tutorialController.gameObject.SetActive (true);
		tutorialController.StartTutorial ();
	}

	/// <summary>
	/// Marks the tutorial as done in prefs, so the next Awake goes straight to PlayGame.
	/// </summary>
	public void FinishTutorial ()
	{
		PlayerPrefs.SetInt ("tutorial_complete_3", 1);
		tutorialController.Finish ();
		PlayGame ();
	}

	/// <summary>
	/// Each volume setter stores the live value, saves it offset by 1 (see Awake) and applies its
	/// own scale: music 0.4 times overall_volume, zombies 0.45, effects 0.1 and player 1.
	/// </summary>
	public void SetMusicVolume (float v)
	{
		volume_music = v;
		PlayerPrefs.SetFloat ("volume_music", 1 + v);
		gameMusicSource.volume = volume_music * 0.4f * overall_volume;
	}

	public void SetZombieVolume (float v)
	{
		volume_zombies = v;
		PlayerPrefs.SetFloat ("volume_zombies", 1 + v);
		zombieSpawner.SetVolume (v * 0.45f);
	}

	public void SetPlayerVolume (float v)
	{
		volume_player = v;
		PlayerPrefs.SetFloat ("volume_player", 1 + v);
		talkingSource.volume = v;
	}

	public void SetEffectsVolume (float v)
	{
		volume_effects = v;
		PlayerPrefs.SetFloat ("volume_effects", 1 + v);
		walkingSource.volume = v * 0.1f;
	}

	/// <summary>
	/// Appends txt to a fixed-size log. After the first loop, newMsgs[k] holds debugMsgs[k+1] and
	/// the last slot holds txt, so the oldest entry drops off: with 10 slots, entry 0 is lost and
	/// txt lands at index 9. The result is copied back and shown one line per slot.
	/// </summary>
	public void DebugMsg (string txt)
	{
		if (!debugTxt.gameObject.activeInHierarchy) {
			debugTxt.gameObject.SetActive (true);
		}
		// Restarts the fade. FixedUpdate lowers this by 0.25 per second, so the log hides about 4
		// seconds after the last message.
		msgAlpha = 1;
		string[] newMsgs = new string[debugMsgs.Length];

		int m = 0;
		foreach (string t in debugMsgs) {
			if (m > 0) {
				newMsgs [m - 1] = t;
			}

			newMsgs [m] = txt;
			m++;
			
		}
	
		int i = 0;

		string msgTotal = string.Empty;
		foreach (string t in newMsgs) {
			debugMsgs [i] = t;
			i++;
			msgTotal += t + "\n";
		}
		debugTxt.text = msgTotal;
	
	}







	int msgs;
	float msgAlpha;
	public void MainMenu ()
	{
		Application.LoadLevel (0);
	}

	public void PerkChance ()
	{
		perkSpawner.SpawnChance ();
	}

	public void SetFrozen (bool set)
	{
		zombieSpawner.SetFrozen (set);
		_frozenEnemies = set;
	}

	public void ShowFannyPack (bool set)
	{
		// show fanny pack screen
		player.perkPanel.ShowPerks (set);
	}

	/// <summary>
	/// Opening swaps the play panel for the inventory, suppresses inputs and puts the player into
	/// inspect mode, which zeroes speed in FixedUpdate; closing reverses all of this. Reset calls
	/// it with false, so each run starts on the play panel.
	/// </summary>
	public void ShowBackpack (bool set)
	{
		if (set) {
			playPanel.SetActive (false);
			inventoryPanel.SetActive (true);
			SetSuppress (true);
			player.SetInspect (true);
			player.backpack.DeselectAll ();
		} else {

			playPanel.SetActive (true);
			inventoryPanel.SetActive (false);
			SetSuppress (false);
			player.SetInspect (false);
		}

	}

	/// <summary>
	/// Cost grows with tier: tier 2 spends 600 points before the roll.
	/// </summary>
	public void ItemRoll (int tier)
	{

		player.SpendPoints (300 * tier);
		weaponSpawner.Roll (tier);
	}

	public void SetPause (bool set)
	{
		_pause = set;
		player.SetPause (_pause);

		// only need to pause the game if it is running, because the inputs are checked else were to make it a constant.
		if (zombieSpawner.isActiveAndEnabled) {
			zombieSpawner.SetPause (_pause);
		}

	}

	public void SetStop (bool b)
	{
		_fullStop = b;
	}

	/// <summary>
	/// First-person view shows the top-down switch button, and the reverse for top-down. It also
	/// picks a fog target (0.04 first-person, 0.001 top-down) that FixedUpdate eases toward, and
	/// saves pref_top_view as 1 for top-down.
	/// </summary>
	public void SetViewFirst (bool v)
	{
		if (v) {
			buttonTopDown.SetActive (true);
			buttonFirstPerson.SetActive (false);
		} else {
			buttonTopDown.SetActive (false);
			buttonFirstPerson.SetActive (true);
		}
		
		int val = 0;
		if (!v)
			val = 1;
		
		

		if (v) {
			fog = 0.04f;
		} else {
			fog = 0.001f;
		}

		player.SetViewFirst (v);
		playerPrefereces.Set ("pref_top_view", val);
	}

	public void SetSuppress (bool set)
	{
		_suppressInputs = set;
	}

	/// <summary>
	/// Adds a burst of forward speed that FixedUpdate eases back toward 0 at rate 5.
	/// </summary>
	public void Jump ()
	{
		jumpSpeed = 0.5f;
	}

	void FixedUpdate ()
	{
		// The first step hands out the starting weapons.
		if (!_startingWeapons) {
			StartingWeapons ();
		}


		//music system
		if (_suspense) {

			// Entering suspense while the intro still plays cuts straight to the loop and restarts
			// the suspense track, so both begin together.
			if (gameMusicSource.clip == introMusic) {
				gameMusicSource.Stop ();
				gameMusicSource.clip = introLoopMusic;
				gameMusicSource.loop = true;
				gameMusicSource.Play ();
				gameSuspenseMusics.Stop ();
				gameSuspenseMusics.Play ();
			}

			// The suspense layer fades in quickly (rate 10) to match the music volume and fades
			// out slowly (rate 1).
			gameSuspenseMusics.volume = Mathf.Lerp (gameSuspenseMusics.volume, gameMusicSource.volume, Time.deltaTime * 10);
		} else {
			gameSuspenseMusics.volume = Mathf.Lerp (gameSuspenseMusics.volume, 0, Time.deltaTime * 1);
		}
		
		//loop main 
		if (gameMusicSource.clip == introMusic) {
		
			// Only the first 32 seconds of the intro play; then the looping clip replaces it and
			// the suspense track is restarted with it.
			if (gameMusicSource.time > 32) {
				gameMusicSource.Stop ();
				gameMusicSource.clip = introLoopMusic;
				gameMusicSource.loop = true;
				gameMusicSource.Play ();
				gameSuspenseMusics.Stop ();
				gameSuspenseMusics.Play ();
			}
		}
		


		jumpSpeed = Mathf.Lerp (jumpSpeed, 0, Time.deltaTime * 5);

		if (msgAlpha > 0) {

			// A fade of 0.25 per second takes a full-alpha log to 0 in 4 seconds.
			msgAlpha -= Time.deltaTime * 0.25f;
			if (msgAlpha <= 0) {

				// When the fade ends, every slot is cleared to a single space, so the next message
				// starts from a blank log.
				for (int i = 0; i < debugMsgs.Length; i++) {
					debugMsgs [i] = " ";
				}

				msgAlpha = 0;
				debugTxt.gameObject.SetActive (false);
			}
			
			//fade out the message text
			debugTxt.color = new Color (debugTxt.color.r, debugTxt.color.g, debugTxt.color.b, msgAlpha);
		}
		
		
		// Fog density eases toward the target chosen by SetViewFirst instead of jumping.
		RenderSettings.fogDensity = Mathf.Lerp (RenderSettings.fogDensity, fog, Time.deltaTime * 2);
		
		// The first matching state wins. Pause, death, blocked, inspecting and down stop movement
		// at once; other states ease the velocity toward a target at rate 4. For example, with
		// baseSpeed 0.15 a sprint targets 0.45 along the player's forward direction, plus
		// jumpSpeed.
		if (_pause) {
			speed = new Vector3 (0, 0, 0);
		} else if (!player._alive) {
			speed = new Vector3 (0, 0, 0);
		} else if (player._blocked) {
			speed = new Vector3 (0, 0, 0);
		} else if (player._inspecting) {
			speed = new Vector3 (0, 0, 0);
		} else if (player._down) {
			speed = new Vector3 (0, 0, 0);
		} else if (player._slowed) {
			Vector3 slowVector = player.transform.forward * (baseSpeed * 1 + jumpSpeed);
			slowVector = LimitSpeed (slowVector);
			speed = Vector3.Lerp (speed, slowVector, Time.deltaTime * 4);
		} else if (player._walking && !player._staminaUp) {
			Vector3 walk = player.transform.forward * (baseSpeed * 0.3f + jumpSpeed);
			walk = LimitSpeed (walk);
			speed = Vector3.Lerp (speed, (walk), Time.deltaTime * 4);
		} else if (player.sprint) {
			Vector3 sprint = player.transform.forward * (baseSpeed * 3 + jumpSpeed);
			sprint = LimitSpeed (sprint);
			speed = Vector3.Lerp (speed, (sprint), Time.deltaTime * 4);
		} else {
			Vector3 runVector = player.transform.forward * (baseSpeed + jumpSpeed);
			runVector = LimitSpeed (runVector);
			speed = Vector3.Lerp (speed, (runVector), Time.deltaTime * 4);
		}

		//MOVE THE GROUND SIDE TO SIDE
		moveLeftRight.transform.position += new Vector3 (speed.x * 10, 0, 0) * Time.deltaTime;

		if (!_tutorial) {
			// Distance grows by 10 times speed.z per second. A steady run at z 0.15 adds 1.5 per
			// second, so reaching 200 and one extra zombie takes about 133 seconds.
			distance += speed.z * 10 * Time.deltaTime;
			spawnDistance += speed.z * 10 * Time.deltaTime;
			chargeChangeDistance += speed.z * 10 * Time.deltaTime;
			
			// Each 200 of distance adds one zombie and raises the zombie speed range by 0.2.
			if (spawnDistance >= 200) {
				zombieSpeedMin += 0.2f;
				zombieSpeedMax += 0.2f;
				zombieSpawner.AddZombie ();
				spawnDistance = 0;
			}

			// Each 100 of distance lowers chargeChance by 1, clamped at 0.
			if (chargeChangeDistance > 100) {
				chargeChance--;
				if (chargeChance < 0) {
					chargeChance = 0;
				}
				chargeChangeDistance = 0;
			}

		}

		// Bests update live so the labels change during a run; they are written to PlayerPrefs
		// only in Bitten.
		if (distance > bestDistance) {
			bestDistance = distance;
		}

		if (kills > killsBest) {
			killsBest = kills;
		}


		distanceText.text = Mathf.Round (distance).ToString () + "Ft";
		distanceBestText.text = Mathf.Round (bestDistance).ToString () + "Ft";

		killedTxt.text = kills.ToString ();
		killedBestTxt.text = killsBest.ToString ();
		
		if (_adShowing) {			
			_adShowing = false;
		}
	}

	/// <summary>
	/// Zeroes x whenever the player is beyond either side bound, whichever way the vector points;
	/// forward speed is kept.
	/// </summary>
	Vector3 LimitSpeed (Vector3 sp)
	{

		if (player.transform.position.x > boundsHigh.transform.position.x) {
			sp.x = 0;
		}
		if (player.transform.position.x < boundsLow.transform.position.x) {
			sp.x = 0;
		}		

		return sp;
	}

	
	
	public void ShowAd ()
	{
		ads.ShowInterstitial ();
	}
	
	/// <summary>
	/// Game over: saves the distance and kill bests only when they beat the stored ones, stops both
	/// music tracks, tells the spawner the game is over and logs distance (cast to int) and kills
	/// as timing hits.
	/// </summary>
	public void Bitten ()
	{
		if (bestDistance > PlayerPrefs.GetFloat ("best_distance_1")) {
			PlayerPrefs.SetFloat ("best_distance_1", bestDistance);
		}

		if (killsBest > PlayerPrefs.GetInt ("best_kills_1")) {
			PlayerPrefs.SetInt ("best_kills_1", killsBest);
		}

		gameSuspenseMusics.Stop ();
		gameMusicSource.Stop ();
		googleAnalytics.LogScreen (new AppViewHitBuilder ().SetScreenName ("Kill Screen"));

		zombieSpawner.GameOver ();
		googleAnalytics.LogTiming (new TimingHitBuilder ().SetTimingCategory ("Game Over").SetTimingInterval ((int)distance).SetTimingName ("Run Distance"));
		googleAnalytics.LogTiming (new TimingHitBuilder ().SetTimingCategory ("Game Over").SetTimingInterval (kills).SetTimingName ("Total Kills"));
	}

	/// <summary>
	/// Prepares a new run. Difficulty goes back to its defaults, bests are reloaded from prefs,
	/// music restarts from the intro with the suspense track silent, an interstitial is requested
	/// and the banner hidden, and counters and speeds are cleared. Then the player, spawners and
	/// world are reset, the top view is recentred on x and the bounds return to their Start
	/// positions.
	/// </summary>
	public void Reset ()
	{
		zombieSpeedMin = 2;
		zombieSpeedMax = 3;
		chargeChance = 10;

		bestDistance = PlayerPrefs.GetFloat ("best_distance_1");

		killsBest = PlayerPrefs.GetInt ("best_kills_1");

		gameMusicSource.Stop ();
		gameSuspenseMusics.volume = 0;
		gameSuspenseMusics.Stop ();
		gameSuspenseMusics.Play ();

		gameMusicSource.clip = introMusic;
		gameMusicSource.loop = false;
		gameMusicSource.Play ();




		googleAnalytics.LogScreen (new AppViewHitBuilder ().SetScreenName ("Zombie Running"));

		ads.RequestInterstitial ();
		ads.ShowBanner (false);

		kills = 0;
		evades = 0;
		totalPoints = 0;


		distance = 0;
		
		storeSpeed = 0.15f;
		baseSpeed = 0.15f;
		
		// The run starts already moving forward at base speed, and FixedUpdate eases from there.
		speed = new Vector3 (0, 0, 0.15f);
		
		//reset players
		player.Reset ();
		
		zombieSpawner.Reset ();
		
		obsticleSpawner.Reset ();
		
		worldManager.Reset ();
		
		topViewTransform.transform.position = new Vector3 (0, topViewTransform.transform.position.y, topViewTransform.transform.position.z);
		
		boundsHigh.transform.position = boundsHighStart;
		boundsLow.transform.position = boundsLowStart;
		
		ShowBackpack (false);
	}

















}
