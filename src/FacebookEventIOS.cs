using UnityEngine;
using Cross;

/// <summary>
/// Receives the login and logout messages that ToggleFacebook sends to the object of this name.
/// </summary>
public class FacebookEventIOS : MonoBehaviour
{
	private void doLogin()
	{
		FacebookManager.Login();
	}

	private void doLogout()
	{
		FacebookManager.Logout();
	}
}
