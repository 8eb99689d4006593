// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): only the members that the game's scripts call. Not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// Like Unity, a destroyed object tests false.
		public static implicit operator bool (Object obj)
		{
			return obj is not null && !obj.destroyed;
		}

		public static void Destroy (Object obj, float t = 0)
		{
			PlayerLoop.destroys.Add ((obj, Time.clock + t));
		}

		internal virtual void DestroyNow ()
		{
			destroyed = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return GameObject.all.Where (go => go.activeInHierarchy).Select (go => go.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			all.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes. Unity also runs Awake and OnEnable of the object's scripts at
		/// once.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		/// <summary>
		/// Awake waits for the next PlayerLoop.Frame, unlike Unity, which calls it inside
		/// AddComponent on an active object. The name is copied once, whereas a Unity component's
		/// name is always its object's.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			component.name = name;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Object
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			return all.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}

		internal override void DestroyNow ()
		{
			base.DestroyNow ();
			all.Remove (this);
			foreach (Component component in components) {
				component.destroyed = true;
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.DestroyNow ();
			}
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Object
		{
			return gameObject.GetComponent<T> ();
		}

		internal override void DestroyNow ()
		{
			base.DestroyNow ();
			gameObject.components.Remove (this);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 position;
		public Vector3 forward = new Vector3 (0, 0, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time)
		{
			PlayerLoop.invokes.Add (new PlayerLoop.Call { target = this, method = methodName, due = Time.clock + time });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			PlayerLoop.invokes.Add (new PlayerLoop.Call { target = this, method = methodName, due = Time.clock + time, repeat = repeatRate });
		}
	}
}
