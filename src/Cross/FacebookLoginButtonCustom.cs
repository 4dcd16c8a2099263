/*
 * Shows the toggle objects and collider only while the user is logged out of Facebook. If the
 * manager isn't initialized on enable, Update keeps checking until it is. A click logs in and
 * hides the button, and the first login grants a one-time saved diamond bonus. While the shop's
 * Facebook flag is off, Update hides the toggles, the collider and the balloon every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;

namespace Cross
{
public class FacebookLoginButtonCustom : MonoBehaviour
{
	[SerializeField]
	protected GameObject baloon;
	
	[SerializeField]
	protected BoxCollider boxCollider;
	
	[SerializeField]
	protected List<GameObject> toggle;
	
	/// <summary>
	/// Deferred check set by OnEnable; it clears itself once initialization is seen, so Switch runs
	/// once from here.
	/// </summary>
	protected System.Action update;
	
	protected void OnEnable()
	{
		if(FacebookManager.Initialized)
		{
			Switch();
		}
		else
		{
			update = delegate()
			{
				if(FacebookManager.Initialized)
				{
					update = null;
					Switch();
				}
			};
		}
	}
	
	protected void Update()
	{
		if(update != null){ update(); }
		
		if(!DiamondShop.FacebookFlag)
		{
			for(int i = 0, count = toggle.Count; i < count; ++i)
			{
				if(toggle[i] == null){ continue; }
				toggle[i].SetActive(false);
				boxCollider.enabled = false;
			}
			if(baloon != null)
			{
				baloon.SetActive(false);
			}
		}
	}
	
	protected void OnClick()
	{
		if(FB.IsLoggedIn)
		{
			gameObject.SetActive(false);
			return;
		}
		FacebookManager.Login(
			delegate(FBResult result)
			{
				if(FB.IsLoggedIn)
				{
					// The login callback can run after this component is destroyed, and the Unity
					// null check guards that case.
					if(this != null && gameObject != null)
					{
						gameObject.SetActive(false);
					}
					LoginComplete();
				}
			}
		);
	}
	
	protected void LoginComplete()
	{
		// The bonus needs facebookFirstLogin at 0 and LoadUserStatusFirst false; setting the flag
		// to 1 before saving stops a second grant, so diamondPoint 10 becomes 13 only once.
		if(SaveData.instance.data.facebookFirstLogin == 0 && !MainManager.instance.LoadUserStatusFirst)
		{
			SaveData.instance.data.facebookFirstLogin = 1;
			SaveData.instance.data.diamondPoint += 3;
			
			SaveData.instance.Save();
		}
		Switch();
	}
	
	private void Switch()
	{
		if(toggle != null && toggle.Count > 0)
		{
			bool flag = !FB.IsLoggedIn;
			for(int i = 0, count = toggle.Count; i < count; ++i)
			{
				if(toggle[i] == null){ continue; }
				toggle[i].SetActive(flag);
				boxCollider.enabled = flag;
			}
		}
		if(baloon != null && baloon.activeSelf)
		{
			if(SaveData.instance.data.facebookFirstLogin != 0 || MainManager.instance.LoadUserStatusFirst)
			{
				baloon.SetActive(false);
			}
		}
	}
}
}
