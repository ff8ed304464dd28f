using UnityEngine;

public class HealthBarManager : MonoBehaviour {

	private Renderer renderer;
	
	private ENEMY_TYPE enemyType;
	// Use this for initialization
	void Start () {
	renderer = gameObject.GetComponent<Renderer>();
	}
	
	void OnEnable()
	{
		EventBroadcaster.SoldierBulletCollidingPlayerEvent += ManageHealthBarSoldierBullet;
		
		Debug.Log("On enable SoldierBulletCollidingPlayerEvent");
	}
	
	void OnDestroy()
	{
		// Remove my handler from the event.
		EventBroadcaster.SoldierBulletCollidingPlayerEvent -= ManageHealthBarSoldierBullet;
	}
	
	// Update is called once per frame
	void Update () {
			
		// Restore full width once health is back at its total, as after a level start.
		if(Constants.PlayerHealth == Constants.playerTotalHealth)
		{
			gameObject.transform.localScale = new Vector3(1, 1, 1);
		}
		
	}
	
	void ManageHealthBarSoldierBullet()
	{
		enemyType = ENEMY_TYPE.ENEMY_SOLDIER;
		ManageHealthBar();
	}
	
	public void ManageHealthBar()
	{
		Debug.Log("Coming Here");
		// Each hit shrinks the x scale by the damage's share of total health: a factor of 10
		// against a total of 100 takes off 0.1.
		float ratio = Constants.SoldierBulletHitPlayerHealthFactor/Constants.playerTotalHealth;

		// grow/shrink our bar according to that ratio
		if(gameObject)
		{
			if(!Constants.isGameOver)
			{
				gameObject.transform.localScale += new Vector3(-ratio, 0, 0 );
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
}
