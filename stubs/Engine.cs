// Stand-in for Unity's player loop and the static engine services that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static string[] levels;
		public static Action<int> build;
		public static int pending = -1;
		public static float time;
		public static GameObject touched;
		static List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>>();

		// Runs a coroutine to its next yield and keeps it until that WaitForSeconds has passed.
		public static void Run(IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting.Add(new KeyValuePair<float, IEnumerator>(time + ((WaitForSeconds) routine.Current).seconds, routine));
		}

		public static void Leave()
		{
			Send("OnTriggerExit2D", touched.GetComponent<Collider2D>());
			touched = null;
		}

		public static void Send(string message, params object[] value)
		{
			foreach (GameObject thing in scene.ToArray())
				if (thing.activeSelf)
					thing.SendMessage(message, value);
		}

		// One frame: a scene load asked for in the last frame, Update on every shown object, then due coroutines.
		public static void Frame()
		{
			if (pending >= 0)
			{
				scene.Clear();
				waiting.Clear();
				touched = null;
				Application.loadedLevel = pending;
				pending = -1;
				build(Application.loadedLevel);
				Send("Main");
				Send("Start");
			}
			time += 0.01f;
			Send("Update");
			foreach (KeyValuePair<float, IEnumerator> wait in waiting.ToArray())
				if (wait.Key <= time && waiting.Remove(wait))
					Run(wait.Value);
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			Engine.pending = index;
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(Array.IndexOf(Engine.levels, name));
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Input
	{
		public static bool held;

		public static bool GetMouseButton(int button)
		{
			return held;
		}
	}

	// Keeps its values in PlayerPrefs.txt in the working folder, one key=value a line.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		// Reads the file once, at the first call, and keeps the values in memory as Unity does.
		static Dictionary<string, int> Read()
		{
			if (values == null)
			{
				values = new Dictionary<string, int>();
				if (File.Exists("PlayerPrefs.txt"))
					foreach (string line in File.ReadAllLines("PlayerPrefs.txt"))
					{
						string[] pair = line.Split('=');
						values[pair[0]] = int.Parse(pair[1]);
					}
			}
			return values;
		}

		public static int GetInt(string key)
		{
			int value;
			Read().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Read()[key] = value;
			File.WriteAllLines("PlayerPrefs.txt", values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}
}
