// Stand-in for the mouse-look script on the player: there is no mouse here (the example aims), only the
// recoil kick that the rifle gives.
using System;
using UnityEngine;

public class MouseLooking : MonoBehaviour
{
	float kick;

	// Turns the view up by that many degrees from the next Update, so a shot fired this frame keeps its aim.
	public void Stun(float degrees)
	{
		kick += degrees;
	}

	void Update()
	{
		if (kick == 0) return;
		Vector3 forward = transform.forward;
		Vector3 level = new Vector3(forward.x, 0, forward.z);
		double pitch = Math.Atan2(forward.y, level.magnitude) + kick * Math.PI / 180;
		transform.forward = level.normalized * (float)Math.Cos(pitch) + Vector3.up * (float)Math.Sin(pitch);
		kick = 0;
	}
}
