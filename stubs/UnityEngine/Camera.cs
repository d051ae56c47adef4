// Stand-in for the Unity engine (UnityEngine): an orthographic camera's coordinate conversions, rays and a physics with no colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Orthographic, looking along +z from its transform position, over the whole screen.</summary>
	public class Camera : Behaviour
	{
		static readonly List<Camera> cameras = new List<Camera>();

		public float orthographicSize = 5f;

		public Camera()
		{
			cameras.Add(this);
		}

		/// <summary>The first live enabled camera on an active object, or null.</summary>
		public static Camera main
		{
			get
			{
				cameras.RemoveAll(c => c.destroyed);
				foreach (Camera c in cameras)
					if (c.enabled && c.gameObjectValue.activeInHierarchy)
						return c;
				return null;
			}
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3((position.x - p.x) / (2 * w) + 0.5f, (position.y - p.y) / (2 * h) + 0.5f, position.z - p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(p.x + (position.x - 0.5f) * 2 * w, p.y + (position.y - 0.5f) * 2 * h, p.z + position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
	}

	public static class Physics
	{
		/// <summary>Always false: nothing has colliders.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}
}
