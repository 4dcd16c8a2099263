// Stand-in for the Unity engine (not the engine itself): the scene and frame loop the host drives,
// and the engine's static services the game calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: the one scene's root objects and the frame loop.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> roots = new List<GameObject>();
		static List<Action> later = new List<Action>();

		/// <summary>Runs the action at the start of the next frame, as SDK callbacks arrive.</summary>
		public static void Post(Action action) => later.Add(action);

		public static IEnumerable<GameObject> All() => roots.ToArray().SelectMany(Tree);

		static IEnumerable<GameObject> Tree(GameObject go) =>
			new[] { go }.Concat(go.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject)));

		/// <summary>One frame: the callbacks due, Start for new components, then Update.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			var due = later;
			later = new List<Action>();
			foreach (var action in due) action();
			var live = All().Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in live)
			{
				if (!b.started && Runs(b))
				{
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (var b in live)
			{
				if (b.started && Runs(b)) b.Call("Update");
			}
		}

		/// <summary>The fields a scene keeps for a component: public or [SerializeField], not readonly.</summary>
		public static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly) yield return f;
				}
			}
		}

		static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		public static void Reset()
		{
			roots.Clear();
			later.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		public static SystemLanguage systemLanguage =>
			CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

		public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => Environment.MachineName;
	}

	/// <summary>Kept in PlayerPrefs.json in the working directory, written on Save.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.json";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs => prefs ??= File.Exists(FileName)
			? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FileName))
			: new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) ? Convert.ToInt32(v) : defaultValue;

		public static void SetInt(string key, int value) => Prefs[key] = value;

		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) ? (string)v : defaultValue;

		public static void SetString(string key, string value) => Prefs[key] = value;

		public static void Save() => File.WriteAllText(FileName, JsonConvert.SerializeObject(Prefs));

		public static void DeleteAll()
		{
			prefs = new Dictionary<string, object>();
			File.Delete(FileName);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active = new Scene { name = "" };

		public static Scene GetActiveScene() => active;

		public static void LoadScene(string name)
		{
			active.name = name;
			Debug.Log("LoadScene " + name);
		}
	}
}
