// Stand-in for the Unity engine's player loop, the host's part that the start drives: the scene's
// objects, its frames, trigger contacts and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Builds each scene by its name, as the engine does from its scene files.
		/// </summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string next;
		static readonly HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		/// <summary>
		/// A GameObject outside the scene, as a prefab: it neither updates nor collides.
		/// </summary>
		public static GameObject Prefab()
		{
			var prefab = new GameObject();
			objects.Remove(prefab);
			return prefab;
		}

		internal static Action Find(string name) =>
			Scenes.TryGetValue(name, out var build) ? build : throw new ArgumentException("No scene is registered as '" + name + "'");

		/// <summary>
		/// Every object of the scene goes, and the scene registered under name is built anew.
		/// </summary>
		public static void Load(string name)
		{
			var build = Find(name);
			objects.Clear();
			touching.Clear();
			build();
		}

		/// <summary>
		/// Runs one frame of dt seconds with key held; pressed says that the press began in this frame.
		/// A scene that the last frame loaded takes the place of the old one first.
		/// </summary>
		public static void Frame(float dt, KeyCode key, bool pressed)
		{
			if (next != null)
			{
				var name = next;
				next = null;
				Load(name);
			}
			Time.deltaTime = dt;
			Input.held = key;
			Input.pressed = pressed;
			var scene = objects.ToArray();
			var scripts = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach (var script in scripts.Where(s => !s.started))
			{
				script.started = true;
				script.Send("Start");
			}
			foreach (var script in scripts)
				script.Send("Update");

			var boxes = scene.Where(o => o.GetComponent<BoxCollider>() != null).ToArray();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
				{
					if (!Overlap(boxes[i], boxes[j]))
						touching.Remove((boxes[i], boxes[j]));
					else if (touching.Add((boxes[i], boxes[j])))
					{
						Enter(boxes[i], boxes[j]);
						Enter(boxes[j], boxes[i]);
					}
				}
		}

		static void Enter(GameObject self, GameObject other)
		{
			foreach (var script in self.components.OfType<MonoBehaviour>())
				script.Send("OnTriggerEnter", other.GetComponent<BoxCollider>());
		}

		/// <summary>
		/// Boxes of position ± size × localScale / 2 overlap, in x and y only.
		/// </summary>
		static bool Overlap(GameObject a, GameObject b) =>
			Math.Abs(a.transform.position.x - b.transform.position.x) < (Extent(a).x + Extent(b).x) / 2 &&
			Math.Abs(a.transform.position.y - b.transform.position.y) < (Extent(a).y + Extent(b).y) / 2;

		static Vector3 Extent(GameObject o)
		{
			Vector3 size = o.GetComponent<BoxCollider>().size, scale = o.transform.localScale;
			return new Vector3(size.x * scale.x, size.y * scale.y, 0);
		}
	}
}
