// Stand-in for the Facebook SDK for Unity (a sign-in service, not rebuilt): signs in the account
// read from the JSON file that FB.AccountFile names, and answers each call on a later frame.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}

public delegate void InitDelegate();

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text, string error = null, Texture2D texture = null)
	{
		Text = text;
		Error = error;
		Texture = texture;
	}

	public string Text { get; }
	public string Error { get; }
	public Texture2D Texture { get; }
}

public static class FB
{
	/// <summary>The account file: {"id", "first_name", "friends": [{"id", "first_name", "width", "height"}]}.</summary>
	public static string AccountFile = "account.json";

	static JObject account;
	static int requestCount;

	public static bool IsLoggedIn => account != null;

	static void Answer(FacebookDelegate callback, FBResult result) => Engine.Post(() => callback?.Invoke(result));

	public static void Init(InitDelegate onInitComplete) => Engine.Post(() => onInitComplete());

	/// <summary>
	/// The scope is ignored in this stub and the account comes from AccountFile, where the Facebook
	/// SDK would ask the user to sign in and grant those permissions.
	/// </summary>
	public static void Login(string scope, FacebookDelegate callback)
	{
		Engine.Post(() =>
		{
			account = File.Exists(AccountFile) ? JObject.Parse(File.ReadAllText(AccountFile)) : null;
			callback?.Invoke(account == null
				? new FBResult(null, "No account in " + AccountFile)
				: new FBResult(new JObject { ["user_id"] = account["id"] }.ToString()));
		});
	}

	public static void Logout() => account = null;

	/// <summary>Answers "/me?fields=…friends.limit(N)…" and "/{id}/picture".</summary>
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		if (account == null)
		{
			Answer(callback, new FBResult(null, "Not logged in"));
			return;
		}
		// The HTTP method is ignored and only /me and /{id}/picture are answered, unlike the Graph
		// API, which takes the method and serves any path.
		string[] path = query.Split('?')[0].Trim('/').Split('/');
		var friends = ((JArray)account["friends"] ?? new JArray()).Cast<JObject>();
		if (path[0] == "me")
		{
			var me = new JObject { ["id"] = account["id"] };
			if (query.Contains("friends"))
			{
				Match limit = Regex.Match(query, @"friends\.limit\((\d+)\)");
				var data = friends.Select(f => new JObject { ["id"] = f["id"], ["first_name"] = f["first_name"] });
				me["friends"] = new JObject { ["data"] = new JArray(limit.Success ? data.Take(int.Parse(limit.Groups[1].Value)) : data) };
			}
			Answer(callback, new FBResult(me.ToString()));
			return;
		}
		JObject user = friends.FirstOrDefault(f => (string)f["id"] == path[0]);
		Answer(callback, path.Length == 2 && path[1] == "picture" && user != null
			? new FBResult(null, null, new Texture2D((int)user["width"], (int)user["height"]))
			: new FBResult(null, "Unknown query " + query));
	}

	public static void AppRequest(string message, string[] to, string title, FacebookDelegate callback)
	{
		Answer(callback, account == null
			? new FBResult(null, "Not logged in")
			: new FBResult(new JObject { ["request"] = (++requestCount).ToString(), ["to"] = new JArray(to) }.ToString()));
	}
}
