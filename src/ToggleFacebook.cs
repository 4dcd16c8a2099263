/*
 * Shows the check sprite when the object wakes and the user is logged in to Facebook. Its toggles
 * send doLogin or doLogout by message to the scene object named FacebookEventIOS.
 */
using UnityEngine;
using Cross;

public class ToggleFacebook : MonoBehaviour {

	public UISprite FacebookCheckSprite;

	void Awake() 
	{
		InitFacebookStatus();
	}

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

	//=========================================================
	//
	// 初期化
	//
	//=========================================================
	private void InitFacebookStatus()
	{
		bool isLogin = FacebookAccess.isFBLoggedIn();
		
		// チェックマークをつける。
		if(FacebookCheckSprite != null)
		{
			if(isLogin)
			{
				FacebookCheckSprite.gameObject.SetActive(true);
			}
			else
			{
				FacebookCheckSprite.gameObject.SetActive(false);
			}
		}
	}


	//============================================================
	//
	// Facebook ログイン
	//
	//============================================================
	private void ToggleFacebookLoginCheckBox()
	{
		bool isLogin = FacebookAccess.isFBLoggedIn();
		
		LocaleUtil.printNativeIOS("#### ToggleFacebook - " + isLogin);

		if(isLogin)
		{
            // GameObject.Find returns null when no object has that name, so the FacebookEventIOS
            // object must be in the scene. The sprite changes at once, before any login result
            // arrives.
            GameObject.Find("FacebookEventIOS").SendMessage("doLogout");
			FacebookCheckSprite.gameObject.SetActive(false);
		}
		else
		{
            GameObject.Find("FacebookEventIOS").SendMessage("doLogin");
			FacebookCheckSprite.gameObject.SetActive(true);
		}
	}

	private void ToggleFacebookLoginButton()
	{
		bool isLogin = FacebookAccess.isFBLoggedIn();
		
		LocaleUtil.printNativeIOS("#### ToggleFacebook - " + isLogin);
		// When already logged in this does nothing; only the logged-out case sends doLogin.
		if(isLogin == true) 
		{
            // すでにログインしている
		}
		else
		{
			// 新規でログインする
            GameObject.Find("FacebookEventIOS").SendMessage("doLogin");
		}
	}


}
