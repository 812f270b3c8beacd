// Stand-in for the Unity engine, which is the host and is not rebuilt: only what the game's scripts
// and the start call, written from how they call it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	/// <summary>
	/// A rotation kept as its Euler angles in degrees; the game turns only about z.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public enum KeyCode { None, Alpha1, Alpha2, Alpha3, UpArrow, DownArrow, LeftArrow, R }

	public class Object
	{
		/// <summary>
		/// Copies the original's GameObject, its tag and every component with its field values, into the scene.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
		{
			var copy = new GameObject { tag = original.tag };
			copy.components.Clear();
			foreach (var component in original.gameObject.components)
				component.CopyTo(copy);
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy.GetComponent<T>();
		}

		public static T[] FindObjectsOfType<T>() => Engine.objects.SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public class GameObject
	{
		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		internal readonly List<Component> components = new List<Component>();

		/// <summary>
		/// A new GameObject in the scene, with a Transform.
		/// </summary>
		public GameObject()
		{
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal void CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			owner.components.Add(copy);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation;
		public Quaternion rotation { get => localRotation; set => localRotation = value; }

		/// <summary>
		/// Moves along the object's own axes, turned by its rotation about z.
		/// </summary>
		public void Translate(float x, float y, float z)
		{
			double angle = localRotation.eulerAngles.z * Math.PI / 180;
			position.x += (float)(x * Math.Cos(angle) - y * Math.Sin(angle));
			position.y += (float)(x * Math.Sin(angle) + y * Math.Cos(angle));
			position.z += z;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>
		/// Writes to standard error, as the engine writes to its log.
		/// </summary>
		public static void print(object message) => Console.Error.WriteLine(message);

		/// <summary>
		/// Calls the script's own message method by name, private or not, as the engine does.
		/// </summary>
		internal void Send(string message, params object[] args) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
		public Sprite sprite;
	}

	public class Sprite
	{
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// Saved values, kept while the program runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static void SetInt(string key, int value) => values[key] = value;

		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
	}

	public static class Input
	{
		internal static KeyCode held;
		internal static bool pressed;

		public static bool GetKey(KeyCode key) => key != KeyCode.None && key == held;

		public static bool GetKeyDown(KeyCode key) => pressed && GetKey(key);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// min inclusive, max exclusive; min when max is not above it.
		/// </summary>
		public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Loads the scene registered under sceneName at the end of this frame, before the next one runs.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Engine.Find(sceneName);
			Engine.next = sceneName;
		}
	}
}
