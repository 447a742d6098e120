// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component,
// Transform, MonoBehaviour, Camera, Collider, BoxCollider, Ray, RaycastHit). There is no scene and
// no renderer: objects live in a list the host can walk, cameras and colliders do the geometry that
// picking needs (an orthographic camera and an axis-aligned box).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static List<Object> live = new List<Object>();

		public string name;

		protected Object() { live.Add(this); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in live.ToArray())
				if (o is T) found.Add((T)o);
			return found.ToArray();
		}

		/// <summary>Forgets every object, as when the program ends.</summary>
		public static void DestroyAll() { live.Clear(); }
	}

	public class Transform
	{
		public Vector3 position;
	}

	public class GameObject : Object
	{
		List<Component> components = new List<Component>();
		public Transform transform = new Transform();

		public GameObject(string name) { this.name = name; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			c.transform = transform;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform;

		/// <summary>Calls the named method of this component, public or not, if it has one.</summary>
		public void SendMessage(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (m != null) m.Invoke(this, null);
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	/// <summary>
	/// An orthographic camera looking along +z from its transform position. orthographicSize is half
	/// the visible height in world units; the width follows the screen's aspect.
	/// </summary>
	public class Camera : Component
	{
		public Color backgroundColor;
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float wx = (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
			float wy = (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
			Vector3 origin = new Vector3(transform.position.x + wx, transform.position.y + wy, transform.position.z);
			return new Ray(origin, new Vector3(0f, 0f, 1f));
		}
	}

	public class Collider : Component
	{
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return RaycastShape(ray, out hitInfo, maxDistance);
		}

		protected virtual bool RaycastShape(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	/// <summary>An axis-aligned box of the given size, centred on its transform position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);

		protected override bool RaycastShape(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { transform.position.x, transform.position.y, transform.position.z };
			float[] h = { size.x * 0.5f, size.y * 0.5f, size.z * 0.5f };
			float near = 0f;
			float far = maxDistance;
			// Slab test: the ray is inside the box where it is inside all three slabs at once.
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f)
				{
					if (o[i] < c[i] - h[i] || o[i] > c[i] + h[i]) return false;
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i];
				float t2 = (c[i] + h[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) near = t1;
				if (t2 < far) far = t2;
				if (near > far) return false;
			}
			hitInfo.point = ray.origin + ray.direction * near;
			return true;
		}
	}
}
