// The host program: plays Unity's part, building both scenes from the real scripts and turning typed commands into taps and contacts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// Index 0 is the menu and 1 the game, so loading a level by name or by number gives the
		// same scene; Build gets that index and fills the scene with objects and scripts.
		Engine.levels = new string[] { "Menu", "TheGame" };
		Engine.build = Build;
		// LoadLevel only records the index, so this first Frame is what clears the scene, builds
		// level 0 and sends Main and Start before the first Update.
		Application.LoadLevel(0);
		Engine.Frame();
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words[0] : "";
			float seconds = 0;
			// An unknown or empty command, or wait without a number, prints the help and skips
			// both the frames and the screen line.
			if (!"play rate tap enter exit wait".Split(' ').Contains(command) || command == "wait" && (words.Length < 2 || !float.TryParse(words[1], out seconds)))
			{
				Console.WriteLine("Commands: play, rate, tap, enter, exit, wait SECONDS");
				continue;
			}
			if (command == "play")
				Engine.Send("PlayGame");
			if (command == "rate")
				Engine.Send("OnMouseDown");
			if (command == "enter")
				Engine.touched = Engine.scene.Find(thing => thing.activeSelf && thing.tag == "Dot");
			if (command == "enter" && Engine.touched != null)
				Engine.Send("OnTriggerEnter2D", Engine.touched.GetComponent<Collider2D>());
			if (command == "exit" && Engine.touched != null)
				Engine.Leave();
			// Each command is followed by two frames, so the screen shows what its first frame did.
			Input.held = command == "tap";
			// Each frame adds 0.01 seconds, so wait 0.35 runs 35 frames; held is cleared after the
			// first frame, so a tap lasts one frame only.
			for (int frame = 0; frame < (command == "wait" ? Math.Round(seconds * 100) : 2); frame++)
			{
				Engine.Frame();
				Input.held = false;
			}
			Show();
		}
	}

	static void Show()
	{
		// Prints one line per screen: each shown object's name and its parts, joined by bars, so a
		// dot appears or vanishes by its active flag.
		Console.WriteLine(string.Join(" | ", Engine.scene.Where(thing => thing.activeSelf).Select(thing => thing.name
			+ Part<Text>(thing, text => "\"" + text.text + "\"")
			+ Part<SpriteRenderer>(thing, sprite => sprite.color.ToString())
			+ Part<Animator>(thing, bar => "speed " + bar.speed + " Speedy " + bar.GetFloat("Speedy"))
			+ Part<AudioSource>(thing, audio => "played " + audio.played))));
	}

	static string Part<T>(GameObject thing, Func<T, string> show) where T : Component
	{
		T part = thing.GetComponent<T>();
		return part != null ? " " + show(part) : "";
	}

	static Text Label(string name, string text)
	{
		Text label = new GameObject(name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static void Build(int level)
	{
		if (level == 0)
		{
			new GameObject("Menu").AddComponent<MainMenu>().CurrentLevelText = Label("CurrentLevel", "");
			new GameObject("Rate").AddComponent<Rate>();
			SpawnThem spawner = new GameObject("Spawner").AddComponent<SpawnThem>();
			spawner.When = 2;
			spawner.HowOften = 3;
			// The lock leaves the scene so it is never shown or sent messages, and clones made
			// from it appear as Lock(Clone).
			spawner.TheLock = new GameObject("Lock");
			Engine.scene.Remove(spawner.TheLock);
			return;
		}
		GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
		game.gameObject.AddComponent<AudioSource>();
		game.NumberOfDots = 5;
		game.TheDots = new GameObject[5];
		game.ScreenColours = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			game.TheDots[i] = new GameObject("Dot" + i);
			// Each dot gets the Dot tag and a collider so enter can find it and pass its collider,
			// and each starts hidden.
			game.TheDots[i].tag = "Dot";
			game.TheDots[i].AddComponent<Collider2D>();
			game.TheDots[i].SetActive(false);
			game.ScreenColours[i] = new GameObject("Screen" + i);
			game.ScreenColours[i].AddComponent<SpriteRenderer>();
		}
		game.TheBar = new GameObject("Bar");
		game.BarAnim = game.TheBar.AddComponent<Animator>();
		game.TheBar.AddComponent<TheBar>();
		game.TapToStartText = Label("TapToStart", "Tap to Start");
		game.TapToStart = game.TapToStartText.gameObject;
		game.PassedSound = new GameObject("PassedSound");
		game.PassedSound.SetActive(false);
		game.FailedSound = new GameObject("FailedSound");
		game.FailedSound.SetActive(false);
		game.LevelNumberText = Label("LevelNumber", "");
		game.LevelNumberObj = game.LevelNumberText.gameObject;
		game.HitsLeftText = Label("HitsLeft", "");
		game.HitsLeftObj = game.HitsLeftText.gameObject;
	}
}
