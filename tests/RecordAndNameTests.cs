using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RecordAndNameTests : SceneTest
{
	/// <summary>
	/// Each test starts from a save written here, so the scene objects created afterwards load
	/// these values instead of defaults.
	/// </summary>
	private static void SaveGame(System.Action<SaveData> change)
	{
		var save = new SaveData();
		change(save);
		save.Save();
	}

	[Fact]
	public void RecordScreenShowsTheSavedRecordsAndTrophies()
	{
		// 3725 seconds is 1 h 2 min 5 s, which shows as "01:02:05". The two stage-star entries
		// give a "Clear stage" count of 2.
		SaveGame(s => { s.data.playTime = 3725; s.data.loginTotal = 5; s.data.stageStars.AddRange(new[] { 3, 1 }); s.data.endressScore = 900; });
		Run("new MainManager", "new RecordManager", "set RecordManager.recordIndexHeight 60", "set RecordManager.trophyIndexHeight 40", "frame");

		RecordIndex[] rows = Engine.All().Where(go => go.name == "recordIndexOriginal(Clone)").Select(go => go.GetComponent<RecordIndex>()).ToArray();
		Assert.Equal(new[] { "Play time", "Logins", "Clear stage", "Endless score" }, rows.Select(r => r.titleText.text));
		Assert.Equal(new[] { "01:02:05", "5", "2", "900" }, rows.Select(r => r.valueText.text));
		// Rows step down by recordIndexHeight: 0, -60, -120, -180 for the four records.
		Assert.Equal(new[] { 0f, -60f, -120f, -180f }, rows.Select(r => r.transform.localPosition.y));
		// The drag collider is one unit taller than the row count, so 4 records give a height of
		// 5.
		Assert.Equal(1 + 4, Get<UIDragCamera>("cameraDragCollider_record").transform.localScale.y);

		// Play time keeps counting while the screen is open: 60 more seconds turns 3725 into 3785,
		// shown as "01:03:05".
		Run("frame 1 60");
		Assert.Equal("01:03:05", rows[0].valueText.text);

		TrophyIndex[] trophies = Engine.All().Where(go => go.name == "trophyIndexOriginal(Clone)").Select(go => go.GetComponent<TrophyIndex>()).ToArray();
		Assert.Equal(45, trophies.Length);
		// Earned trophies are fully opaque. Over an hour of play and 5 logins reach the 3-login
		// and 5-login thresholds.
		Assert.Equal(new[] { "1 hour play", "3 logins", "5 logins" }, trophies.Where(t => t.trophy.color.a == 1).Select(t => t.titleText.text));
		Assert.All(trophies.Where(t => t.trophy.color.a != 1), t => Assert.Equal(0.3f, t.trophy.color.a));
		// The 45 trophies are spaced by trophyIndexHeight, so the last one sits at -40 * 44 =
		// -1760.
		Assert.Equal(-40f * 44, trophies[44].transform.localPosition.y);
		Assert.Equal(1 + 45, Get<UIDragCamera>("cameraDragCollider_trophy").transform.localScale.y);

		Assert.True(Obj("recordWindow").activeSelf);
		Assert.False(Obj("trophyWindow").activeSelf);
		Run("call RecordManager.SwitchTab Trophy");
		Assert.False(Obj("recordWindow").activeSelf);
		Assert.True(Obj("trophyWindow").activeSelf);
		// The filter covers the tab that is not selected.
		Assert.True(Obj("recordTabFilter").activeSelf);
		Assert.False(Obj("trophyTabFilter").activeSelf);
		Run("call RecordManager.SwitchTab Record");
		Assert.True(Obj("recordWindow").activeSelf);
		Assert.False(Obj("recordTabFilter").activeSelf);
	}

	/// <summary>
	/// The 3-login trophy is dimmed just below its threshold and earned exactly at it.
	/// </summary>
	[Theory]
	[InlineData(2, 0.3f)]
	[InlineData(3, 1f)]
	public void LoginTrophyIsEarnedFromItsThreshold(int logins, float alpha)
	{
		SaveGame(s => s.data.loginTotal = logins);
		Run("new MainManager", "new RecordManager", "frame");
		TrophyIndex trophy = Engine.All().Select(go => go.GetComponent<TrophyIndex>()).First(t => t != null && t.titleText.text == "3 logins");
		Assert.Equal(alpha, trophy.trophy.color.a);
	}

	[Fact]
	public void FirstStartAsksForTheUserNameAndSavesIt()
	{
		Run("new MainManager", "new NameInputWindow", "frame");
		var input = Get<NameInputWindow>("NameInputWindow");
		Assert.True(input.window.window.activeSelf);
		Assert.True(Obj("randomObject").activeSelf);

		// Saving an empty name keeps the window open.
		Run("call NameInputWindow.SaveUserName", "frame");
		Assert.True(input.window.window.activeSelf);

		Run("call NameInputWindow.ClickRandom");
		string name = input.inputName.value;
		Assert.NotEmpty(name);
		Run("call NameInputWindow.SaveUserName", "frame");
		Assert.False(input.window.window.activeSelf);
		Assert.Equal(name, SaveData.Load().data.userName);
		Assert.Equal(name, Get<UILabel>("userNameLabel").text);

		Engine.Reset();
		Run("new MainManager", "new NameInputWindow", "frame");
		input = Get<NameInputWindow>("NameInputWindow");
		Assert.False(input.window.window.activeSelf);

		Run("call NameInputWindow.Open", "frame");
		Assert.True(input.window.window.activeSelf);
		Assert.Equal(name, input.inputName.value);
		// The file is deleted first, so saving the unchanged name can be shown to write nothing.
		File.Delete("PlayerPrefs.json");
		Run("call NameInputWindow.SaveUserName");
		Assert.False(File.Exists("PlayerPrefs.json"));
	}

	[Theory]
	[InlineData("Title", true, false)]
	[InlineData("Cage", false, false)]
	[InlineData("Cage", true, true)]
	public void InTheCatSceneTheNameWindowOpensOnlyWithHelpOn(string scene, bool help, bool opens)
	{
		// The name window can open on its own only in the Cage scene with help on.
		Run("new MainManager", "set MainManager.catFlag true", "call SceneManager.LoadScene " + scene,
			"new NameInputWindow", "set NameInputWindow.catHelpManager.HelpFlag " + help, "frame");
		Assert.Equal(opens, Get<NameInputWindow>("NameInputWindow").window.openFlag);
	}

	[Fact]
	public void NamingABabyCatRenamesTheOwnedCatAndReloadsTheScene()
	{
		SaveGame(s => s.oRMAccess.items.Add(new ORMAccess.Item { category = ORMAccess.CategoryType.Cat, no = 3, identityNo = 7, name = "Momo" }));
		Run("new MainManager", "new SceneManager2", "call SceneManager.LoadScene Cage", "new NameInputWindow",
			"set NameInputWindow.catNameFlag true", "set NameInputWindow.babyCatNameFlag true", "frame");
		// Clearing the log means the scene-load check below sees only what the rename caused.
		log.GetStringBuilder().Clear();
		Run("call NameInputWindow.OpenCatName Momo 3 7", "set NameInputWindow.inputName.value Kuro", "call NameInputWindow.SaveUserName");
		Assert.Equal("Kuro", SaveData.Load().oRMAccess.items[0].name);
		Assert.True(CatSelectWindow.CatSelectOpenFlag);
		Assert.Contains("LoadScene Cage", log.ToString());
		// The flag is static, so it is reset here to keep it from carrying into other tests.
		CatSelectWindow.CatSelectOpenFlag = false;
	}

	[Fact]
	public void GuildNameGoesToTheGuildManager()
	{
		Run("new MainManager", "new NameInputWindow", "set NameInputWindow.guildNameFlag true", "frame",
			"call NameInputWindow.OpenGuildName", "set NameInputWindow.inputName.value Seeds", "call NameInputWindow.SaveUserName");
		Assert.Equal("Seeds", SaveData.Load().data.guildName);
	}

	[Fact]
	public void InputNameMirrorsTheLabel()
	{
		Run("new InputName", "set uiLabel.text Hana", "frame");
		Assert.Equal("Hana", Get<UILabel>("textMesh").text);
	}
}
