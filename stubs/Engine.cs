// Stand-in for the Unity engine, written for this project (not Unity's code): the objects of a
// scene and the frame loop that calls the scripts as Unity would. No editor, rendering or audio.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().FullName + ")";
		}

		public static Object Instantiate (Object original)
		{
			// Only a GameObject can be copied in this stub: any other original fails this cast,
			// where Unity's Instantiate also takes a component, copies its whole object and
			// returns the copied component.
			GameObject source = (GameObject)original;
			GameObject copy = source.Clone (null);
			copy.name += "(Clone)";
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			return copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj, float t = 0)
		{
			if (obj != null)
				Engine.destroys.Add (new KeyValuePair<float, Object> (Time.time + t, obj));
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			IEnumerable<GameObject> active = Engine.Active ();
			IEnumerable<Object> found = type == typeof (GameObject) ? active : active.SelectMany (g => g.components).Where (type.IsInstanceOfType);
			Object[] list = found.ToArray ();
			Array result = Array.CreateInstance (type, list.Length);
			Array.Copy (list, result, list.Length);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public Transform transform { get; }

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Turning an object off sends OnDisable to none of its scripts in this stub, unlike Unity,
		/// which calls OnDisable on each enabled script.
		/// </summary>
		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				Activate ();
		}

		void Activate ()
		{
			foreach (Component c in components.ToArray ())
				Engine.Enable (c);
			foreach (Transform child in transform.children.ToArray ()) {
				if (child.gameObject.activeSelf)
					child.gameObject.Activate ();
			}
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			return (T)Add (new T ());
		}

		Component Add (Component c)
		{
			c.gameObject = this;
			// The serializer leaves no public array, List or string null.
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				Type type = f.FieldType;
				if (f.GetValue (c) != null)
					continue;
				if (type.IsArray)
					f.SetValue (c, Array.CreateInstance (type.GetElementType (), 0));
				else if (type == typeof (string))
					f.SetValue (c, string.Empty);
				else if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>))
					f.SetValue (c, Activator.CreateInstance (type));
			}
			components.Add (c);
			if (activeInHierarchy)
				Engine.Enable (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T found)
					return found;
			}
			return default (T);
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T> ();
				if (found != null)
					return found;
			}
			return default (T);
		}

		/// <summary>
		/// Names are compared whole in this stub, where Unity reads a name containing '/' as a path
		/// down the hierarchy.
		/// </summary>
		public static GameObject Find (string name)
		{
			return Engine.Active ().FirstOrDefault (g => g.name == name);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag)
		{
			return Engine.Active ().FirstOrDefault (g => g.tag == tag);
		}

		internal GameObject Clone (Transform parent)
		{
			GameObject copy = new GameObject (name) { tag = tag, layer = layer, activeSelf = false };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			// Each component is copied member by member, so arrays, lists and references to
			// objects in the original hierarchy stay shared with the original; Unity copies
			// serialized arrays and lists and points such references at the new copies.
			foreach (Component c in components.Where (c => c != transform))
				copy.Add (c.Copy ());
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Clone (copy.transform);
			copy.SetActive (activeSelf);
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInParent<T> ()
		{
			return gameObject.GetComponentInParent<T> ();
		}

		internal Component Copy ()
		{
			Component c = (Component)MemberwiseClone ();
			c.awoken = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub: setting it sends no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, -1);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Call { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke ()
		{
			Engine.invokes.RemoveAll (c => c.target == this);
		}

		public void CancelInvoke (string methodName)
		{
			Engine.invokes.RemoveAll (c => c.target == this && c.method == methodName);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	/// <summary>
	/// Stand-in only: drives the frames as the engine's player loop would. Step runs one frame,
	/// Run a number of seconds of 0.02 s frames, Reset empties the scene for the next test.
	/// </summary>
	public static class Engine
	{
		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		const float Epsilon = 1e-4f;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Call> invokes = new List<Call> ();
		internal static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		internal static IEnumerable<GameObject> Active ()
		{
			return objects.Where (g => g.activeInHierarchy).ToArray ();
		}

		static bool Live (MonoBehaviour m)
		{
			return m && m.enabled && m.gameObject.activeInHierarchy;
		}

		static MonoBehaviour[] Scripts ()
		{
			return Active ().SelectMany (g => g.components).OfType<MonoBehaviour> ().ToArray ();
		}

		internal static void Send (Component target, string method)
		{
			string key = target.GetType ().FullName + "." + method;
			if (!methods.TryGetValue (key, out MethodInfo info)) {
				for (Type t = target.GetType (); info == null && t != null; t = t.BaseType)
					info = t.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods [key] = info;
			}
			try {
				info?.Invoke (target, null);
			} catch (TargetInvocationException e) {
				// As in Unity, an exception in a script is logged and the frame goes on.
				Console.Error.WriteLine (e.InnerException);
			}
		}

		internal static void Enable (Component c)
		{
			if (!(c is MonoBehaviour m))
				return;
			if (!m.awoken) {
				m.awoken = true;
				Send (m, "Awake");
			}
			if (Live (m))
				Send (m, "OnEnable");
		}

		public static void Step (float deltaTime = 0.02f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (Call call in invokes.Where (c => c.due <= Time.time + Epsilon).ToArray ()) {
				if (!invokes.Contains (call))
					continue;
				if (call.rate < 0)
					invokes.Remove (call);
				else
					call.due = Math.Max (call.due + call.rate, Time.time);
				Send (call.target, call.method);
			}
			foreach (MonoBehaviour m in Scripts ()) {
				if (!m.started && Live (m)) {
					m.started = true;
					Send (m, "Start");
				}
			}
			Camera cam = Camera.main;
			RaycastHit hit;
			if (Input.GetMouseButtonDown (0) && cam != null && Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out hit)) {
				foreach (MonoBehaviour m in hit.collider.gameObject.components.OfType<MonoBehaviour> ().ToArray ())
					Send (m, "OnMouseDown");
			}
			foreach (MonoBehaviour m in Scripts ()) {
				if (m.started && Live (m))
					Send (m, "Update");
			}
			foreach (Component c in Active ().SelectMany (g => g.components).ToArray ()) {
				(c as AI.NavMeshAgent)?.Move (deltaTime);
				(c as Rigidbody)?.Move (deltaTime);
			}
			foreach (KeyValuePair<float, Object> d in destroys.Where (d => d.Key <= Time.time + Epsilon).ToArray ()) {
				destroys.Remove (d);
				Remove (d.Value);
			}
			Input.EndFrame ();
		}

		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds - Epsilon; t += 0.02f)
				Step ();
		}

		public static void Reset ()
		{
			foreach (GameObject g in objects.ToArray ())
				Remove (g);
			invokes.Clear ();
			destroys.Clear ();
			Time.time = 0;
			Input.Reset ();
			PlayerPrefs.DeleteAll ();
		}

		static void Remove (Object obj)
		{
			if (obj is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray ())
					Remove (child.gameObject);
				g.transform.parent = null;
				objects.Remove (g);
				foreach (Component c in g.components.ToArray ())
					Remove (c);
			} else if (obj is Component c) {
				c.gameObject.components.Remove (c);
				invokes.RemoveAll (call => call.target == c);
			}
			obj.destroyed = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 0.02f;

		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		// Draws in the editor's Scene view only: nothing here.
		public static void DrawRay (Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max)
		{
			// Math.Clamp throws when min is greater than max, where Unity's Mathf.Clamp returns a
			// value without throwing.
			return Math.Clamp (value, min, max);
		}

		public static float Min (float a, float b)
		{
			return Math.Min (a, b);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color red {
			get { return new Color { r = 1, a = 1 }; }
		}
	}

	public class HideInInspector : Attribute
	{
	}
}
