using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour {

	float duration;
	float startTime;

	public void SetTimeDuration(float seconds)
	{
		duration = seconds;
	}

	public void StartTimer()
	{
		startTime = Time.time;
	}

	// True once the duration has passed since the start or the last true Toggle, which starts it over
	public bool Toggle()
	{
		if(Time.time - startTime < duration)
			return false;
		startTime = Time.time;
		return true;
	}
}
