// Stand-in for the Unity engine (UnityEngine), not a rebuild of it: only what this game's scripts and the
// example call. This file: Object, Component and MonoBehaviour, the bases of everything in a scene.
using System.Collections;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Alive { get { return !destroyed; } }

		// As in Unity, an object tests false once it is destroyed.
		public static implicit operator bool(Object obj) { return (object)obj != null && obj.Alive; }

		public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original, null, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate((GameObject)original, position, rotation); }

		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy((GameObject)obj, t); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		internal override bool Alive { get { return gameObject; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInParent<T>() where T : Component { return gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	// Waits that many seconds of game time: forever at time scale 0.
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
