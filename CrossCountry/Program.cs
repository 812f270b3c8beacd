// The start, doing the host's part: builds the scene "CrossCountry" in code from the game's scripts,
// as the engine would from its scene file, and plays it from typed lines of "KEY [FRAMES]".
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static FollowPlayer Cam;
	public static Movement Car;

	public static void Main()
	{
		Launch();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames = 1;
			if (words.Length is 0 or > 2 || !Enum.TryParse(words[0], true, out KeyCode key) || !Enum.IsDefined(key)
				|| words.Length == 2 && (!int.TryParse(words[1], out frames) || frames < 1))
			{
				Console.WriteLine("Can't read \"" + line + "\": type KEY [FRAMES], KEY a key's name or none");
				continue;
			}
			Play(key, frames);
			var car = Car.transform;
			Console.WriteLine($"x {car.position.x:0.00} y {car.position.y:0.00} angle {car.rotation.eulerAngles.z:0} fuel {Movement.fuelAmount:0.00}"
				+ $" | {Car.ScoreText.text} | {Cam.FuelLVLText.text} | {Cam.EngineLVLText.text} | {Cam.CarLvlText.text}"
				+ $" | restart {Shown(Cam.restartPTR)} | game over {Shown(Cam.GameOverPTR)} | obstacles {UnityEngine.Object.FindObjectsOfType<RoadObjects>().Length}");
		}
	}

	static string Shown(SpriteRenderer sprite) => sprite.enabled ? "shown" : "hidden";

	public static void Launch()
	{
		Engine.Scenes["CrossCountry"] = CrossCountry;
		Engine.Load("CrossCountry");
	}

	/// <summary>
	/// Holds key for this many frames of 1/64 s, pressed in the first.
	/// </summary>
	public static void Play(KeyCode key, int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame(1 / 64f, key, i == 0);
	}

	/// <summary>
	/// The camera first, so that its Start loads the saved levels before the car's reads them; then the car and the road.
	/// </summary>
	static void CrossCountry()
	{
		Cam = new GameObject().AddComponent<FollowPlayer>();
		Cam.restartPTR = new GameObject().AddComponent<SpriteRenderer>();
		Cam.restartP = Cam.restartPTR.transform;
		Cam.GameOverPTR = new GameObject().AddComponent<SpriteRenderer>();
		Cam.GameOverP = Cam.GameOverPTR.transform;
		Cam.FuelLVLText = new GameObject().AddComponent<Text>();
		Cam.EngineLVLText = new GameObject().AddComponent<Text>();
		Cam.CarLvlText = new GameObject().AddComponent<Text>();

		var car = new GameObject { tag = "Car" };
		car.AddComponent<SpriteRenderer>();
		car.AddComponent<BoxCollider>();
		Car = car.AddComponent<Movement>();
		Car.ScoreText = new GameObject().AddComponent<Text>();
		Car.CurrentCar = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		Cam.player = car.transform;

		var obstacle = Engine.Prefab();
		obstacle.AddComponent<SpriteRenderer>();
		obstacle.AddComponent<BoxCollider>();
		obstacle.AddComponent<RoadObjects>();
		var road = new GameObject().AddComponent<Road>();
		road.Car = car.transform;
		road.roadObject = obstacle.transform;
	}
}
