using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Cross;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty scene, no save data and nobody signed in, and drives the game
/// through the host's commands.
/// </summary>
public abstract class SceneTest
{
	protected readonly StringWriter log = new StringWriter();

	protected SceneTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		FB.Logout();
		typeof(FacebookManager).GetProperty("Initialized").SetValue(null, false);
		DiamondShop.FacebookFlag = true;
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		Console.SetOut(log);
	}

	/// <summary>Runs host commands; a command the host refuses fails the test.</summary>
	protected void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Execute(line);
		}
		Assert.DoesNotContain("error:", log.ToString());
	}

	protected static GameObject Obj(string name) => Engine.All().First(go => go.name == name);

	protected static T Get<T>(string name) => Obj(name).GetComponent<T>();

	/// <summary>A field of a game object's script, public or not.</summary>
	protected static T Field<T>(object owner, string name) =>
		(T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);

	/// <summary>Writes an account file for the Facebook stand-in with friends of the given picture sizes.</summary>
	protected static void SignInAs(params (string id, string name, int width, int height)[] friends)
	{
		FB.AccountFile = Path.GetTempFileName();
		File.WriteAllText(FB.AccountFile, "{\"id\":\"1000\",\"first_name\":\"Hana\",\"friends\":["
			+ string.Join(",", friends.Select(f => $"{{\"id\":\"{f.id}\",\"first_name\":\"{f.name}\",\"width\":{f.width},\"height\":{f.height}}}")) + "]}");
	}
}
