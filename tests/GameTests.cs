// One test for each thing the player can do, each playing a level from the example's start: its scene, its
// frames and its commands; then the rules that play rests on.
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static state (Constants, the events, the engine's scene): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test drives a level through Program.Start and Program.Do, as the example's input loop does,
/// then checks the scene, the Constants fields, PlayerPrefs and what was printed. Play opens a
/// level and runs commands, Run makes every command count as accepted, and Printed captures the
/// sounds and loads written to standard output. Static state carries over from one test to the
/// next, so tests either set what they depend on first or, like the AdMob counter, compare against
/// a value read before acting.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Returns Level.Current after the commands, which is a different level if one of them loaded
	/// another scene.
	/// </summary>
	static Level Play(string level, params string[] commands)
	{
		Program.Start(level);
		Run(commands);
		return Level.Current;
	}

	static void Run(params string[] commands)
	{
		// Program.Do returns false for an unknown or malformed command; asserting on it, with the
		// command as the message, stops a typo from passing as a command that did nothing.
		foreach (string command in commands) Assert.True(Program.Do(command), command);
	}

	// What the commands print: the sounds and the loads.
	static string Printed(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		// The finally restores standard output even when a command's assertion fails, so later
		// tests still print to the console.
		try { Run(commands); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	/// <summary>
	/// Indexes the first match, so it throws when nothing carries the tag.
	/// </summary>
	static T First<T>(string tag) where T : Component { return GameObject.FindGameObjectsWithTag(tag)[0].GetComponent<T>(); }

	static bool Shown(string name) { return GameObject.Find(name) != null; }

	[Theory]
	[InlineData("Level1", 1)]
	[InlineData("Level2", 2)]
	[InlineData("Level3", 3)]
	[InlineData("Level4", 4)]
	[InlineData("Level5", 5)]
	[InlineData("Level10", 10)]
	public void A_level_starts_with_its_bears(string name, int bears)
	{
		// Puts in values that no freshly started level should keep, so the assertions below show
		// that starting the level resets them.
		Constants.PlayerHealth = 0;
		Constants.isGameOver = Constants.IsLevelCompleted = true;
		Level level = Play(name);
		Assert.Equal(bears, GameObject.FindGameObjectsWithTag("Bear").Length);
		Assert.Equal("0/" + bears, level.KillsText.text);
		Assert.Equal(bears, Constants.LevelCount);
		Assert.Equal(Constants.playerTotalHealth, Constants.PlayerHealth);
		Assert.False(Constants.isGameOver || Constants.IsLevelCompleted);
		// The range leaves room for the one 1/30 s frame that Start runs.
		Assert.InRange(Constants.TimeForWave, 119.9f, 120f);
		Assert.False(Shown("onScreenBlood"));
	}

	[Fact]
	public void The_sniper_fires_once_a_second()
	{
		Level level = Play("Level1", "look 0 5 30", "wait 1");
		float aim = Camera.main.transform.forward.y;
		Assert.Contains("sound: SniperGun", Printed("fire"));
		Assert.Equal("Shoot", level.Rifle.animation.clip.name);
		// MouseLooking applies the recoil kick in the next Update, and Do runs a frame after the
		// fire, so the view is already tilted up when Printed returns.
		Assert.True(Camera.main.transform.forward.y > aim + 0.1f);
		Assert.True(First<LionMovementScript>("Bear").fireOn);
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_PREF_FIRINGSTART));
		// A fire straight after the first one gives the Reload sound, not another shot.
		string second = Printed("fire", "wait 1");
		Assert.DoesNotContain("SniperGun", second);
		Assert.Contains("sound: Reload", second);
		Assert.Equal("Bolt", level.Rifle.animation.clip.name);
	}

	[Fact]
	public void Two_hits_kill_a_bear_and_each_leaves_bullet_holes()
	{
		Level level = Play("Level2", "look 0 0 30", "wait 1", "fire");
		LionMovementScript bear = First<LionMovementScript>("Bear");
		Assert.Equal(1, bear.BulletCount);
		Assert.False(bear.isDestroyed);
		Assert.True(Shown("BloodSplater(Clone)"));
		Assert.Equal(29f, GameObject.Find("BulletHole(Clone)").transform.position.z, 3);
		Assert.True(Shown("BulletHole1(Clone)"));
		// Aims again because the first shot's recoil tilted the view up.
		Run("look 0 0 30", "wait 1");
		Assert.False(Shown("BloodSplater(Clone)"));
		Run("fire");
		Assert.True(bear.isDestroyed);
		Assert.Equal("1/2", level.KillsText.text);
		Run("wait 3");
		Assert.False(Shown("BulletHole(Clone)") || Shown("BulletHole1(Clone)"));
		Run("wait 2");
		// Uses Object's implicit bool, which turns false once the engine has destroyed the object.
		Assert.False(bear);
	}

	[Theory]
	[InlineData(30f, 1)]
	[InlineData(15f, 0)]
	public void A_bear_headshot_kill_slows_time_with_a_kill_camera_from_afar(float distance, int killCameras)
	{
		Play("Level2");
		LionMovementScript bear = First<LionMovementScript>("Bear");
		bear.transform.position = new Vector3(0, 0, distance);
		string aim = "look 0 1.5 " + distance;
		// The first shot only wounds the bear; re-aiming after its recoil makes the second one the
		// headshot kill.
		Run(aim, "wait 1", "fire", aim, "wait 1");
		Assert.Contains("sound: HeadShot", Printed("fire"));
		Assert.True(bear.isDestroyed);
		Assert.Equal(killCameras, GameObject.FindGameObjectsWithTag("KillCamera").Length);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.False(Shown("ZoomView"));
		// Wait counts real seconds, and Engine.Frame multiplies each frame by timeScale: at 0.3,
		// 3.5 s of waiting is about 1.05 s of game time.
		Run("wait 3.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("ZoomView"));
	}

	[Theory]
	[InlineData(0f, false)]
	[InlineData(1.5f, true)]
	public void A_soldier_dies_to_one_shot(float height, bool headshot)
	{
		Level level = Play("Level2", "look 8 " + height + " 25", "wait 1");
		CivilFighterEnemyScript soldier = GameObject.Find("Soldier(Clone)").GetComponent<CivilFighterEnemyScript>();
		Assert.Equal(headshot, Printed("fire").Contains("sound: HeadShot"));
		Assert.True(soldier.isDestroyed);
		Assert.Equal("1/2", level.KillsText.text);
		Assert.Equal(headshot ? 0.3f : 1f, Time.timeScale);
		Assert.Equal(headshot ? 1 : 0, GameObject.FindGameObjectsWithTag("KillCamera").Length);
		Assert.Equal(headshot, Shown("BulletHole(Clone)"));
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(3, 3)]
	public void Completing_a_level_unlocks_the_next_when_it_is_the_highest_unlocked(int unlocked, int unlockedAfter)
	{
		// Set before Play, because Start only raises the unlocked count to the level's number,
		// which is 1 here.
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, unlocked);
		int ads = AdMob.interstitialsRequested;
		// Two hits kill Level1's only bear, which completes the level.
		Level level = Play("Level1", "look 0 0 30", "wait 1", "fire", "look 0 0 30", "wait 1", "fire");
		Assert.True(Constants.IsLevelCompleted);
		Assert.Equal(unlockedAfter, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
		Assert.False(Shown("ZoomLayer"));
		Run("wait 3.5");
		Assert.Equal(0f, level.LevelCompleteLayer.transform.position.y, 3);
		// At time scale 0 every later frame has deltaTime 0, so game time stands still.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(ads + 1, AdMob.interstitialsRequested);
	}

	[Fact]
	public void An_alerted_bear_attacks_and_the_health_bar_follows()
	{
		// Firing without aiming leaves the bear unhurt; by the test's name, that is what alerts
		// it.
		Level level = Play("Level1", "fire", "wait 2");
		Assert.Equal(90f, Constants.PlayerHealth);
		Assert.Equal(0.9f, level.HealthBar.transform.localScale.x, 3);
		Run("wait 2");
		Assert.Equal(80f, Constants.PlayerHealth);
		Assert.Equal(0.8f, level.HealthBar.transform.localScale.x, 3);
		Constants.PlayerHealth = Constants.playerTotalHealth;
		// Health is changed directly, with no hit; the bar still follows within a few frames.
		Run("wait 0.1");
		Assert.Equal(1f, level.HealthBar.transform.localScale.x);
	}

	[Theory]
	[InlineData(true, 20f)]
	[InlineData(false, 119.5f)]
	public void Game_over_when_health_or_wave_time_runs_out(bool alertTheBear, float seconds)
	{
		Level level = Play("Level1");
		int ads = AdMob.interstitialsRequested;
		if (alertTheBear) Run("fire");
		// Waiting 0.1 s less, then 0.2 s more, brackets the moment: at 119.5 s that is 3582 frames
		// and then 6 more.
		Run("wait " + (seconds - 0.1f));
		Assert.False(Constants.isGameOver);
		Run("wait 0.2");
		Assert.True(Constants.isGameOver);
		Assert.True(Shown("GameOverLayer") && Shown("onScreenBlood"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(ads + 1, AdMob.interstitialsRequested);
		// a hit after game over hides the bar instead of shrinking it
		float scale = level.HealthBar.transform.localScale.x;
		// Calls the event directly, as a soldier's bullet reaching the player would.
		EventBroadcaster.SoldierBulletCollidingPlayer();
		Assert.False(level.HealthBar.activeSelf);
		Assert.Equal(scale, level.HealthBar.transform.localScale.x);
	}

	[Fact]
	public void Pause_stops_the_game_and_resume_goes_on()
	{
		Play("Level3");
		int ads = AdMob.interstitialsRequested;
		Run("pause");
		Assert.True(Shown("GamePausedLayer") && Constants.isGamePaused);
		Assert.Equal(ads + 1, AdMob.interstitialsRequested);
		float wave = Constants.TimeForWave;
		Run("wait 1");
		// The wave clock does not move while the game is paused.
		Assert.Equal(wave, Constants.TimeForWave);
		Run("resume");
		Assert.False(Shown("GamePausedLayer") || Constants.isGamePaused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Theory]
	[InlineData("Level2", "reload", "Level2")]
	[InlineData("Level3", "reload", "Level3")]
	[InlineData("Level4", "reload", "Level4")]
	[InlineData("Level5", "reload", "Level5")]
	[InlineData("Level10", "reload", "Level10")]
	[InlineData("Level2", "menu", "MainMenuScene")]
	[InlineData("Level4", "next", "Level5")]
	public void Leaving_a_level_loads_the_right_scene(string level, string button, string scene)
	{
		Play(level);
		string loaded = null;
		Action<string> load = Engine.SceneLoader;
		// The wrapper records the name and still builds the scene; the next Program.Start sets
		// Level.Load again, so it does not reach later tests.
		Engine.SceneLoader = name => { loaded = name; load(name); };
		Run(button);
		Assert.Equal(scene, loaded);
	}

	[Fact]
	public void After_a_reload_a_kill_is_counted_once()
	{
		// Keeps the first level's controller to show that, after the reload, it no longer counts
		// kills.
		GameControllerlevel1 old = (GameControllerlevel1)Play("Level1").Controller;
		Run("reload", "look 0 0 30", "wait 1", "fire", "look 0 0 30", "wait 1", "fire");
		Assert.Equal("1/1", Level.Current.KillsText.text);
		Assert.Equal(0, old.NoOfEnemiesDestroyed);
	}

	[Fact]
	public void The_timer_toggles_once_its_duration_has_passed_and_starts_over()
	{
		Play("Level1");
		// The object is never added to the scene, but Toggle needs no Update: Time.time reads the
		// engine's clock, which every frame advances.
		Timer timer = new GameObject("Timer").AddComponent<Timer>();
		timer.SetTimeDuration(1f);
		timer.StartTimer();
		// 0.9 s is 27 frames, still short of the 1 s duration; the 0.2 s that follows crosses it.
		Run("wait 0.9");
		Assert.False(timer.Toggle());
		Run("wait 0.2");
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		Run("wait 1.1");
		Assert.True(timer.Toggle());
	}
}
