/*
 * Controls level 4 with four bears, a shared 120-second clock and a kill counter fed by two
 * broadcast events. Update checks each frame for an exact kill match, which starts the completion
 * sequence, or for zero health or an expired clock, which calls GameOver. Unlike the earlier
 * levels, the interstitial appears when completion begins, and StopGame only freezes time. Both
 * end states leave Time.timeScale at 0 until a scene load or GameResume.
 */
using UnityEngine;
using System.Collections;

public class Level4GameControllerScript : MonoBehaviour 
{
	
	public float Score;
	public float BestScore;
	public int TargetNoOfLevelEnemies; 
	public int NoOfEnemiesDestroyed;
	public GameObject GameOverLayer;
	public GameObject GamePausedLayer;
	private Timer BloodScreenTimer;
	public GameObject ZoomLayer;
	public GameObject onScreenBlood;
	public Camera HudCamera;
	public GameObject Player;
	
	public GameObject prefab_timer;
	public GameObject SoldierPrefab;
	public GameObject Soldier2prefab;
	public TextMesh EnemiesKillsText;
	public GameObject BearPrefab;
	public int soldiercount=2; // no of soldiers
	
	
	void Start()
	{
		// All per-level statics are reset here because they carry over from the previous scene.
		Constants.TimeForWave           = 120;
		Constants.isGameOver            = false;
		Constants.IsLevelCompleted      = false;
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_FIRINGSTART, 1);
		Constants.LevelCount=4;
		Time.timeScale                  = 1f;
		onScreenBlood.SetActive(false);
		BloodScreenTimer                = CreateTimer(3f);
		BloodScreenTimer.StartTimer();
		InitializeGameValues();
		
		
	}
		
	void Update()
	{
		Constants.TimeForWave -= Time.deltaTime;
		EnemiesKillsText.text=NoOfEnemiesDestroyed.ToString()+"/"+TargetNoOfLevelEnemies.ToString();
		Debug.Log("Player Health"+Constants.PlayerHealth);
        // The win check comes first, so health must still be above 0 on the frame the fourth kill
        // lands.
        if(Constants.PlayerHealth>0&&!Constants.IsLevelCompleted && NoOfEnemiesDestroyed==TargetNoOfLevelEnemies)
		{
			Debug.Log("Inside level completion checker");
			Constants.IsLevelCompleted = true;
			StartCoroutine(Levelcompletion());
		}
		else if(Constants.PlayerHealth<=0 || Constants.TimeForWave<=0.5f)
		{
			// Once isGameOver is set, later frames skip the loss branch.
			if(!Constants.isGameOver)
			{
				Constants.isGameOver = true;
				GameOver();
		
			}
		}
	}
	
	public void InitializeGameValues()
	{
		Constants.PlayerHealth          = Constants.playerTotalHealth;
		Constants.isGameOver            = false;
		Constants.isGamePaused          = false;
		// With four bears spawned, the text runs from 0/4 to 4/4.
		TargetNoOfLevelEnemies                 = 4;
		NoOfEnemiesDestroyed            = 0;
		
		for (int i=0; i<TargetNoOfLevelEnemies; i++)
		{
			if(BearPrefab)
			{
				Instantiate(BearPrefab);
			}
				
            
		}
	}

	void OnEnable()
	{
		// The events are removed in OnDisable so that no handler remains after this object is
		// gone.
		EventBroadcaster.EnemySoldierDestroyedEventMsg += EnemyDestroyed;
		EventBroadcaster.EnemySoldier2DestroyedEventMsg += EnemyDestroyed1;
	}
	
	void OnDisable()
	{
		EventBroadcaster.EnemySoldierDestroyedEventMsg -= EnemyDestroyed;
		EventBroadcaster.EnemySoldier2DestroyedEventMsg -= EnemyDestroyed1;
	}
	
	public void EnemyDestroyed()
	{
		NoOfEnemiesDestroyed++;
	}
	public void EnemyDestroyed1()
	{
		NoOfEnemiesDestroyed++;
	}
	
	public void GamePaused()
	{
		AdMob.showInterstitial();
		Constants.isGamePaused = true;
		GamePausedLayer.SetActive(true);
		// Freezing time also freezes the wave clock, since Update subtracts scaled deltaTime.
		Time.timeScale = 0;
	}
	
	public void GameResume()
	{
		Debug.Log("Yahan Aya ha ");
		Constants.isGamePaused = false;
		GamePausedLayer.SetActive(false);
		Time.timeScale = 1;
	}
	
	public void GameReload()
	{
		
		Constants.isGameOver=false;
		Application.LoadLevel("Level4");
	}
	
	public void GoToMainMenu()
	{
		Constants.isGameOver=false;
		Application.LoadLevel("MainMenuScene");
	}

	void ShowBloodShot()
	{
		onScreenBlood.SetActive(true);
		iTween.FadeTo(onScreenBlood, iTween.Hash("alpha", 0, "time",0));
		iTween.FadeTo(onScreenBlood, iTween.Hash("alpha", 1, "oncompletetarget", gameObject, "delay", 0.1, "time", 0.2));
		iTween.FadeTo(onScreenBlood, iTween.Hash("alpha", 0, "oncompletetarget", gameObject, "delay", 0.6));
	}


	Timer CreateTimer(float delay_)
	{
		GameObject timerObj 	= Instantiate(prefab_timer,Vector3.zero,Quaternion.identity) as GameObject;
		Timer timer 			= timerObj.GetComponent<Timer>();
		timer.SetTimeDuration(delay_);
		return timer;
	}
	
	IEnumerator Levelcompletion()
	{
		// The ad is shown before the unlock check, at the very start of completion.
		AdMob.showInterstitial();
		// The count is raised only when this level is the highest unlocked: a stored 4 becomes 5.
		if(Constants.LevelCount==PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED , PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED)+1);
		} 
		ZoomLayer.SetActive(false);
		// WaitForSeconds uses scaled time, so this wait would stall if time were frozen.
		yield return new WaitForSeconds(1);
		
		StartNewLevel();
	}

	void StartNewLevel()
	{
		StartNewWaveAnimation();
		
	}

	public void StartNewWaveAnimation()
	{
		GameObject levelCompleteLayer = GameObject.Find("LevelCompleteLayer");
		// iTween calls StopGame by name on this object when the move ends.
		iTween.MoveBy(levelCompleteLayer, iTween.Hash("y", -6, "easeType", "easeInOutExpo", "loopType", "none", "delay", 1.2, "oncomplete", "StopGame", "oncompletetarget", gameObject));
		
	}
	
	public void ContinueGamewithNewMission()
	{ 
		Application.LoadLevel("Level5");
		
	}
	
	public void StopGame()
	{
		// Unlike GamePaused, this shows no pause layer; it only freezes play behind the completion
		// panel.
		Constants.isGamePaused = true;
		Time.timeScale = 0f;
	}
	

	public void GameOver()
	{
		onScreenBlood.SetActive(true);
		
		Time.timeScale 				= 0;
		Constants.isGameOver 				= true;
		GameOverLayer.SetActive(true);
		AdMob.showInterstitial();
		
	}
	
}
