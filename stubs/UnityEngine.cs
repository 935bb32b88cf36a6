// Stand-in for the Unity engine, the scripts' host: only the members that src/ calls.
// The example plays the rest of the engine's part (creating scripts, sending Awake, Start, Update).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public static void Destroy(Object obj) { Console.WriteLine("destroyed " + obj); }

		// There is one scene and nothing loads another, so there is nothing to keep.
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class GameObject : Object { }

	public class MonoBehaviour : Object
	{
		public GameObject gameObject { get; } = new GameObject();

		public static void print(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }

		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("opening " + url); }
	}
}

namespace UnityEngine.UI { }
