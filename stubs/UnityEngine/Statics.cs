// Stand-in for the Unity engine: Time, Screen, Debug, PlayerPrefs, Application and Physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		// This frame's length in game time: the frame's length times timeScale.
		public static float deltaTime { get; internal set; }
		// Game time since the start.
		public static float time { get { return (float)Engine.clock; } }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	// Kept for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { int value; return ints.TryGetValue(key, out value) ? value : 0; }

		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Application
	{
		// The scene is torn down after the frame, and the host's loader builds the named one.
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
	}

	public static class Physics
	{
		// The nearest collider of an active object that the ray enters.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject obj in Engine.SceneObjects())
			{
				Collider collider = obj.GetComponent<Collider>();
				if (collider == null || !obj.activeInHierarchy) continue;
				Vector3 toCentre = obj.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float apartSquared = Vector3.Dot(toCentre, toCentre) - along * along;
				if (apartSquared > collider.radius * collider.radius) continue;
				float distance = along - (float)Math.Sqrt(collider.radius * collider.radius - apartSquared);
				if (distance < 0 || distance >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { collider = collider, point = ray.origin + ray.direction * distance, distance = distance };
			}
			return hitInfo.collider != null;
		}
	}
}
