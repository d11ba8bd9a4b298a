// Stand-in for the Unity engine (not Unity itself): the object model and the frame loop,
// with only the members that the game's scripts and the console host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Alive => !destroyed;

		// A null or destroyed object tests false
		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && o.Alive;

		// Removes a GameObject and its children at the end of the frame, or after t seconds of game time
		public static void Destroy (Object obj, float t = 0)
		{
			if (obj is GameObject g)
				Engine.pending.Add ((g, Time.time + t));
		}

		// Copies a GameObject with its children and its components' public fields into the scene
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = ((GameObject)(Object)original).Copy (null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add (this);
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T GetComponentInChildren<T> () where T : class
		{
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children)
				found = found ?? child.gameObject.GetComponentInChildren<T> ();
			return found;
		}

		public static GameObject Find (string name) => Engine.scene.FirstOrDefault (g => g.name == name);

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.scene.Where (g => g.tag == tag).ToArray ();

		internal IEnumerable<GameObject> Tree () => transform.children.SelectMany (c => c.gameObject.Tree ()).Prepend (this);

		internal GameObject Copy (Transform parent)
		{
			GameObject g = new GameObject (name) { tag = tag };
			g.transform.parent = parent;
			CopyFields (transform, g.transform);
			foreach (Component c in components)
				CopyFields (c, g.AddComponent (c.GetType ()));
			foreach (Transform child in transform.children)
				child.gameObject.Copy (g.transform);
			return g;
		}

		static void CopyFields (object from, object to)
		{
			foreach (FieldInfo f in from.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
				f.SetValue (to, f.GetValue (from));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool Alive => gameObject.Alive;

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public T GetComponentInChildren<T> () where T : class => gameObject.GetComponentInChildren<T> ();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		Transform parentField;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent
		{
			get => parentField;
			set
			{
				parentField?.children.Remove (this);
				parentField = value;
				value?.children.Add (this);
			}
		}

		public void Translate (Vector3 translation) => position = position + translation;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs the coroutine to its first yield now, then on later frames
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Engine.routines.Add ((this, routine));
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}

		internal void Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
	}

	// The stand-in's own: what the host uses in place of the engine's player loop
	public static class Engine
	{
		internal class Invoke { public MonoBehaviour owner; public string method; public float next, rate; }

		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<(GameObject obj, float at)> pending = new List<(GameObject, float)> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)> ();
		internal static List<Invoke> invokes = new List<Invoke> ();

		// Runs one frame: Start before the first Update, Update, invokes and coroutines, then the due destroys
		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var running = routines.ToList ();
			foreach (MonoBehaviour b in scene.ToList ().SelectMany (g => g.components.OfType<MonoBehaviour> ().ToList ()))
			{
				if (!b || !b.enabled)
					continue;
				if (!b.started)
				{
					b.started = true;
					b.Call ("Start");
				}
				b.Call ("Update");
			}
			foreach (Invoke i in invokes.ToList ())
				if (i.owner && Time.time >= i.next)
				{
					i.next += i.rate;
					i.owner.Call (i.method);
				}
			// Those started in this frame resume from the next one
			foreach (var r in running)
			{
				if (!r.owner)
					routines.Remove (r);
				else if (!(r.routine.Current is WaitForSeconds w && Time.time < w.until) && !r.routine.MoveNext ())
					routines.Remove (r);
			}
			foreach (var p in pending.Where (p => p.at <= Time.time).ToList ())
			{
				pending.Remove (p);
				p.obj.transform.parent = null;
				foreach (GameObject g in p.obj.Tree ().ToList ())
				{
					g.destroyed = true;
					scene.Remove (g);
				}
			}
			invokes.RemoveAll (i => !i.owner);
			Input.touches = new Touch[0];
			Input.mouseButtonDown = false;
		}

		// Empties the scene, as loading another scene does
		public static void Clear ()
		{
			foreach (GameObject g in scene)
				g.destroyed = true;
			scene.Clear ();
			pending.Clear ();
			routines.Clear ();
			invokes.Clear ();
		}

		// Takes a GameObject and its children out of the scene, to serve as a prefab
		public static void MakePrefab (GameObject prefab)
		{
			foreach (GameObject g in prefab.Tree ())
				scene.Remove (g);
		}
	}
}
