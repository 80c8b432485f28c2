// Stand-in for Unity's UI and navigation components, written for this project (not Unity's code).
// The agent walks straight at its destination: there is no baked navmesh here.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Image : Behaviour
	{
		float fill = 1;

		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp (value, 0, 1); }
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public bool autoBraking = true;
		bool stopped, hasDestination;
		Vector3 target;

		public Vector3 destination {
			get { return hasDestination ? target : transform.position; }
			set {
				target = value;
				hasDestination = true;
			}
		}

		/// <summary>The straight distance left.</summary>
		public float remainingDistance {
			get { return Vector3.Distance (transform.position, destination); }
		}

		public void Stop ()
		{
			stopped = true;
		}

		public void Resume ()
		{
			stopped = false;
		}

		internal void Move (float deltaTime)
		{
			float left = remainingDistance - stoppingDistance;
			if (enabled && !stopped && left > 0)
				transform.position = transform.position + (destination - transform.position).normalized * Math.Min (speed * deltaTime, left);
		}
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
	}
}
