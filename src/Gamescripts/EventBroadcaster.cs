/*
 * Static events through which scripts announce that an enemy shot hit the player, a bear died or a
 * soldier died. Each raiser checks for null, so raising with no subscriber does nothing, and the
 * static events keep each subscriber across level loads until it unsubscribes.
 */
using UnityEngine;
using System.Collections;

public class EventBroadcaster {

	public delegate void GameEvent();

	public static event GameEvent SoldierBulletCollidingPlayerEvent;
	public static event GameEvent EnemySoldierDestroyedEventMsg;
	public static event GameEvent EnemySoldier2DestroyedEventMsg;

	// An enemy's shot hit the player
	public static void SoldierBulletCollidingPlayer()
	{
		if(SoldierBulletCollidingPlayerEvent != null)
			SoldierBulletCollidingPlayerEvent();
	}

	// A bear died
	public static void EnemySoldierDestroyed()
	{
		if(EnemySoldierDestroyedEventMsg != null)
			EnemySoldierDestroyedEventMsg();
	}

	// A soldier died
	public static void EnemySoldier2Destroyed()
	{
		if(EnemySoldier2DestroyedEventMsg != null)
			EnemySoldier2DestroyedEventMsg();
	}
}
