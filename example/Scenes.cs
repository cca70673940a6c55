/*
 * Builds each scene in code and registers the builders with Engine in build order. Each builder
 * runs inside Engine.Load after the old scene is cleared. Every GameObject it creates joins the
 * scene through its constructor, and the game's scripts get their fields filled with blank
 * objects, clips and textures made by the helpers at the end. Load wakes the scripts only after
 * the builder returns, so these fields are set before Awake. The two play scenes share Level,
 * GameCamera and Hazards, and GameCamera and Hazards must run after the ninja exists because they
 * read its position.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes in build order, built in code with the game's scripts and the fields that the
/// scenes would set. Art and sound are blank placeholders with a name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Masks are built as 1 &lt;&lt; 8 = 256, which Physics2D.Raycast tests against each object's
	/// layer; in these scenes only Floor and Ceiling sit on this layer.
	/// </summary>
	const int floorLayer = 8;

	public static void Register()
	{
		// The order fixes the indices: LoadLevel(0), as Launch calls it, loads MainMenu.
		Engine.AddScene("MainMenu", BuildMainMenu);
		Engine.AddScene("SinglePlayer", BuildSinglePlayer);
		Engine.AddScene("Multiplayer", BuildMultiplayer);
	}

	static void BuildMainMenu()
	{
		Camera(new Vector3(0, 0, -10));
		GameObject menu = new GameObject("Menu");
		MainMenu script = menu.AddComponent<MainMenu>();
		script.menuUI = new GameObject[] { new GameObject("PlayButtons"), new GameObject("SocialButtons") };
		script.songLinksUI = new GameObject[] { new GameObject("SongLinks") };
		script.facebookText = new GameObject("FacebookText").AddComponent<Text>();
		menu.AddComponent<NotificationReminder>();
	}

	static void BuildSinglePlayer()
	{
		Level();
		// The floor's top is at -1.5, and a box 1 high centred at -1 has its bottom there. With no
		// overlap beyond the slack, the ninja starts resting on the floor, and gravity scale 5
		// keeps pressing it down.
		GameObject ninja = Ninja("Ninja", -1, 5);
		ninja.AddComponent<AudioSource>();
		GameplayLogic logic = ninja.AddComponent<GameplayLogic>();
		logic.floor = 1 << floorLayer;
		logic.smoke = Prefab("Smoke");
		logic.beep = Clip("beep", 0.2f);
		logic.tutorial = Hidden("Tutorial");
		logic.startSkin = new GUISkin();
		// Starts the camera at the ninja's x + 1.69, so 1.69 here.
		GameObject camera = GameCamera(ninja.transform);
		ScoreManager score = camera.AddComponent<ScoreManager>();
		score.scoreSkin = new GUISkin();
		score.gameOverUI = Hidden("GameOver");
		score.gameOverText = Label("GameOverText");
		// The ninja stars go at the ninja's x - 20 = -20.
		Hazards(ninja.transform);
	}

	static void BuildMultiplayer()
	{
		Level();
		GameObject red = Ninja("Multiplayer Ninja", -1, 5);
		// Gravity scale -5 against gravity -9.81 gives +49.05 upward, so blue rests under the
		// ceiling, whose bottom is at 1.5, just as red rests on the floor; the 180° turn about x
		// flips it.
		GameObject blue = Ninja("Multiplayer Ninja Blue", 1, -5);
		blue.transform.rotation = Quaternion.Euler(180, 0, 0);
		// Multiplayer logic sits on its own object, not on a ninja.
		GameObject game = new GameObject("Logic");
		game.AddComponent<AudioSource>();
		MultiplayerGameplayLogic logic = game.AddComponent<MultiplayerGameplayLogic>();
		logic.redNinja = red;
		logic.blueNinja = blue;
		logic.floor = 1 << floorLayer;
		logic.smoke = Prefab("Smoke");
		logic.beep = Clip("beep", 0.2f);
		logic.red = Art("red");
		logic.blue = Art("blue");
		logic.startSkin = new GUISkin();
		logic.scoreSkin = new GUISkin();
		logic.gameOverUI = Hidden("GameOver");
		logic.gameOverUIText = Label("GameOverText");
		logic.tutorial = Hidden("Tutorial");
		GameCamera(red.transform);
		Hazards(red.transform);
	}

	static GameObject Camera(Vector3 position)
	{
		// Camera.main returns the first active object with this tag in Engine.objects, so each
		// scene has one.
		GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.transform.position = position;
		camera.AddComponent<Camera>();
		// GUI.DrawTexture records textures by name with their alpha, so "fade" is what Look
		// reports.
		camera.AddComponent<Fading>().fadeOutTexture = Art("fade");
		return camera;
	}

	/// <summary>The game camera, with the music, the pause menu and the kill zones that move with it.</summary>
	static GameObject GameCamera(Transform target)
	{
		GameObject camera = Camera(new Vector3(target.position.x + 1.69f, 0, -10));
		camera.AddComponent<AudioSource>();
		SongManager songs = camera.AddComponent<SongManager>();
		// Lengths are in seconds and short, so the clips end within a few hundred frames.
		songs.songs = new AudioClip[] { Clip("song1", 3), Clip("song2", 4), Clip("song3", 5) };
		songs.ending = Clip("ending", 8);
		songs.muteButton = new GameObject("MuteButton");
		songs.muteButton.AddComponent<Animator>();
		songs.muteImage = new GameObject("MuteImage");
		songs.muteImage.AddComponent<Image>();
		songs.muteOffImage = new Sprite { name = "soundOn" };
		songs.muteOnImage = new Sprite { name = "soundOff" };
		PauseMenu pause = camera.AddComponent<PauseMenu>();
		pause.pauseButton = new GameObject("PauseButton");
		pause.pauseButton.AddComponent<Animator>();
		pause.restartButton = new GameObject("RestartButton");
		pause.mainMenuButton = new GameObject("MainMenuButton");
		CameraLogic view = camera.AddComponent<CameraLogic>();
		view.target = target;
		view.bloodTexture = Art("blood");
		TriggersSetup zones = camera.AddComponent<TriggersSetup>();
		// Both zones start 1 by 1 on the camera itself. The camera has no body, so an overlap is
		// reported only against a collider whose object has one, such as a ninja.
		zones.topTrigger = Box(camera, 1, 1, true);
		zones.bottomTrigger = Box(camera, 1, 1, true);
		camera.AddComponent<SpikesBehaviour>().blood = Prefab("Blood");
		return camera;
	}

	/// <summary>A floor and a ceiling that end far ahead, so that a ninja can leave the screen.</summary>
	static void Level()
	{
		// Each 180 wide and centred at x 60, the surfaces span x -30 to 150, leaving a 3-unit gap
		// between floor top -1.5 and ceiling bottom 1.5.
		foreach (float y in new float[] { -2, 2 })
		{
			// A solid box on an object with no body, so StepBodies stops bodies against it.
			GameObject surface = new GameObject(y < 0 ? "Floor" : "Ceiling") { layer = floorLayer };
			surface.transform.position = new Vector3(60, y, 0);
			Box(surface, 180, 1, false);
		}
	}

	static GameObject Ninja(string name, float y, float gravity)
	{
		GameObject ninja = new GameObject(name) { tag = "Player" };
		ninja.transform.position = new Vector3(0, y, 0);
		// A solid box on an object that has a body, so StepBodies moves it and pushes it out of
		// the floor and ceiling.
		Box(ninja, 0.6f, 1, false);
		ninja.AddComponent<Rigidbody2D>().gravityScale = gravity;
		return ninja;
	}

	/// <summary>Spikes ahead on the floor and on the ceiling, and ninja stars behind the target.</summary>
	static void Hazards(Transform target)
	{
		// Pairs are x then y. Being 0.5 high, the floor spikes span y -1.5 to -1.0, resting on the
		// floor, and the ceiling spikes span 1.0 to 1.5.
		foreach (float[] at in new float[][] { new float[] { 30, -1.25f }, new float[] { 45, 1.25f } })
		{
			GameObject spikes = new GameObject(at[1] < 0 ? "FloorSpikes" : "CeilingSpikes");
			spikes.transform.position = new Vector3(at[0], at[1], 0);
			Box(spikes, 1, 0.5f, true);
			spikes.AddComponent<SpikesBehaviour>().blood = Prefab("Blood");
		}
		GameObject stars = new GameObject("NinjaStars");
		stars.transform.position = new Vector3(target.position.x - 20, 0, 0);
		Box(stars, 0.5f, 0.5f, true);
		// With no gravity the stars keep whatever velocity they are given, and as a trigger they
		// are never blocked.
		stars.AddComponent<Rigidbody2D>().gravityScale = 0;
		SpikesBehaviour chaser = stars.AddComponent<SpikesBehaviour>();
		chaser.isNinjaStars = true;
		chaser.target = target;
		chaser.blood = Prefab("Blood");
	}

	/// <summary>
	/// The offset is left at zero, so the box is centred on its owner.
	/// </summary>
	static BoxCollider2D Box(GameObject owner, float width, float height, bool trigger)
	{
		BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Hidden(string name)
	{
		GameObject panel = new GameObject(name);
		// Inactive objects are skipped by Find, by the messages and by physics.
		panel.SetActive(false);
		return panel;
	}

	static GameObject Label(string name)
	{
		GameObject label = new GameObject(name);
		label.AddComponent<Text>();
		return label;
	}

	/// <summary>An object kept outside the scene, for Instantiate to copy.</summary>
	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		// Leaves the scene right after the constructor added it, so no frame, Find or physics step
		// sees it. Instantiate copies its non-Transform components into a new "(Clone)" object,
		// which does join the scene.
		Engine.objects.Remove(prefab);
		return prefab;
	}

	static AudioClip Clip(string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	static Texture2D Art(string name)
	{
		return new Texture2D(1, 1) { name = name };
	}
}
