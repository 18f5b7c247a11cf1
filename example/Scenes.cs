// The example's scenes: what the engine would load from the game's scene files, built here from the
// game's own classes. Textures, fonts and clips are blank placeholders.
using UnityEngine;

public static class Scenes
{
	/// <summary>The message server KojimaFeature talks to.</summary>
	public static string messageServer = "http://localhost:8080/";

	/// <summary>
	/// Scene 1 is the menu and scene 2 the level. The builder registered for a number is what
	/// Engine.LoadLevel runs through Engine.Build, which holds every Awake until the builder
	/// returns.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene(1, Menu);
		Host.RegisterScene(2, Level);
	}

	/// <summary>
	/// Position is the world position; a null parent leaves the object at the root.
	/// </summary>
	public static GameObject Make(string name, string tag, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// Returns the requested component on a new untagged object whose box collider is sized and set
	/// as trigger or solid. Callers use trigger boxes for zones the player walks into and a solid
	/// box for the floor.
	/// </summary>
	public static T Box<T>(string name, Vector3 position, Vector3 size, bool trigger) where T : Component
	{
		GameObject go = Make(name, "Untagged", position);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		// When T is BoxCollider, as for the floor, this returns the collider added above instead
		// of adding a second one.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	public static void Menu()
	{
		Make("MenuCamera", "MainCamera", Vector3.zero).AddComponent<Camera>();
		Make("MainMenu", "Untagged", Vector3.zero).AddComponent<MenuMain>();
		Make("Introduction", "Untagged", Vector3.zero).AddComponent<MenuIntroduction>();
		Make("Logo", "Untagged", Vector3.zero).AddComponent<MenuLogo>();
		// The kept objects come once; a scene loaded again finds them still there.
		if (GameObject.FindWithTag("Achievements") != null) return;
		// Its tag is the one the check above searches for, so this object marks whether the kept
		// set already exists.
		GameObject achievements = Make("Achievements", "Achievements", Vector3.zero);
		achievements.AddComponent<Achievements>();
		achievements.AddComponent<DontDestroy>();
		GameObject music = Make("MenuMusic", "Untagged", Vector3.zero);
		music.AddComponent<AudioSource>();
		MenuMusic menuMusic = music.AddComponent<MenuMusic>();
		// With one clip here, MenuMusic's random pick always plays menu_theme.
		menuMusic.music = new AudioClip[] { Host.Clip("menu_theme", 120) };
		menuMusic.musicNotOriginal = new AudioClip[] { Host.Clip("super_music", 90) };
		music.AddComponent<DontDestroy>();
		GameObject console = Make("Console", "Untagged", Vector3.zero);
		console.AddComponent<Console>().musicObject = music;
		console.AddComponent<DontDestroy>();
	}

	/// <summary>The player with what its scripts look up: cameras, save/load, progress, a spawn point
	/// and the two objectives.</summary>
	public static GameObject Player(Vector3 position)
	{
		GameObject player = Make("Player", "Player", position);
		CharacterController controller = player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotor>();
		PlayerDynamics dynamics = player.AddComponent<PlayerDynamics>();
		PlayerMouseLook look = player.AddComponent<PlayerMouseLook>();
		// The camera is a child of the player, 0.8 above it; the health effects, the like text and
		// HeadKick all hang on this camera.
		GameObject camera = Make("PlayerCamera", "MainCamera", position + Vector3.up * 0.8f, player.transform);
		camera.AddComponent<Camera>();
		Make("UICamera", "UICamera", position, player.transform).AddComponent<Camera>();

		HealthController health = player.AddComponent<HealthController>();
		health.HeadKick = camera.transform;
		health.DamageAudioSource = player.AddComponent<AudioSource>();
		health.HeavyDamageAudioClip = Host.Clip("heavy_pain", 1);
		health.LowHealthAudioClip = Host.Clip("low_health", 1);
		health.HPTextures = new Texture[11];
		// Eleven textures, hp_0 to hp_10, one for each index from 0 to 10.
		for (int i = 0; i < 11; i++) health.HPTextures[i] = Host.Texture("hp_" + i);
		health.HPMaterial = Host.Material("hp");
		health.VignettingComponent = camera.AddComponent<Vignetting>();
		health.GlitchAnalogComponent = camera.AddComponent<GlitchAnalog>();
		health.GlitchDigitalComponent = camera.AddComponent<GlitchDigital>();
		health.player_controller = controller;
		health.player_mouselook = look;
		health.player_dynamics = dynamics;

		player.AddComponent<LikeCounter>().likeText = Make("Likes", "Untagged", position, camera.transform).AddComponent<TextMesh>();
		player.AddComponent<Tutorial>();
		player.AddComponent<QuestTaker>();
		KojimaFeature kojima = player.AddComponent<KojimaFeature>();
		kojima.serverUrl = messageServer;
		kojima.messageObject = MessagePrefab();
		player.AddComponent<SystemKojimaMessage>().kojimaFeature = player;

		GameDataSaveLoad saveLoad = Make("GameDataSaveLoad", "GameDataSaveLoad", Vector3.zero).AddComponent<GameDataSaveLoad>();
		saveLoad.spawnpoint = Make("SpawnPoint", "Untagged", position);
		// Two 2-unit trigger cubes, one 40 units ahead along z and one 40 behind, both given the
		// same marker texture below.
		saveLoad.objective1 = Box<UIMarker>("Objective1", new Vector3(0, 1, 40), Vector3.one * 2, true).gameObject;
		saveLoad.objective2 = Box<UIMarker>("Objective2", new Vector3(0, 1, -40), Vector3.one * 2, true).gameObject;
		saveLoad.objective1.GetComponent<UIMarker>().mark = saveLoad.objective2.GetComponent<UIMarker>().mark = Host.Texture("marker");
		player.AddComponent<MenuPause>().saveLoad = saveLoad;

		// SystemEnemy finds this object by its tag and reads ResourceController from it, so both
		// must stay on the same object.
		GameObject progress = Make("GameDataProgress", "GameDataProgress", Vector3.zero);
		progress.AddComponent<GameDataProgress>().progressText = progress.AddComponent<TextMesh>();
		progress.AddComponent<ResourceController>();
		return player;
	}

	/// <summary>What KojimaFeature copies for each message: the trigger that shows it and its text.</summary>
	public static GameObject MessagePrefab()
	{
		GameObject message = Host.Prefab("Message");
		BoxCollider box = message.AddComponent<BoxCollider>();
		box.size = Vector3.one * 3;
		box.isTrigger = true;
		message.AddComponent<MessageString>();
		// The field points at the prefab itself; Engine.Clone remaps references to the source
		// object, so each copy's field points at that copy.
		message.AddComponent<TriggerKojimaMessage>().messageString = message;
		return message;
	}

	public static void Level()
	{
		// The floor's top face is at y 0 (centre -0.5, height 1); the player starts at y 1, above
		// it.
		Box<BoxCollider>("Floor", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), false);
		GameObject player = Player(new Vector3(0, 1, 0));

		DoorController door = Box<DoorController>("Door", new Vector3(0, 1, 10), new Vector3(4, 2, 4), true);
		door.door = Make("DoorLeaf", "Untagged", new Vector3(0, 1, 10), door.transform).transform;
		door.close = Make("DoorClosed", "Untagged", new Vector3(0, 1, 10), door.transform).transform;
		// DoorClosed and DoorOpen mark two positions 2 units apart along x, both children of the
		// door's trigger.
		door.open = Make("DoorOpen", "Untagged", new Vector3(2, 1, 10), door.transform).transform;

		PickupHealth pickup = Box<PickupHealth>("HealthPickup", new Vector3(10, 1, 0), Vector3.one * 2, true);
		pickup.Pickup = pickup.gameObject;
		pickup.healthController = player.GetComponent<HealthController>();

		// A fixed message placed by hand, copied from a fresh prefab at (-10, 1, 0), 10 units
		// along negative x from the start.
		GameObject message = (GameObject)Object.Instantiate(MessagePrefab(), new Vector3(-10, 1, 0), Quaternion.identity);
		message.GetComponent<MessageString>().playerName = "NIKO";
		message.GetComponent<MessageString>().playerMessage = "try the door ahead";

		// The exit trigger at z 30 lies past the door at z 10 and short of Objective1 at z 40.
		Box<TriggerLevelEnd>("SectorExit", new Vector3(0, 1, 30), Vector3.one * 4, true).loadingBar = Host.Texture("loading_bar");
	}
}
