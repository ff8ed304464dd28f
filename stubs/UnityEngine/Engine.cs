// Stand-in for the Unity engine: the scene and the player loop that Unity runs. The host (the example)
// builds a scene, adds its roots, sets the loader for Application.LoadLevel and runs the frames; the engine
// sends the scripts their messages (OnEnable, Start, Update, OnDisable, OnDestroy) and runs their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double due;
		}

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
		internal static double clock;
		internal static string levelToLoad;

		// Builds the named scene: set by the host.
		public static Action<string> SceneLoader;

		// Puts a root object, with its children, into the scene.
		public static void Add(GameObject root)
		{
			roots.Add(root);
			if (root.activeSelf) Broadcast(root, "OnEnable", false);
		}

		// Tears the scene down, then has the loader build the named one.
		public static void LoadLevel(string name)
		{
			foreach (GameObject root in roots.ToArray()) Remove(root);
			routines.Clear();
			destroys.Clear();
			levelToLoad = null;
			SceneLoader(name);
		}

		// One frame of that many seconds of real time.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour behaviour in ActiveBehaviours())
				if (!behaviour.started && Running(behaviour))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in ActiveBehaviours())
				if (behaviour.started && Running(behaviour)) Send(behaviour, "Update");
			foreach (Routine routine in routines.ToArray())
				if (clock >= routine.due) Resume(routine);
			foreach (KeyValuePair<GameObject, double> destroy in destroys.ToArray())
				if (clock >= destroy.Value)
				{
					destroys.Remove(destroy);
					Remove(destroy.Key);
				}
			if (levelToLoad != null) LoadLevel(levelToLoad);
		}

		internal static bool InScene(GameObject obj)
		{
			while (obj.transform.parent != null) obj = obj.transform.parent.gameObject;
			return roots.Contains(obj);
		}

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots) Collect(root, all);
			return all;
		}

		static void Collect(GameObject obj, List<GameObject> all)
		{
			all.Add(obj);
			foreach (Transform child in obj.transform.children) Collect(child.gameObject, all);
		}

		static List<MonoBehaviour> ActiveBehaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject obj in SceneObjects())
				if (obj.activeInHierarchy)
					foreach (Component component in obj.components)
						if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
			return behaviours;
		}

		static bool Running(MonoBehaviour behaviour) { return behaviour && behaviour.gameObject.activeInHierarchy; }

		// Calls the method, private or public, when the component has it; an exception is logged, as Unity does.
		internal static bool Send(Component target, string method)
		{
			MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (found == null) return false;
			try { found.Invoke(target, null); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
			return true;
		}

		// Sends the message to the object's components and its children's (only the active ones unless all).
		internal static void Broadcast(GameObject obj, string method, bool all)
		{
			foreach (Component component in obj.components.ToArray()) Send(component, method);
			foreach (Transform child in obj.transform.children.ToArray())
				if (all || child.gameObject.activeSelf) Broadcast(child.gameObject, method, all);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Resume(routine);
		}

		static void Resume(Routine routine)
		{
			bool more = false;
			if (routine.owner)
			{
				try { more = routine.body.MoveNext(); }
				catch (Exception e) { Debug.Log(e); }
			}
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.due = clock + (wait != null ? wait.seconds : 0);
		}

		internal static void Destroy(GameObject obj, float t)
		{
			destroys.Add(new KeyValuePair<GameObject, double>(obj, clock + t));
		}

		static void Remove(GameObject obj)
		{
			if (obj.destroyed) return;
			if (obj.activeInHierarchy) Broadcast(obj, "OnDisable", false);
			Broadcast(obj, "OnDestroy", true);
			MarkDestroyed(obj);
			if (obj.transform.parent != null) obj.transform.parent = null;
			roots.Remove(obj);
		}

		static void MarkDestroyed(GameObject obj)
		{
			obj.destroyed = true;
			foreach (Transform child in obj.transform.children) MarkDestroyed(child.gameObject);
		}

		// Copies the object with its children and components; references inside the copy point at the copy's own parts.
		internal static GameObject Instantiate(GameObject original, Vector3? position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, copies);
			copy.name = original.name + "(Clone)";
			foreach (Object part in copies.Values)
				if (part is Component component) PointAtCopies(component, copies);
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			Add(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.forward = original.transform.forward;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component component in original.components)
				if (!(component is Transform))
				{
					Component part = component.Clone();
					part.gameObject = copy;
					copy.components.Add(part);
					copies[component] = part;
				}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copies).transform.SetParent(copy.transform, false);
			return copy;
		}

		static void PointAtCopies(Component component, Dictionary<Object, Object> copies)
		{
			for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object value = field.GetValue(component) as Object;
					Object copy;
					if (value != null && copies.TryGetValue(value, out copy)) field.SetValue(component, copy);
				}
		}
	}
}
