/*
 * Plays the sniper shot, head-shot and reload clips through the AudioSource on its own object, so
 * that component must be there.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	public AudioClip SniperGunSound;
	public AudioClip HeadShotSound;
	public AudioClip ReloadSound;

	void Play_SniperGun_Sound()
	{
		GetComponent<AudioSource>().PlayOneShot(SniperGunSound);
	}

	void Play_HeadShot_Sound()
	{
		GetComponent<AudioSource>().PlayOneShot(HeadShotSound);
	}

	void Play_Reload_Sound()
	{
		GetComponent<AudioSource>().PlayOneShot(ReloadSound);
	}
}
