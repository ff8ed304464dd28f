/*
 * Runs one level: Start resets the shared Constants state and spawns the level's enemies, then
 * each frame counts down the wave timer, refreshes the kills text and checks for a win or a loss.
 * While the component is enabled, the two destroyed-enemy events from EventBroadcaster raise the
 * kill count. A win latches IsLevelCompleted, may unlock the next level in PlayerPrefs, and after
 * a delay slides the completion layer in, whose iTween callback freezes the game. A loss latches
 * isGameOver and shows the game-over layer, and the public pause, resume, reload and menu methods
 * switch layers, time scale and scenes.
 */
using UnityEngine;
using System.Collections;

public class GameControllerlevel1 : MonoBehaviour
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
    public GameObject BearPrefab;
    public TextMesh EnemiesKillsText;
    public int soldiercount = 2;
   
	// Use this for initialization
	void Start () {
        // Game over triggers at 0.5 or below, so a 120 second wave ends after about 119.5 seconds
        // of unpaused play.
        Constants.TimeForWave = 120f;
        Constants.isGameOver = false;
        Constants.IsLevelCompleted = false;
        Constants.LevelCount = 1;
        PlayerPrefs.SetInt(Constants.PLAYER_PREF_FIRINGSTART, 0);
        // Time.timeScale is global and pause, stop and game over leave it at 0, so it is restored
        // here for a fresh or reloaded scene.
        Time.timeScale = 1f;

        onScreenBlood.SetActive(false);
        BloodScreenTimer = CreateTimer(3f);
        BloodScreenTimer.StartTimer();
        InitializeGameValues();

    }

    void Update()
    {
        Constants.TimeForWave -= Time.deltaTime;
        // Shows kills against the target, e.g. 0/1 at start and 1/1 once the single bear is
        // destroyed.
        EnemiesKillsText.text = NoOfEnemiesDestroyed.ToString() + "/" + TargetNoOfLevelEnemies.ToString();

        // The win check comes first, so a frame where the last kill and the timeout coincide
        // counts as a win; setting IsLevelCompleted keeps the coroutine from starting again on
        // later frames.
        if ((Constants.PlayerHealth > 0f && !Constants.IsLevelCompleted && NoOfEnemiesDestroyed == TargetNoOfLevelEnemies))
        {
            // Toggling for level completion
            Debug.Log("Inside level completion checker");
            Constants.IsLevelCompleted = true;
            StartCoroutine(Levelcompletion());
        }
        else if (Constants.PlayerHealth <= 0f || Constants.TimeForWave <= 0.5f)
        {
            // isGameOver latches so GameOver and its interstitial run once rather than on every
            // frame the condition holds.
            if (!Constants.isGameOver)
            {
                Constants.isGameOver = true;
                GameOver();
            }
        }
    }

    public void InitializeGameValues()
    {
        Constants.PlayerHealth = Constants.playerTotalHealth;
        Constants.isGameOver = false;
        Constants.isGamePaused = false;
        TargetNoOfLevelEnemies = 1;
        NoOfEnemiesDestroyed = 0;

        // One bear is spawned per target enemy; if BearPrefab is unassigned nothing spawns but the
        // target stays at 1.
        for (int i = 0; i < TargetNoOfLevelEnemies; i++)
        {
            if (BearPrefab)
            {
                Instantiate(BearPrefab);
            }
        }
    }

    void OnEnable()
    {
        EventBroadcaster.EnemySoldierDestroyedEventMsg += EnemyDestroyed;
        EventBroadcaster.EnemySoldier2DestroyedEventMsg += EnemyDestroyed1;
    }

    void OnDisable()
    {
        // Remove my handler from the event.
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
      // With timeScale at 0, Time.deltaTime is 0 as well, so the wave countdown in Update freezes
      // until GameResume sets it back to 1.
      Time.timeScale = 0f;
    }

  public void GameResume()
  {
      Debug.Log("Yahan Aya ha ");
      Constants.isGamePaused = false;
      GamePausedLayer.SetActive(false);
      Time.timeScale = 1f;

  }
  public void GameReload()
  {
      
      Constants.isGameOver = false;
      // Only isGameOver is cleared here; Start in the reloaded scene resets the remaining values.
      Application.LoadLevel("Level1");
  }
  public void GoToMainMenu()
  {
      Constants.isGameOver = false;
      Application.LoadLevel("MainMenuScene");
  }
   
  void ShowBloodShot()
    {
        onScreenBlood.SetActive(true);
        // Snaps alpha to 0 at once, then fades in after 0.1 s over 0.2 s and fades back out after
        // 0.6 s.
        iTween.FadeTo(onScreenBlood, iTween.Hash("alpha", 0, "time", 0));// hide it

        iTween.FadeTo(onScreenBlood, iTween.Hash("alpha", 1, "oncompletetarget", this.gameObject,
                        "delay", 0.1, "time", 0.2));// show it
        iTween.FadeTo(onScreenBlood, iTween.Hash("alpha", 0, "oncompletetarget", this.gameObject,
                                                                    "delay", 0.6)); // hide it
    }
    Timer CreateTimer(float delay_)
    {
        // prefab_timer must carry a Timer component, otherwise GetComponent returns null and the
        // next line fails.
        GameObject go_ = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
        Timer t = go_.GetComponent<Timer>();
        t.SetTimeDuration(delay_);
        return t;
    }

    IEnumerator Levelcompletion()
    {
        // Only clearing the newest unlocked level raises the stored count: with LevelCount 1 and a
        // stored value of 1 it becomes 2, while a stored 3 stays 3.
        if (Constants.LevelCount == PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
        {
            PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) + 1);
        }

        ZoomLayer.SetActive(false);
        // WaitForSeconds runs on scaled time, so this wait stalls while timeScale is 0.
        yield return new WaitForSeconds(1f);
        StartNewLevel();
    }
    void StartNewLevel()
    {
        StartNewWaveAnimation();
    }
    
    public void StartNewWaveAnimation()
    {
        GameObject LevelCompletedLayer = GameObject.Find("LevelCompleteLayer");
        // Moves the layer found by name down 6 units after a 1.2 s delay; when the tween ends
        // iTween calls StopGame on this object, freezing time behind the completion screen.
        iTween.MoveBy(LevelCompletedLayer, iTween.Hash("y", -6f, "easeType", "easeInOutExpo", "loopType",
            "none", "delay", 1.2f, "oncomplete", "StopGame", "oncompletetarget", this.gameObject));

    }

    public void ContinueGamewithNewMission()
    {
        Application.LoadLevel("Level2");

    }

    public void StopGame()
    {
        AdMob.showInterstitial();
            Constants.isGamePaused = true;
            Time.timeScale = 0f;
    }
    public void GameOver()
    {
        onScreenBlood.SetActive(true);
        Time.timeScale = 0f;
        Constants.isGameOver = true;
        GameOverLayer.SetActive(true);
        AdMob.showInterstitial();

    }
}
