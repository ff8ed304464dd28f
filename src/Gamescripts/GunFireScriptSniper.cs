/*
 * Handles a sniper rifle shot. Fire stuns the player's mouse look, wakes the first Bear-tagged
 * enemy, plays the Shoot clip and, when the fire timer allows, calls FireOneShot. FireOneShot
 * casts a ray from the screen center and applies damage according to the hit collider's tag. Civil
 * fighters lose health with each shot, while enemies driven by LionMovementScript die on their
 * second hit. A killing headshot hides ZoomView, may switch on one of the enemy's cameras, and
 * slows time until TimeReset restores it.
 */
using UnityEngine;
using System.Collections;

public class GunFireScriptSniper : MonoBehaviour {
	
	/// <summary>
	/// Clips are played by name through the legacy animation component: Shoot when Fire runs, and
	/// Bolt one second later from ReloadGun.
	/// </summary>
	[System.Serializable]
	public class SniperGunAnimations
	{
		public AnimationClip Bolt;
		public AnimationClip Idle;	
		public AnimationClip Shoot;
	}
	
	public SniperGunAnimations Anim;
	/// <summary>
	/// Filled by the raycast in FireOneShot and read by every tag branch that follows it.
	/// </summary>
	RaycastHit hit;
	
	public float Reload;
		public GameObject FPSMain;
	
	public GameObject prefab_timer;
	/// <summary>
	/// Created and started in Start; Fire asks it whether a real shot may go out.
	/// </summary>
	Timer SniperFireTimer;
	
	public GameObject HolesPrefab;

	public GameObject HolesPrefab1;

	public GameObject BloodSplater;
	
	/// <summary>
	/// Set back to false one second after PlayZoomAnimation starts.
	/// </summary>
	public bool zoomOut;
		public int RandomHeadShotNumber;
	/// <summary>
	/// Refilled from the Bear tag in Fire and in both tower branches of FireOneShot.
	/// </summary>
	GameObject[] enemiesList;
		GameObject[] enemiesList1;
		GameObject[] enemiesList2;
		
