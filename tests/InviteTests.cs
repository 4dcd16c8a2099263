using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class InviteTests : SceneTest, IDisposable
{
	private readonly InviteServer server = new InviteServer();
	private FacebookInviteManager manager;

	public InviteTests()
	{
		Global.serverUrl = server.Url;
		SignInAs(("1001", "Aki", 200, 100), ("1002", "Ben", 50, 100), ("1003", "Chie", 64, 64), ("1004", "Dan", 120, 80));
	}

	public void Dispose() => server.Dispose();

	/// <summary>Starts the game signed in, then opens the invite window as the given command does.</summary>
	private void OpenSignedIn(string open)
	{
		Run("new MainManager", "new FacebookAppRequestButtonCustom", "frame", "call FB.Login x null", "frame", open, "frame 2");
		manager = MainManager.instance.facebookInviteManager;
	}

	private MessageWindow Window(string name) => Field<MessageWindow>(manager, name);

	private static FacebookInviteButton Button(string name) => Get<FacebookInviteButton>(name);

	[Fact]
	public void HeartInviteSendsTheRequestAndRewards()
	{
		OpenSignedIn("click FacebookAppRequestButtonCustom");
		Assert.True(Window("facebookInviteWindow").window.activeSelf);
		Assert.Equal(new[] { "Aki", "Ben", "Chie", "Dan" }, Enumerable.Range(0, 4).Select(i => Button("facebookInviteButton " + i).friendName.text));
		Assert.Equal(new[] { -120f, 0f, 120f, -120f }, Enumerable.Range(0, 4).Select(i => Button("facebookInviteButton " + i).transform.localPosition.x));
		Assert.Equal(-120f, Button("facebookInviteButton 3").transform.localPosition.y);
		Assert.Equal(new Vector3(99.99f, 49.995f, 1), Button("facebookInviteButton 0").friendIcon.transform.localScale);
		Assert.Equal(new Vector3(49.995f, 99.99f, 1), Button("facebookInviteButton 1").friendIcon.transform.localScale);
		Assert.Equal(100, Button("facebookInviteButton 1").friendIcon.material.mainTexture.height);
		FacebookInviteButton slot = Button("facebookInviteButtonDecision 0");
		Assert.Equal(0f, slot.transform.localPosition.x);
		Assert.DoesNotContain(Engine.All(), go => go.name == "facebookInviteButtonDecision 1");
		GameObject ok = Obj("okButton");

		Run("click \"facebookInviteButton 1\"");
		Assert.Equal("1002", slot.userId);
		Assert.Equal("Ben", slot.friendName.text);
		Assert.True(ok.activeSelf);
		Run("click \"facebookInviteButton 1\"");
		Assert.Equal("", slot.userId);
		Assert.False(ok.activeSelf);

		Run("click \"facebookInviteButton 1\"", "call MainManager.facebookInviteManager.AppRequest", "frame");
		Assert.True(Window("facebookInviteSuccessWindow").openFlag);
		Run("call MainManager.facebookInviteManager.Success", "frame");
		Assert.False(Window("facebookInviteWindow").window.activeSelf);
		SaveData saved = SaveData.Load();
		Assert.Equal(1, saved.data.chancePoint);
		Assert.Equal(1, saved.data.facebookInviteNum);

		Run("click FacebookAppRequestButtonCustom", "frame");
		Assert.Equal(new[] { "Aki", "Chie", "Dan" }, Enumerable.Range(0, 3).Select(i => Button("facebookInviteButton " + i).friendName.text));
		Assert.DoesNotContain(Engine.All(), go => go.name == "facebookInviteButton 3");
	}

	[Fact]
	public void StageLockInviteNeedsThreeFriendsAndUnlocksAStage()
	{
		OpenSignedIn("call MainManager.facebookInviteManager.OpenFacebookInviteWindowStagePlayLock");
		Assert.Equal(new[] { -100f, 0f, 100f }, Enumerable.Range(0, 3).Select(i => Button("facebookInviteButtonDecision " + i).transform.localPosition.x));
		GameObject ok = Obj("okButton");
		Run("click \"facebookInviteButton 0\"", "click \"facebookInviteButton 2\"");
		Assert.False(ok.activeSelf);
		Run("click \"facebookInviteButton 3\"");
		Assert.True(ok.activeSelf);
		Run("click \"facebookInviteButton 1\"");
		Assert.False(Button("facebookInviteButton 1").checkSprite.gameObject.activeSelf);
		Assert.Equal(new[] { "1001", "1003", "1004" }, Enumerable.Range(0, 3).Select(i => Button("facebookInviteButtonDecision " + i).userId));

		Run("call MainManager.facebookInviteManager.AppRequest", "frame", "call MainManager.facebookInviteManager.Success");
		Assert.Equal(new[] { SaveData.PlayUnlockType.Facebook }, SaveData.Load().data.playUnlockStages);
	}

	[Fact]
	public void InviteWindowRefusesWithItsReasons()
	{
		Run("new MainManager", "new FacebookAppRequestButtonCustom", "frame", "click FacebookAppRequestButtonCustom", "frame 2");
		manager = MainManager.instance.facebookInviteManager;
		Assert.True(FB.IsLoggedIn);
		Assert.False(Window("facebookInviteWindow").window.activeSelf);
		Assert.False(Window("facebookInviteErrorWindow").openFlag);

		Global.serverUrl = "http://127.0.0.1:1/";
		Run("click FacebookAppRequestButtonCustom", "frame");
		Assert.Equal("Network Error.", Window("facebookInviteErrorWindow").text);

		SignInAs();
		Run("call FB.Login x null", "frame", "click FacebookAppRequestButtonCustom", "frame");
		Assert.Equal("No friends to invite.", Window("facebookInviteErrorWindow").text);

		Run("set SaveData.instance.data.facebookInviteNum 3", "click FacebookAppRequestButtonCustom");
		Assert.Equal("You can not invite today.", Window("facebookInviteErrorWindow").text);
		Assert.False(Window("facebookInviteWindow").openFlag);
	}

	[Fact]
	public void IconsAndRequestAnswersAreChecked()
	{
		OpenSignedIn("click FacebookAppRequestButtonCustom");
		FacebookInviteButton button = Button("facebookInviteButton 0");
		Texture first = button.friendIcon.material.mainTexture;
		button.SetFriendIcon(null);
		button.SetFriendIcon(new Texture2D(10, 300));
		Assert.Same(first, button.friendIcon.material.mainTexture);
		Assert.Equal(new Vector3(99.99f, 49.995f, 1), button.friendIcon.transform.localScale);

		Run("call MainManager.facebookInviteManager.AppRequest", "frame");
		Assert.False(Window("facebookInviteSuccessWindow").openFlag);
		Assert.False(Window("facebookInviteErrorWindow").openFlag);

		Run("click \"facebookInviteButton 0\"", "call MainManager.facebookInviteManager.AppRequest");
		typeof(FacebookInviteManager).GetMethod("AppRequestFinish", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.Invoke(manager, new object[] { new FBResult("{\"to\":[\"1001\",\"1002\"]}") });
		Assert.Equal("Please try again.", Window("facebookInviteErrorWindow").text);
		Run("call MainManager.facebookInviteManager.AppRequestFinish null");
		Assert.Equal("Network Error.", Window("facebookInviteErrorWindow").text);
		Assert.False(Window("facebookInviteSuccessWindow").openFlag);
	}
}
