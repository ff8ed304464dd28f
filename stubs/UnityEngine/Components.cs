// Stand-in for the Unity engine: the built-in components that the scripts and the example use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Component
	{
		public float fieldOfView = 60f;

		// The active camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject obj in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = obj.GetComponent<Camera>();
					if (camera != null) return camera;
				}
				return null;
			}
		}

		// A ray from the camera through a point of the screen; the screen's centre is where the camera faces.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 forward = transform.forward;
			Vector3 right = Vector3.Cross(Vector3.up, forward).normalized;
			Vector3 up = Vector3.Cross(forward, right);
			float perPixel = (float)Math.Tan(fieldOfView * Math.PI / 360) / (Screen.height / 2f);
			return new Ray(transform.position, forward + right * ((position.x - Screen.width / 2f) * perPixel) + up * ((position.y - Screen.height / 2f) * perPixel));
		}
	}

	// A sphere round its object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AnimationClip : Object
	{
	}

	public class Animation : Component
	{
		readonly List<AnimationClip> clips = new List<AnimationClip>();
		// The clip playing.
		public AnimationClip clip;

		public void AddClip(AnimationClip newClip, string newName)
		{
			newClip.name = newName;
			clips.Add(newClip);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			clip = clips.Find(c => c.name == animation);
			if (clip == null) Debug.Log("The animation " + animation + " could not be played");
		}
	}

	public class AudioClip : Object
	{
	}

	// No sound device here: a sound played is a line on standard output.
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}
}
