/*
 * Static state of the level in play, the health and damage numbers, and the PlayerPrefs keys, read
 * and written directly by the scripts and the example's status line. Nothing in this class resets
 * them between levels.
 */
using UnityEngine;
using System.Collections;

public class Constants {

	// State of the level being played
	public static float TimeForWave;
	public static bool isGameOver;
	public static bool IsLevelCompleted;
	public static bool isGamePaused;
	public static bool isGameSlow;
	public static int LevelCount;

	// Health and damage
	public static float playerTotalHealth = 100f;
	public static float PlayerHealth = 100f;
	public static float SoldierBulletHitPlayerHealthFactor = 10f;
	public static float PlayerBulletFactorSniperGun = 100f;
	public static float SniperGunReload = 1f;

	// PlayerPrefs keys
	public const string PLAYER_PREF_FIRINGSTART = "FiringStart";
	public const string PLAYER_PREF_LEVELS_UNLOCKED = "LevelsUnlocked";
}
