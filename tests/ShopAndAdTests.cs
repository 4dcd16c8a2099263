using System.Linq;
using Cross.Android.Ad;
using UnityEngine;
using Xunit;

public class ShopAndAdTests : SceneTest
{
	[Fact]
	public void BuyCheckWindowNamesTheCurrencyAndOpensItsShop()
	{
		Run("new BuyCheckWindow", "call BuyCheckWindow.SetCurrencyType Coin", "call BuyCheckWindow.ClickCheckWindow");
		var check = Get<BuyCheckWindow>("BuyCheckWindow");
		Assert.Equal("coin", Field<UISprite>(check, "sprite").spriteName);
		Assert.Equal("Not enough coins.\nGo to the shop?", Field<UILabel>(check, "label").text);
		Assert.True(Field<MessageWindow>(check, "coinShopWindow").openFlag);
		Assert.False(check.diamondShopWindow.shopWindow.openFlag);

		Run("call BuyCheckWindow.SetCurrencyType Diamond", "call BuyCheckWindow.ClickCheckWindow");
		Assert.Equal("diamond", Field<UISprite>(check, "sprite").spriteName);
		Assert.Equal("Not enough diamonds.\nGo to the shop?", Field<UILabel>(check, "label").text);
		Assert.True(check.diamondShopWindow.shopWindow.openFlag);

		// With the coin shop window missing, the click does nothing.
		Run("set BuyCheckWindow.coinShopWindow null", "call BuyCheckWindow.SetCurrencyType Coin", "call BuyCheckWindow.ClickCheckWindow");
	}

	[Fact]
	public void CageHamsterButtonShowsUncoveredAndAnimates()
	{
		Run("new CageHamsterButton", "set CageHamsterButton.hamster true");
		// Both covering objects are hidden so the hamster counts as uncovered.
		Obj("isHideObject").SetActive(false);
		Obj("isHideObject2").SetActive(false);
		Run("frame 1 0.5");
		Assert.True(Obj("dispObject").activeSelf);
		string sprite = Get<UISprite>("cat").spriteName;
		Assert.Matches("^hamster_[1-5]_4$", sprite);
		Run("frame 1 0.5");
		// Each half-second step advances the pose suffix from _4 to _5.
		Assert.Equal(sprite.Replace("_4", "_5"), Get<UISprite>("cat").spriteName);
		Run("frame 1 0.6", "frame 1 0.1");
		// After the last step the sprite is back on its first pose.
		Assert.Equal(sprite, Get<UISprite>("cat").spriteName);

		Obj("isHideObject2").SetActive(true);
		Run("frame");
		Assert.False(Obj("dispObject").activeSelf);

		Run("call CageHamsterButton.Click");
		Assert.Contains("OpenURL " + DiamondShop.CageHamsterButtonURL, log.ToString());
	}

	[Theory]
	[InlineData(ADCVideoZoneType.None, false, false)]
	[InlineData(ADCVideoZoneType.Interstitial, true, false)]
	[InlineData(ADCVideoZoneType.V4VC, false, true)]
	public void ChangeCatShowsOnlyWithAdsOnOutsideVisits(ADCVideoZoneType setting, bool visit, bool shows)
	{
		// VisitMode is static, so it is cleared before the assert to stay reset even when the
		// assert fails.
		VisitManager.VisitMode = visit;
		Run("new ChangeCat", "set ChangeCat.ad.adSetting " + setting, "frame");
		VisitManager.VisitMode = false;
		Assert.Equal(shows, Obj("ChangeCat").activeSelf);
		if (shows)
		{
			Assert.Matches("^ad_cat[1-5]_4$", Get<UISprite>("cat").spriteName);
		}
	}

	[Fact]
	public void BannerObjectCountsItselfAndKeepsItsAd()
	{
		// The counter is static and shared across tests, so only the increase is checked.
		int before = BannerObject.bannerviewCount;
		Run("new AdController banner", "new BannerObject banner", "frame");
		Assert.Equal(before + 1, BannerObject.bannerviewCount);
		Assert.Same(Get<AdController>("banner"), BannerObject.controller);
	}

	[Fact]
	public void MatInitStartsTheSdkOnceAndMeasuresPurchases()
	{
		// The private static init flag is cleared so this test starts uninitialised.
		typeof(MatInit).GetField("init", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, false);
		// A purchase before init and an instance with no conversion key both log nothing.
		Run("call MatInit.Purchase 1.5 USD early", "new MatInit", "set MatInit.advertiserId 123", "frame");
		Assert.DoesNotContain("MAT", log.ToString());

		Run("set MatInit.conversionKey key", "new MainManager", "new MatInit second", "set second.advertiserId 123", "set second.conversionKey key", "frame",
			"new MatInit third", "set third.advertiserId 123", "set third.conversionKey key", "frame",
			"set SaveData.instance.data.user_id 42", "call MatInit.Purchase 1.5 USD order1");
		// Three instances still produce a single Init. The user id comes from the save data.
		Assert.Equal(new[] { "MAT Init 123 key", "MAT MeasureSession", "MAT SetUserId 42", "MAT MeasureEvent purchase 1.5 USD order1" },
			log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("MAT")));
	}

	[Fact]
	public void CatAtlasListPicksTheAtlasByCatNumber()
	{
		Run("new CatAtlasList");
		var list = Get<CatAtlasList>("CatAtlasList");
		// An empty list gives no atlas.
		Assert.Null(list.GetAtlas(1));
		Run("add CatAtlasList.catAtlasList 3");
		// Numbers 1 to 8 pick the first atlas, 9 the second and 10 the third. Both 0 and 100 also
		// give the first.
		Assert.Equal(new[] { 0, 0, 1, 2, 0, 0 }, new[] { 1, 8, 9, 10, 0, 100 }.Select(n => list.catAtlasList.IndexOf(list.GetAtlas(n))));
	}

	[Theory]
	[InlineData(WorldManager.Mode.Normal, "object_1", "object_2")]
	[InlineData(WorldManager.Mode.Difficult, "object_1_2", "object_2_2")]
	[InlineData(WorldManager.Mode.Infinity, "object_1_3", "object_2_3")]
	public void StageSelectCloudsFollowTheWorldMode(WorldManager.Mode mode, string cloud1, string cloud2)
	{
		WorldManager.worldMode = mode;
		Run("new StageSelectObjects", "frame");
		Assert.Equal(cloud1, Get<UISprite>("cloud1").spriteName);
		Assert.Equal(cloud2, Get<UISprite>("cloud2").spriteName);
	}
}
