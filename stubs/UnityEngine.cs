// A plain stand-in for the Unity engine: only the members that the scripts, the example and the
// tests call. TransformPoint adds the position alone, up is kept as set, Color keeps only red.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		/// <summary>
		/// Only an exactly zero vector comes back unchanged here, while Unity returns zero for any
		/// magnitude up to 1e-5.
		/// </summary>
		public Vector3 normalized => x == 0f && y == 0f && z == 0f ? this : this / (float) Math.Sqrt(x * x + y * y + z * z);
	}

	public struct Color {
		public float r;
		public Color(float r, float g, float b) { this.r = r; }
	}

	public static class Time {
		public static float deltaTime;
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public class SpaceAttribute : Attribute {
		public SpaceAttribute(float height) { }
	}

	public class GameObject {
		List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject() { transform = AddComponent<Transform>(); }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			// Unity runs Awake as soon as a script is added to an active object, but no method is
			// called here, so Program.Send does that later.
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T) components.Find(component => component is T);

		public void SetActive(bool value) => activeSelf = value;

		// Calls the method of that name, private ones too, on each component.
		public void SendMessage(string methodName) {
			foreach (Component component in components)
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		public Vector3 position;
		/// <summary>
		/// A new Transform's up is the zero vector here, while Unity's is (0, 1, 0).
		/// </summary>
		public Vector3 up;
		public Vector3 TransformPoint(Vector3 position) => this.position + position;
	}

	public struct Bounds {
		Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2f; }
		public bool Contains(Vector3 point) => Math.Abs(point.x - center.x) <= extents.x && Math.Abs(point.y - center.y) <= extents.y
			&& Math.Abs(point.z - center.z) <= extents.z;
	}

	public class BoxCollider : Component {
		public Vector3 size;
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class Mesh {
		public Vector3[] vertices;
		public Vector3[] normals;
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}

	public class Texture2D {
		int width, height;
		float[] red;

		public Texture2D(int width, int height) { this.width = width; this.height = height; red = new float[width * height]; }

		public void SetPixel(int x, int y, Color color) => red [y * width + x] = color.r;

		// Bilinear between texel centres, with wrap mode Repeat.
		public Color GetPixelBilinear(float u, float v) {
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = (int) Math.Floor(x), y0 = (int) Math.Floor(y);
			float fx = x - x0, fy = y - y0;
			float bottom = Red(x0, y0) * (1f - fx) + Red(x0 + 1, y0) * fx;
			float top = Red(x0, y0 + 1) * (1f - fx) + Red(x0 + 1, y0 + 1) * fx;
			return new Color(bottom * (1f - fy) + top * fy, 0f, 0f);
		}

		float Red(int x, int y) => red [(y % height + height) % height * width + (x % width + width) % width];
	}
}
