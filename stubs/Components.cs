// Stand-in for the Unity engine's built-in components, physics, camera, input and saved prefs,
// written for this project (not Unity's code). Only what the scripts call, plus the setters that
// the example and tests give input with.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
				localScale = value == null ? s : Vector3.Divide (s, value.lossyScale);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale (parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform == null ? value : Vector3.Divide (Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void Rotate (Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler (eulers);
		}

		public void LookAt (Transform target)
		{
			LookAt (target.position);
		}

		public void LookAt (Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation (worldPosition - position);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform {
			get { return collider.transform; }
		}
	}

	/// <summary>A box centred on its transform, the transform's world scale its size.</summary>
	public class Collider : Component
	{
		/// <summary>How far along the ray it enters the box; infinity for a miss or a ray from inside.</summary>
		internal float Enter (Ray ray)
		{
			Quaternion inverse = Quaternion.Inverse (transform.rotation);
			Vector3 o = inverse * (ray.origin - transform.position), d = inverse * ray.direction, size = transform.lossyScale;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, half = { Math.Abs (size.x) / 2, Math.Abs (size.y) / 2, Math.Abs (size.z) / 2 };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (ds [i]) < 1e-9f) {
					if (Math.Abs (os [i]) > half [i])
						return float.PositiveInfinity;
					continue;
				}
				float a = (-half [i] - os [i]) / ds [i], b = (half [i] - os [i]) / ds [i];
				near = Math.Max (near, Math.Min (a, b));
				far = Math.Min (far, Math.Max (a, b));
			}
			return near > 0 && near <= far ? near : float.PositiveInfinity;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest active collider along the ray, within maxDistance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Object.FindObjectsOfType (typeof (Collider))) {
				float distance = c.Enter (ray);
				if (distance <= maxDistance && distance < hitInfo.distance)
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>Orthographic only: a 1280x720 screen centred on the camera, orthographicSize half its height.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get { return Object.FindObjectsOfType (typeof (Camera)).Cast<Camera> ().FirstOrDefault (c => c.gameObject.tag == "MainCamera"); }
		}

		/// <summary>
		/// In this stub the ray starts on the camera's own plane; Unity starts an orthographic
		/// camera's ray on its near clip plane.
		/// </summary>
		public Ray ScreenPointToRay (Vector3 position)
		{
			float unit = orthographicSize / 360;
			return new Ray (transform.position + transform.rotation * new Vector3 ((position.x - 640) * unit, (position.y - 360) * unit, 0), transform.forward);
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 local = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			return new Vector3 (local.x * 360 / orthographicSize + 640, local.y * 360 / orthographicSize + 360, local.z);
		}
	}

	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public float pressure;
	}

	/// <summary>The Set methods are the stand-in's own: the example and tests give input with them.</summary>
	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static bool held, down;
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static Vector3 mousePosition { get; private set; }

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}

		/// <summary>
		/// In this stub only button 0 can ever be pressed; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButton (int button)
		{
			return button == 0 && held;
		}

		/// <summary>
		/// In this stub an axis name not set this frame gives 0; Unity throws for a name that is
		/// not set up in its input settings.
		/// </summary>
		public static float GetAxis (string axisName)
		{
			return axes.TryGetValue (axisName, out float value) ? value : 0;
		}

		/// <summary>This frame's touches.</summary>
		public static void SetTouches (params Touch[] list)
		{
			touches = list;
		}

		/// <summary>The left button stays held until set again; it goes down this frame if it was up.</summary>
		public static void SetMouse (Vector3 position, bool isHeld)
		{
			mousePosition = position;
			down = isHeld && !held;
			held = isHeld;
		}

		/// <summary>This frame's movement on "Mouse X" or "Mouse Y".</summary>
		public static void SetAxis (string axisName, float value)
		{
			axes [axisName] = value;
		}

		internal static void EndFrame ()
		{
			touches = new Touch[0];
			axes.Clear ();
			down = false;
		}

		internal static void Reset ()
		{
			EndFrame ();
			held = false;
			mousePosition = Vector3.zero;
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key)
		{
			return values.TryGetValue (key, out object value) && value is int i ? i : 0;
		}

		public static string GetString (string key)
		{
			return values.TryGetValue (key, out object value) && value is string s ? s : string.Empty;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();
		readonly HashSet<string> triggers = new HashSet<string> ();

		public void SetFloat (string name, float value)
		{
			floats [name] = value;
		}

		public float GetFloat (string name)
		{
			return floats.TryGetValue (name, out float value) ? value : 0;
		}

		/// <summary>
		/// In this stub a trigger stays set for good; in Unity a transition that uses a trigger
		/// resets it.
		/// </summary>
		public void SetTrigger (string name)
		{
			triggers.Add (name);
		}

		public bool GetBool (string name)
		{
			return triggers.Contains (name);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// In this stub isPlaying never goes back to false, since there is no Stop; in Unity, Stop
		/// and the end of a non-looping system clear it.
		/// </summary>
		public void Play ()
		{
			isPlaying = true;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// In this stub isPlaying stays true after Play; Unity's goes false when the clip ends.
		/// </summary>
		public void Play ()
		{
			isPlaying = true;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionY = 4
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;

		/// <summary>A force on a body of mass 1 for one 0.02 s physics step.</summary>
		public void AddForce (Vector3 force)
		{
			velocity = velocity + force * 0.02f;
		}

		internal void Move (float deltaTime)
		{
			if (isKinematic)
				return;
			if (useGravity)
				velocity.y -= 9.81f * deltaTime;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
				velocity.y = 0;
			transform.position = transform.position + velocity * deltaTime;
		}
	}
}