	// Use this for initialization
	void Start () {
	
			
		Reload = Constants.SniperGunReload;
		
		Debug.Log("value of reload" + Reload);
			
			// The timer must exist before StartTimer runs and before any call to Fire, which uses
			// it without a null check.
			SniperFireTimer = CreateTimer(1f);
		
		SniperFireTimer.StartTimer();
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Waits one second of scaled time, then blends to the Bolt clip over 0.1 s, so the bolt
	/// follows the Shoot clip that Fire started.
	/// </summary>
	IEnumerator ReloadGun()
	{
			Debug.Log("Coming Here");
		yield return new WaitForSeconds(1f);
			
		this.animation.CrossFade(Anim.Bolt.name, 0.1f);
	}
		
	public GameObject ZoomView;
		
		
	public GameObject Player;
		Vector3 explosionPos;
		float dist;
	public float power = 100;
		float Radius = 5.0f;
		
		/// <summary>
		/// Distance from Player beyond which a killing tower headshot also turns on a kill camera.
		/// At 20, a kill 25 units away shows a camera and one 15 units away does not, though time
		/// still slows in both cases.
		/// </summary>
		public float RadiusRange = 20f;
		
	/// <summary>
	/// The gun and reload sounds are queued before the raycast, so they play even when the ray hits
	/// nothing. The tag checks are separate ifs that run one after another on the same hit.
	/// </summary>
	public void FireOneShot() 
	{

			GameObject.Find ("SoundManager").SendMessage ("Play_SniperGun_Sound");
			StartCoroutine(PlayReloadSound());
			
			
	        // Width and height are divided as integers before becoming floats, so a 1921-pixel
	        // width gives 960.
	        float PointX =  Screen.width  / 2;
	        float PointY =  Screen.height  / 2;
		
	        Ray ray = Camera.main.ScreenPointToRay (new Vector3(PointX,PointY,0));// returns a ray thru the center of the screen
	        Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
		
			// No maximum distance is given, so the ray reaches as far as physics allows. On a
			// miss, nothing beyond the queued sounds happens.
			if (Physics.Raycast (ray,out hit)) {
				
				Debug.Log("Collider name" + hit.collider.name);
				
				// Civil fighter headshot. Health drops by the sniper bullet factor, and
				// isDestroyed ensures the death sequence runs only once per enemy.
				if (hit.collider.tag == "EnemySoldierHead") {
					
				
						Debug.Log("In colliding Enemy Soldier Head");
						
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth -= Constants.PlayerBulletFactorSniperGun;
					if (hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth <= 0 && !hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed)
					{
							
							hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed = true; 
							hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet = true; 
							hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted = false;
							
							hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
							
							GameObject.Find ("SoundManager").SendMessage ("Play_HeadShot_Sound");
							
							ZoomView.SetActive(false);
							
							// The int overload excludes its upper bound, so this yields 0 or 1 and
							// picks CivilFighterCamera or CivilFighterCamera1.
							int value =  Random.Range(0,2);
							
							if (value == 0)
							{
								hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().CivilFighterCamera.gameObject.SetActive(true);
							}
							else if (value == 1)
							{
								hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().CivilFighterCamera1.gameObject.SetActive(true);
							}
							else if (value == 2)
							{
								hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().CivilFighterCamera2.gameObject.SetActive(true);
							}
							
							// TimeReset waits one second of scaled time, so at 0.3 the slow motion
							// lasts about 3.3 real seconds.
							Time.timeScale = 0.3f;
							Constants.isGameSlow = true;
							StartCoroutine(TimeReset());
							
							// This delay is also scaled time, so the enemy object lingers through
							// the slow motion.
							Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject,1f);
					}
				}

				// Tower headshot. The first hit moves BulletCount from 0 to 1 and starts that
				// enemy's firing. Health is then forced to 0, but death requires BulletCount == 2,
				// so only the second hit kills.
				if (hit.collider.tag == "EnemySoldierTowersHead") {
					
					hit.collider.GetComponentInParent<LionMovementScript>().BulletCount += 1;

					if(hit.collider.GetComponentInParent<LionMovementScript>().BulletCount == 1)
					{
						if(hit.collider.GetComponentInParent<LionMovementScript>().GetComponent<LionMovementScript>().isStartFiring == false)
						{
							hit.collider.GetComponentInParent<LionMovementScript>().gameObject.GetComponent<LionMovementScript>().isStartFiring = true;
							
						}

						if(hit.collider.GetComponentInParent<LionMovementScript>().gameObject.GetComponent<LionMovementScript>().fireOn == false)
						{
							
							hit.collider.GetComponentInParent<LionMovementScript>().gameObject.GetComponent<LionMovementScript>().fireOn = true;
						}
					}
					
					
					enemiesList = GameObject.FindGameObjectsWithTag("Bear");
					
						Debug.Log("Head waly" + enemiesList.Length);
						
						explosionPos = hit.collider.gameObject.GetComponentInParent<LionMovementScript>().gameObject.transform.position;
						
						GameObject BloodSplaterClone = (GameObject)Instantiate(BloodSplater,
			                      	      hit.point,
			                          	  transform.rotation);
			          	Destroy(BloodSplaterClone,0.3f);
			          	
					
					// Because health is always zeroed here, the kill check below effectively
					// depends on BulletCount and isDestroyed.
					hit.collider.gameObject.GetComponentInParent<LionMovementScript>().SoldierHealth = 0;
					
					if(hit.collider.gameObject.GetComponentInParent<LionMovementScript>().SoldierHealth <= 0 && !hit.collider.gameObject.GetComponentInParent<LionMovementScript>().isDestroyed && hit.collider.GetComponentInParent<LionMovementScript>().BulletCount == 2)
					{
							
						
						hit.collider.gameObject.GetComponentInParent<LionMovementScript>().isDestroyed = true; 
							hit.collider.gameObject.GetComponentInParent<LionMovementScript>().HitBullet = true; 
							hit.collider.gameObject.GetComponentInParent<LionMovementScript>().MoveCompleted = false;
							hit.collider.gameObject.GetComponentInParent<LionMovementScript>().SendMessage("InitailaizeDeath");
							GameObject.Find ("SoundManager").SendMessage ("Play_HeadShot_Sound");
							dist = Vector3.Distance(hit.collider.gameObject.transform.position,Player.transform.position);
							ZoomView.SetActive(false);
							// The kill camera is chosen only for distant kills. The slow motion
							// and TimeReset below run for every killing tower headshot.
							if(dist > RadiusRange)
							{
								
								int value =  Random.Range(0,2);
							
							if (value == 0)
							{
								hit.collider.gameObject.GetComponentInParent<LionMovementScript>().CivilFighterCamera.gameObject.SetActive(true);
							}
							else if (value == 1)
							{
								hit.collider.gameObject.GetComponentInParent<LionMovementScript>().CivilFighterCamera1.gameObject.SetActive(true);
							}
							else if (value == 2)
							{
								hit.collider.gameObject.GetComponentInParent<LionMovementScript>().CivilFighterCamera2.gameObject.SetActive(true);
							}
								
							}
								Time.timeScale = 0.3f;
								Constants.isGameSlow = true;
								StartCoroutine(TimeReset());
							
							Destroy(hit.collider.gameObject.GetComponentInParent<LionMovementScript>().gameObject,1.5f);
					}
				}
					
				
					// Tower body hit. It counts hits the same way as the head branch and kills on
					// the second hit, but plays no headshot sound, shows no camera, keeps
					// ZoomView, and leaves the body for 5 s.
					if (hit.collider.tag == "EnemySoldierTowers") {
					
						
				
					Debug.Log("Head waly" + enemiesList.Length);
						
					

					
					enemiesList = GameObject.FindGameObjectsWithTag("Bear");
					hit.collider.GetComponentInParent<LionMovementScript>().BulletCount += 1;

					if(hit.collider.GetComponentInParent<LionMovementScript>().BulletCount == 1)
					{
						if(hit.collider.GetComponentInParent<LionMovementScript>().GetComponent<LionMovementScript>().isStartFiring == false)
						{
							hit.collider.GetComponentInParent<LionMovementScript>().gameObject.GetComponent<LionMovementScript>().isStartFiring = true;
							
						}

						if(hit.collider.GetComponentInParent<LionMovementScript>().gameObject.GetComponent<LionMovementScript>().fireOn == false)
						{
							
							hit.collider.GetComponentInParent<LionMovementScript>().gameObject.GetComponent<LionMovementScript>().fireOn = true;
						}
					}


					GameObject BloodSplaterClone = (GameObject)Instantiate(BloodSplater,
			                      	      hit.point,
			                          	  transform.rotation);
			          Destroy(BloodSplaterClone,0.3f);
					  Debug.Log("In colliding Enemy Soldier Body M9");
						hit.collider.gameObject.GetComponentInParent<LionMovementScript>().SoldierHealth = 0;

						
						if(hit.collider.gameObject.GetComponentInParent<LionMovementScript>().SoldierHealth <= 0 && !hit.collider.gameObject.GetComponentInParent<LionMovementScript>().isDestroyed && hit.collider.GetComponentInParent<LionMovementScript>().BulletCount == 2)
						{
							
							
							hit.collider.gameObject.GetComponentInParent<LionMovementScript>().isDestroyed = true; 
							hit.collider.gameObject.GetComponentInParent<LionMovementScript>().HitBullet = true; 
							hit.collider.gameObject.GetComponentInParent<LionMovementScript>().MoveCompleted = false;
							hit.collider.gameObject.GetComponentInParent<LionMovementScript>().SendMessage("InitailaizeDeath");
							Destroy(hit.collider.gameObject.GetComponentInParent<LionMovementScript>().gameObject,5f);
						}
				}
				
				
				// Civil fighter body hit. It takes the same damage as a headshot, but a kill shows
				// no camera and does not slow time.
				if(hit.collider.tag == "EnemySoldierBody")
				{
					
					Debug.Log("In colliding Enemy Soldier Body M9");
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth -= Constants.PlayerBulletFactorSniperGun;
					if (hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth <= 0 && !hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed)
					{
							
							hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed = true; 
							hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet = true; 
							hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted = false;
							
							hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
							
							Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject,5f);
					}
				}
				else
				{
						// This else pairs only with the EnemySoldierBody check, so both hole
						// prefabs are spawned for every other hit, head and tower tags included.
						// Both are removed after 3 s.
						GameObject HolesPrefabClone = (GameObject)Instantiate(HolesPrefab,
                              hit.point,
                              transform.rotation);
		        	
		        	    GameObject HolesPrefabClone1 = (GameObject)Instantiate(HolesPrefab1,
		                              hit.point,
		                              transform.rotation);
		        	    Destroy(HolesPrefabClone, 3f);
						Destroy(HolesPrefabClone1, 3f);
				}
			}
		
	}
	
	/// <summary>
	/// Every call stuns the player's mouse look for 7 and plays the Shoot clip, even when the timer
	/// blocks the actual shot.
	/// </summary>
	public void Fire()
	{
			
		Player.GetComponent<MouseLooking>().Stun(7f);
			
		enemiesList = GameObject.FindGameObjectsWithTag("Bear");
		enemiesList1 = GameObject.FindGameObjectsWithTag("EnemySoldier1");
		enemiesList2 = GameObject.FindGameObjectsWithTag("EnemySoldier2");
			
		// The flag only ever moves from 0 to 1, recording that firing has started at least once.
		if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_FIRINGSTART) == 0)
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_FIRINGSTART, 1);
		}

		// Only index 0 is acted on, so just the first object returned for the Bear tag is switched
		// to firing. An empty result does nothing.
		for(int i=0; i<enemiesList.Length; i++)
		{
			if(i == 0)
			{
				if(enemiesList[0].gameObject.GetComponent<LionMovementScript>().isStartFiring == false)
				{
					enemiesList[0].gameObject.GetComponent<LionMovementScript>().isStartFiring = true;
						
				}

				if(enemiesList[0].gameObject.GetComponent<LionMovementScript>().fireOn == false)
				{
							
					enemiesList[0].gameObject.GetComponent<LionMovementScript>().fireOn = true;
				}
			}
		}
		
			this.animation.CrossFade(Anim.Shoot.name, 0.1f);
			
			// The raycast and ReloadGun run only when Toggle returns true. The timer was given a
			// one-second duration in Start.
			if(SniperFireTimer.Toggle())
			{
				FireOneShot();
			
					
				StartCoroutine(ReloadGun());
				
				Debug.Log("Firing bullet new ");
			}
	}

	
	/// <summary>
	/// Instantiates the timer prefab at the origin and sets its duration; the caller must still
	/// start it.
	/// </summary>
	Timer CreateTimer(float delay_)
	{
		GameObject go_ = (GameObject)Instantiate (prefab_timer, Vector3.zero, Quaternion.identity);
		
		Timer t = go_.GetComponent<Timer>();
		
		t.SetTimeDuration(delay_);
		
		return t;
		
	}
	
	IEnumerator PlayZoomAnimation()
	{
		yield return new WaitForSeconds(1.0f);

		zoomOut = false;
	}
	
	/// <summary>
	/// The reload sound is sent one scaled second after the shot, so during slow motion it arrives
	/// later in real time.
	/// </summary>
	IEnumerator PlayReloadSound()
	{
		yield return new WaitForSeconds(1);
		GameObject.Find ("SoundManager").SendMessage ("Play_Reload_Sound");
	}

	/// <summary>
	/// Undoes the slow motion started by a kill: it restores normal speed, clears the shared slow
	/// flag, and shows ZoomView again after FireOneShot hid it.
	/// </summary>
	IEnumerator TimeReset()
	{
		yield return new WaitForSeconds(1);
		Time.timeScale = 1f;
		Constants.isGameSlow = false;
		ZoomView.SetActive(true);
	}

}
