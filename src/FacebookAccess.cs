/// <summary>
/// Tells whether FB currently has a signed-in account.
/// </summary>
public static class FacebookAccess
{
	public static bool isFBLoggedIn()
	{
		return FB.IsLoggedIn;
	}
}
