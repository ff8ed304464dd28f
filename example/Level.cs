// The host's part: what a level's scene holds (the scene files are not part of this code), built with the
// game's own classes and wired as the inspector would, and the line of what the player sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class Level
{
	/// <summary>
	/// Level names the example can build, each with the controller script its GameController gets;
	/// any other name, such as Level6, counts as outside this code.
	/// </summary>
	static readonly Dictionary<string, Type> Controllers = new Dictionary<string, Type>
	{
		{ "Level1", typeof(GameControllerlevel1) },
		{ "Level2", typeof(Level2GameControllerScript) },
		{ "Level3", typeof(Level3GameControllerScript) },
		{ "Level4", typeof(Level4GameControllerScript) },
		{ "Level5", typeof(Level5GameControllerScript) },
		{ "Level10", typeof(Level10GameControllerScript) },
	};

	// The level loaded, or null once the game has left for a scene that is not part of this code.
	public static Level Current;

	public string Name;
	public MonoBehaviour Controller;
	public GunFireScriptSniper Rifle;
	public GameObject HealthBar;
	public TextMesh KillsText;
	public GameObject[] Layers;
	public GameObject LevelCompleteLayer;

	public static bool Exists(string name) { return Controllers.ContainsKey(name); }

	// Application.LoadLevel's loader.
	public static void Load(string name)
	{
		// Cleared first, so an unknown name leaves it null and the host's read loop stops.
		Current = null;
		if (!Exists(name))
		{
			Console.WriteLine(name + " is not part of this code: the example ends here.");
			return;
		}
		// Called as the engine's loader, this runs after Engine.LoadLevel has removed the previous
		// scene's roots and coroutines.
		Current = Build(name, Controllers[name]);
		Console.WriteLine("loaded " + name);
	}

	/// <summary>
	/// Prefabs come first and are never handed to Engine.Add, so they stay out of the scene; the
	/// controller is wired before the roots go in, so the OnEnable that Engine.Add sends finds its
	/// fields set.
	/// </summary>
	static Level Build(string name, Type controllerType)
	{
		// prefabs, kept out of the scene
		GameObject timer = new GameObject("Timer");
		timer.AddComponent<Timer>();
		GameObject hole = Decal("BulletHole"), hole1 = Decal("BulletHole1"), blood = Decal("BloodSplater");
		// The bear prefab's body centre is at (0,0,30) and its head at (0,1.5,30); the root's tag
		// is set after Enemy has built it.
		GameObject bear = Enemy<LionMovementScript>("Bear", "EnemySoldierTowers", "EnemySoldierTowersHead", new Vector3(0, 0, 30));
		bear.tag = "Bear";
		GameObject soldier = Enemy<CivilFighterEnemyScript>("Soldier", "EnemySoldierBody", "EnemySoldierHead", Vector3.zero);

		// Tagged MainCamera so Camera.main finds this camera, which the host's look command turns.
		GameObject player = new GameObject("Player") { tag = "MainCamera" };
		player.AddComponent<Camera>();
		player.AddComponent<MouseLooking>();

		GameObject sounds = new GameObject("SoundManager");
		// Added before SoundManager, which plays every clip through this source.
		sounds.AddComponent<AudioSource>();
		SoundManager soundManager = sounds.AddComponent<SoundManager>();
		soundManager.SniperGunSound = new AudioClip { name = "SniperGun" };
		soundManager.HeadShotSound = new AudioClip { name = "HeadShot" };
		soundManager.ReloadSound = new AudioClip { name = "Reload" };

		GameObject healthBar = new GameObject("HealthBar");
		healthBar.AddComponent<Renderer>();
		healthBar.AddComponent<HealthBarManager>();
		GameObject kills = new GameObject("EnemiesKillsText");
		TextMesh killsText = kills.AddComponent<TextMesh>();
		GameObject gameOver = new GameObject("GameOverLayer"), paused = new GameObject("GamePausedLayer");
		// Inactive from the start, so Engine.Add sends them no OnEnable and Status leaves them out
		// until something activates them.
		gameOver.SetActive(false);
		paused.SetActive(false);
		GameObject zoomLayer = new GameObject("ZoomLayer"), zoomView = new GameObject("ZoomView");
		GameObject onScreenBlood = new GameObject("onScreenBlood");
		onScreenBlood.AddComponent<Renderer>();
		GameObject levelComplete = new GameObject("LevelCompleteLayer");
		// Status reports this height, as LevelCompleteLayer@6 here, so any change to it shows in
		// the line.
		levelComplete.transform.position = new Vector3(0, 6, 0);

		GameObject rifle = new GameObject("SniperRifle");
		Animation animation = rifle.AddComponent<Animation>();
		GunFireScriptSniper gun = rifle.AddComponent<GunFireScriptSniper>();
		// CrossFade looks clips up by these names, Shoot, Idle and Bolt; Status shows the one
		// playing.
		gun.Anim = new GunFireScriptSniper.SniperGunAnimations { Shoot = Clip(animation, "Shoot"), Idle = Clip(animation, "Idle"), Bolt = Clip(animation, "Bolt") };
		gun.prefab_timer = timer;
		gun.HolesPrefab = hole;
		gun.HolesPrefab1 = hole1;
		gun.BloodSplater = blood;
		gun.ZoomView = zoomView;
		gun.Player = player;

		GameObject gameController = new GameObject("GameController");
		// The type comes from the table at run time, hence the non-generic AddComponent.
		MonoBehaviour controller = (MonoBehaviour)gameController.AddComponent(controllerType);
		// One list serves all six controller types: a name the controller does not declare as a
		// public field is skipped.
		Wire(controller, "GameOverLayer", gameOver, "GamePausedLayer", paused, "ZoomLayer", zoomLayer, "onScreenBlood", onScreenBlood,
			"Player", player, "prefab_timer", timer, "BearPrefab", bear, "SoldierPrefab", soldier, "EnemiesKillsText", killsText);

		foreach (GameObject root in new[] { player, rifle, sounds, healthBar, kills, gameOver, paused, zoomLayer, zoomView, onScreenBlood, levelComplete, gameController })
			Engine.Add(root);
		// One soldier is in the scene from the start, at (8,0,25); the copy's camera fields point
		// at its own kill cameras, not the prefab's.
		GameObject.Instantiate(soldier, new Vector3(8, 0, 25), Quaternion.identity);

		return new Level
		{
			Name = name, Controller = controller, Rifle = gun, HealthBar = healthBar, KillsText = killsText, LevelCompleteLayer = levelComplete,
			Layers = new[] { gameOver, paused, zoomLayer, zoomView, onScreenBlood },
		};
	}

	// An enemy: its script on the root, a body and a head collider, and three kill cameras, hidden.
	static GameObject Enemy<T>(string name, string bodyTag, string headTag, Vector3 position) where T : MonoBehaviour
	{
		GameObject root = new GameObject(name);
		root.transform.position = position;
		// Body sphere of radius 1 at the root, head of radius 0.5 at 1.5 above it; each part has
		// its own tag, so the collider a ray hits tells body from head.
		Part(root, name + "Body", bodyTag, 0, 1f);
		Part(root, name + "Head", headTag, 1.5f, 0.5f);
		T script = root.AddComponent<T>();
		Camera[] cameras = new Camera[3];
		for (int i = 0; i < cameras.Length; i++)
		{
			GameObject camera = new GameObject(name + "KillCamera" + (i + 1)) { tag = "KillCamera" };
			// Kept at the root's position; while inactive, the cameras are left out of
			// FindGameObjectsWithTag and so out of Status.
			camera.transform.SetParent(root.transform, false);
			camera.SetActive(false);
			cameras[i] = camera.AddComponent<Camera>();
		}
		Wire(script, "CivilFighterCamera", cameras[0], "CivilFighterCamera1", cameras[1], "CivilFighterCamera2", cameras[2]);
		return root;
	}

	static void Part(GameObject root, string name, string tag, float height, float radius)
	{
		// The stub's Raycast tests each such collider as a sphere round the part's world position.
		GameObject part = new GameObject(name) { tag = tag };
		part.transform.SetParent(root.transform, false);
		part.transform.localPosition = new Vector3(0, height, 0);
		part.AddComponent<Collider>().radius = radius;
	}

	/// <summary>
	/// The tag lets Status list each active copy in the scene, such as BulletHole(Clone); the
	/// prefab itself stays out.
	/// </summary>
	static GameObject Decal(string name) { return new GameObject(name) { tag = "Decal" }; }

	static AnimationClip Clip(Animation animation, string name)
	{
		AnimationClip clip = new AnimationClip();
		animation.AddClip(clip, name);
		return clip;
	}

	// Sets the script's fields by name, as the inspector does; a field that the script does not have is left out.
	static void Wire(Component script, params object[] fieldsAndValues)
	{
		// Arguments come in name, value pairs; each value must fit its field's type, or SetValue
		// throws.
		for (int i = 0; i < fieldsAndValues.Length; i += 2)
		{
			FieldInfo field = script.GetType().GetField((string)fieldsAndValues[i]);
			if (field != null) field.SetValue(script, fieldsAndValues[i + 1]);
		}
	}

	// One line of what the player sees.
	public string Status()
	{
		List<string> shown = new List<string>();
		foreach (GameObject layer in Layers)
			if (layer.activeInHierarchy) shown.Add(layer.name);
		if (LevelCompleteLayer.activeInHierarchy) shown.Add("LevelCompleteLayer@" + Number(LevelCompleteLayer.transform.position.y));
		// Active kill cameras and decals anywhere in the scene are listed by name after the
		// layers.
		foreach (string tag in new[] { "KillCamera", "Decal" })
			foreach (GameObject shownObject in GameObject.FindGameObjectsWithTag(tag)) shown.Add(shownObject.name);
		// Null until the rifle's Animation first cross-fades, which shows as clip=none.
		AnimationClip clip = Rifle.animation.clip;
		return "level=" + Name + " kills=" + KillsText.text + " health=" + Number(Constants.PlayerHealth) + " bar=" + Number(HealthBar.transform.localScale.x)
			+ " wave=" + Number(Constants.TimeForWave) + " timeScale=" + Number(Time.timeScale) + " gameOver=" + Constants.isGameOver
			+ " completed=" + Constants.IsLevelCompleted + " paused=" + Constants.isGamePaused
			+ " unlocked=" + PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) + " ads=" + AdMob.interstitialsRequested
			+ " shown=" + string.Join(",", shown) + " clip=" + (clip != null ? clip.name : "none");
	}

	/// <summary>
	/// At most two decimals, trailing zeros dropped, a dot whatever the culture: 1/3 gives 0.33,
	/// 100 gives 100, 0.5 gives 0.5.
	/// </summary>
	static string Number(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }
}
