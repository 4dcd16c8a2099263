/*
 * Posts URL-encoded forms to Global.serverUrl plus a path and hands the answer to a success or
 * failure callback. Both requests build their form with Form, which fills device id, receiver ids
 * and type, and the time limit only when given; LoadCanInvite adds the user's own Facebook id.
 * Post blocks on .Result, so the calling thread waits up to the 10-second timeout.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

namespace Cross
{
	/// <summary>
	/// Requests to the game server's invite API at Global.serverUrl.
	/// </summary>
	public static class FacebookService
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public static void LoadCanInvite(string deviceId, string facebookId, int type, string friendIds, int? timeLimit, Action<JsonOperation> success, Action<JsonOperation, string> failure)
		{
			Dictionary<string, string> form = Form(deviceId, type, friendIds, timeLimit);
			form[FacebookPost.UserFacebookId] = facebookId;
			// This failure callback takes a second string, always passed as empty.
			Post("can_invite", form, success, delegate(JsonOperation json) { failure(json, string.Empty); });
		}

		public static void Invite(string deviceId, int type, string toIds, int? timeLimit, Action<JsonOperation> success, Action<JsonOperation> failure)
		{
			Post("invite", Form(deviceId, type, toIds, timeLimit), success, failure);
		}

		private static Dictionary<string, string> Form(string deviceId, int type, string facebookIds, int? timeLimit)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			form[FacebookPost.DeviceId] = deviceId;
			form[FacebookPost.ReceiveFacebookId] = facebookIds;
			form[FacebookPost.Type] = type.ToString();
			if (timeLimit.HasValue)
			{
				form[FacebookPost.TimeLimit] = timeLimit.Value.ToString();
			}
			return form;
		}

		private static void Post(string path, Dictionary<string, string> form, Action<JsonOperation> success, Action<JsonOperation> failure)
		{
			JsonOperation json;
			try
			{
				HttpResponseMessage response = client.PostAsync(Global.serverUrl + path, new FormUrlEncodedContent(form)).Result;
				json = new JsonOperation(response.Content.ReadAsStringAsync().Result);
				// A non-success status still has its body read, so failure gets the server's JSON;
				// only a thrown exception gives failure null.
				if (!response.IsSuccessStatusCode)
				{
					failure(json);
					return;
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
				failure(null);
				return;
			}
			success(json);
		}
	}
}
