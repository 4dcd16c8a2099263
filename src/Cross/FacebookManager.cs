/*
 * Wraps the static FB calls the game makes, building Graph query strings and passing callbacks
 * straight through. Initialized is set only by the init callback, not by Init itself, and Login
 * always asks for the public_profile and user_friends scopes.
 */
using System;
using Facebook;

namespace Cross
{
	/// <summary>
	/// The game's calls to the Facebook SDK.
	/// </summary>
	public static class FacebookManager
	{
		public enum PictureType
		{
			large,
		}

		public enum Fields
		{
			first_name,
		}

		public static bool Initialized { get; private set; }

		public static void Init()
		{
			FB.Init(delegate { Initialized = true; });
		}

		public static void Login()
		{
			Login(null);
		}

		public static void Login(FacebookDelegate callback)
		{
			FB.Login("public_profile,user_friends", callback);
		}

		public static void Logout()
		{
			FB.Logout();
		}

		public static void GetPicture(string userId, PictureType type, Action<string, FBResult> callback)
		{
			// The callback also gets userId, so one handler can tell many picture answers apart.
			FB.API("/" + userId + "/picture?type=" + type, HttpMethod.GET, delegate(FBResult result) { callback(userId, result); });
		}

		public static void GetFriends(int limit, FacebookDelegate callback, params Fields[] fields)
		{
			// GetFriends(5, cb, Fields.first_name) queries
			// /me?fields=id,friends.limit(5).fields(first_name).
			FB.API("/me?fields=id,friends.limit(" + limit + ").fields(" + string.Join(",", fields) + ")", HttpMethod.GET, callback);
		}

		public static void AppRequest(string title, string message, FacebookDelegate callback, string[] to)
		{
			FB.AppRequest(message, to, title, callback);
		}
	}
}
