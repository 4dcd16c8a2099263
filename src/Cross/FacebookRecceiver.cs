using System.Collections.Generic;

namespace Cross.FacebookRecceiver
{
	/// <summary>
	/// The friends the server allows to be invited.
	/// </summary>
	public class FacebookInviteList
	{
		public List<FacebookInviteUser> list;
	}

	public class FacebookInviteUser
	{
		public string facebookId;
	}
}
