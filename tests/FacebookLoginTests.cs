using UnityEngine;
using Xunit;

public class FacebookLoginTests : SceneTest
{
	public FacebookLoginTests()
	{
		SignInAs(("1001", "Aki", 200, 100));
	}

	[Fact]
	public void LoginButtonWaitsForFacebookThenLogsInAndPaysTheBonus()
	{
		Run("new MainManager", "new Cross.FacebookLoginButtonCustom button", "add button.toggle 2");
		Obj("toggle 0").SetActive(false);
		Run("frame");
		Assert.True(Obj("toggle 0").activeSelf);
		Assert.True(Get<BoxCollider>("boxCollider").enabled);
		Assert.True(Obj("baloon").activeSelf);

		Run("click button");
		Assert.False(FB.IsLoggedIn);
		Run("frame");
		Assert.True(FB.IsLoggedIn);
		Assert.False(Obj("button").activeSelf);
		Assert.False(Obj("toggle 1").activeSelf);
		Assert.False(Get<BoxCollider>("boxCollider").enabled);
		Assert.False(Obj("baloon").activeSelf);
		Assert.Equal(3, SaveData.Load().data.diamondPoint);
	}

	[Fact]
	public void FirstLoginBonusIsPaidOnce()
	{
		Run("new MainManager", "new Cross.FacebookLoginButtonCustom button", "frame", "click button", "frame",
			"call FB.Logout", "call button.gameObject.SetActive true", "click button", "frame");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(3, SaveData.Load().data.diamondPoint);
	}

	[Fact]
	public void WithFacebookOffTheLoginButtonStaysHidden()
	{
		Run("new MainManager", "new Cross.FacebookLoginButtonCustom button", "add button.toggle 1", "set DiamondShop.FacebookFlag false", "frame");
		Assert.False(Obj("toggle 0").activeSelf);
		Assert.False(Get<BoxCollider>("boxCollider").enabled);
		Assert.False(Obj("baloon").activeSelf);
	}

	[Fact]
	public void LoginLogoutButtonSwitchesAndItsTargetsFollow()
	{
		Run("new MainManager", "new Cross.FacebookLoginLogoutButtonCustom button", "add button.target 1", "frame");
		var target = Get<MonoBehaviour>("target 0");
		Assert.True(target.enabled);
		Run("click button", "frame");
		Assert.True(FB.IsLoggedIn);
		Assert.False(target.enabled);
		Run("set button.switch false", "frame");
		Assert.True(target.enabled);
		Run("click button", "frame");
		Assert.False(FB.IsLoggedIn);
		Assert.False(target.enabled);
	}

	[Fact]
	public void ToggleFacebookShowsTheStateAndLogsInAndOut()
	{
		Run("new MainManager", "new FacebookEventIOS", "new ToggleFacebook", "frame");
		var mark = Get<UISprite>("FacebookCheckSprite").gameObject;
		Assert.False(mark.activeSelf);

		Run("call ToggleFacebook.ToggleFacebookLoginCheckBox");
		Assert.True(mark.activeSelf);
		Run("frame");
		Assert.True(FB.IsLoggedIn);
		Run("call ToggleFacebook.ToggleFacebookLoginCheckBox");
		Assert.False(mark.activeSelf);
		Assert.False(FB.IsLoggedIn);

		Run("call ToggleFacebook.ToggleFacebookLoginButton", "frame", "call ToggleFacebook.ToggleFacebookLoginButton", "frame");
		Assert.True(FB.IsLoggedIn);

		Engine.Reset();
		Run("new ToggleFacebook");
		Assert.True(Get<UISprite>("FacebookCheckSprite").gameObject.activeSelf);
	}
}
