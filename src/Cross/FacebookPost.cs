/*
 * String constants for Facebook post field names: device id, the user's and the receiving Facebook
 * ids, row id, type, and count and time limits.
 */
namespace Cross
{
	public static class FacebookPost
	{
		public const string DeviceId = "device_id";
		public const string UserFacebookId = "user_facebook_id";
		public const string ReceiveFacebookId = "receive_facebook_id";
		public const string RowId = "row_id";
		public const string Type = "type";
		public const string CountLimit = "count_limit";
		public const string TimeLimit = "time_limit";
	}
}
