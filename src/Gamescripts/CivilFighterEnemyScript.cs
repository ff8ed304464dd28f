/*
 * Holds a soldier enemy's health, hit state and three kill cameras; its death routine raises the
 * soldier-destroyed event for any listener.
 */
using UnityEngine;
using System.Collections;

public class CivilFighterEnemyScript : MonoBehaviour {

	public float SoldierHealth = 100f;
	public bool isDestroyed;
	public bool HitBullet;
	public bool MoveCompleted;
	public Camera CivilFighterCamera;
	public Camera CivilFighterCamera1;
	public Camera CivilFighterCamera2;

	void InitailaizeDeath()
	{
		EventBroadcaster.EnemySoldier2Destroyed();
	}
}
