// Stand-in for the Unity engine: GameObject and Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		// Made by the host, an object is out of the scene until Engine.Add puts it in; one that stays out is a prefab.
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			if (Engine.InScene(this) && wasActive != activeInHierarchy)
				Engine.Broadcast(this, value ? "OnEnable" : "OnDisable", false);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			// Unity calls Awake here as well; this stub sends no Awake, only OnEnable, and only to
			// an active object already in the scene.
			if (Engine.InScene(this) && activeInHierarchy) Engine.Send(component, "OnEnable");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T found) return found;
			return null;
		}

		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return null;
		}

		// Calls the method on every component of the object that has it.
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
				received |= Engine.Send(component, methodName);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject obj in Engine.SceneObjects())
				if (obj.activeInHierarchy && obj.name == name) return obj;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject obj in Engine.SceneObjects())
				if (obj.activeInHierarchy && obj.tag == tag) found.Add(obj);
			return found.ToArray();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		// Where the object faces; kept as a direction of its own, as nothing here turns objects by their rotation.
		public Vector3 forward = Vector3.forward;

		public Vector3 position
		{
			// Unlike Unity, the parent's rotation and scale are ignored: the world position is the
			// parent's plus the local offset.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) position = world;
		}

		public void LookAt(Vector3 worldPosition) { forward = (worldPosition - position).normalized; }
	}
}
