namespace Cross
{
	/// <summary>
	/// A Graph API answer: the user and friends, or the ids an app request went to.
	/// </summary>
	public class FacebookResult
	{
		public string id;
		public FacebookFriends friends;
		public string[] to;
	}

	public class FacebookFriends
	{
		public FacebookFriend[] data;
	}

	public class FacebookFriend
	{
		public string id;
		public string first_name;
	}
}
