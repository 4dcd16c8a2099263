/*
 * While the shop's Facebook flag is on, enables or disables the target behaviours each frame to
 * match the login state. A click logs out when logged in and logs in otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using Cross;

namespace Cross
{
public class FacebookLoginLogoutButtonCustom : MonoBehaviour
{
	[SerializeField]
	protected List<MonoBehaviour> target = new List<MonoBehaviour>();
	
	[SerializeField]
	protected bool @switch = true;
	
	protected void Update()
	{
		if(!DiamondShop.FacebookFlag){ return; }
		Refresh();
	}
	
	public void Refresh()
	{
		if(!DiamondShop.FacebookFlag){ return; }
		bool flag = FB.IsLoggedIn;
		// With @switch true, targets are enabled only while logged out.
		if(@switch){ flag = !flag; }
		for(int i = 0, count = target.Count; i < count; ++i)
		{
			if(target[i] == null || flag == target[i].enabled){ continue; }
			target[i].enabled = flag;
		}
	}
	
	protected void OnClick()
	{
		if(!DiamondShop.FacebookFlag){ return; }
		if(FB.IsLoggedIn)
		{
			FacebookManager.Logout();
		}
		else
		{
			FacebookManager.Login();
		}
	}
}
}
