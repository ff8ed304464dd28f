/*
 * Bear enemy: the soldier's health, hit and kill-camera fields, plus an attack. While fireOn is
 * set and it is not destroyed, every 2 seconds of game time it takes 10 from the player's health
 * and raises the hit event.
 */
using UnityEngine;
using System.Collections;

public class LionMovementScript : MonoBehaviour {

	public float SoldierHealth = 100f;
	public int BulletCount;
	public bool isStartFiring;
	public bool fireOn;
	public bool isDestroyed;
	public bool HitBullet;
	public bool MoveCompleted;
	public Camera CivilFighterCamera;
	public Camera CivilFighterCamera1;
	public Camera CivilFighterCamera2;
	float attackTime;

	// Update is called once per frame
	void Update () {

		// once alerted, the bear attacks the player every 2 seconds
		if(fireOn && !isDestroyed)
		{
			attackTime += Time.deltaTime;
			if(attackTime >= 2f)
			{
				// Subtracting rather than zeroing carries the time past 2 s into the next wait, so
				// attacks stay 2 s apart on average.
				attackTime -= 2f;
				Constants.PlayerHealth -= Constants.SoldierBulletHitPlayerHealthFactor;
				EventBroadcaster.SoldierBulletCollidingPlayer();
			}
		}
	}

	void InitailaizeDeath()
	{
		EventBroadcaster.EnemySoldierDestroyed();
	}
}
