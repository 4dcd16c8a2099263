/*
 * On click, opens the heart invite window through the main manager.
 */
using UnityEngine;
using Cross;


public class FacebookAppRequestButtonCustom : MonoBehaviour 
{
	private void OnClick()
	{
		MainManager.instance.facebookInviteManager.OpenFacebookInviteWindowHeart();
	}
}
