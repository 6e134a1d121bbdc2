/*
 * Exercises everything around the stages: lives, the diamond and coin shops, offers, the daily
 * bonus, the review prompt, settings, account connection and support mail. The first tests follow
 * whole player journeys; the theories after them pin down prices and timings. Tests seed
 * PlayerPrefs or manager statics before StartOnMap, click paths built from the MW, Top, Bottom and
 * Map prefixes, and read results from UserManager, labels and saved prefs. A purchase is paid only
 * when GoogleIAB.TestPayNextPurchase is called first. Restart begins a new session on the same
 * prefs folder to show what was saved.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs 17-25 (lives, shops, offers, daily bonus, review, settings, Facebook, support mail) and the rules they rest on.</summary>
public class MetaJobsTests : GameTest {
	const string MW = "UIRoot/MessageWindow/";
	const string Life = MW + "lifePurchaseWindowPrefab(Clone)/", Shop = MW + "purchaseDiamondsWindowPrefab(Clone)/";
	const string Top = "UIRoot/MainView/Top/", Bottom = "UIRoot/MainView/Bottom/", Map = "UIRoot/MainView/Map/MapPanel/AAATempO/";

	static UserManager User => UserManager.GetInstance();
	/// <summary>
	/// Window instances carry the "(Clone)" suffix, so callers pass the prefab name without it.
	/// </summary>
	static bool Open(string window) => GameObject.Find(MW + window + "(Clone)") != null;
	static string Warning() => Text(MW + "warningWindowPrefab(Clone)/Message-Label");

	// the diamond shop opened from the top bar, and a pack bought (paid by the test's own call, or left unpaid)
	static void BuyPack(int item, bool paid) {
		// The shop is opened only when it is not already up, so a test can buy again or buy from a
		// shop that another click opened.
		if (!Open("purchaseDiamondsWindowPrefab"))
			Click(Top + "AddDiamonds-Button");
		// Without this call the purchase fails with a warning and grants nothing.
		if (paid)
			GoogleIAB.TestPayNextPurchase();
		Click(Shop + "PurchaseItem" + item + "/Buy-Button");
	}

	static void SavedLives(int lives, int max = 10) {
		PlayerPrefs.SetInt("LifeMaxCountRecord", max);
		PlayerPrefs.SetInt("LifeCountRecord", lives);
		// Setting the last life 10 minutes back leaves 19:xx of the 30-minute period, which the
		// lives test checks.
		PlayerPrefs.SetString("LastLifeTimeRecord", DateTime.Now.AddMinutes(-10).ToString());
	}

	// a later session on the same device: the game started anew from the saved prefs
	void Restart() {
		// Dropping the engine and the session clears the in-memory state; setting the folder again
		// reloads the prefs file, so only saved data carries over.
		Engine.Reset();
		NewSession();
		PlayerPrefs.Folder = prefsFolder;
		StartOnMap();
	}

	// ---------------------------------------------------------------- the jobs

	[Fact]
	public void LivesShowTheirCountAndTimerAndTheLifeShopRefillsThemForTenDiamonds() {
		SavedLives(7);
		StartOnMap();
		Assert.Equal("7", Text(Top + "Lives-Label"));
		Assert.StartsWith("New life in:19:", Text(Top + "LifeTime-Label"));
		Click(Top + "AddLife-Button");
		// The coin price is 50 per missing life: 3 lost lives cost 150.
		Assert.Equal("150", Text(Life + "BuyByCoins-Button/Price-Label"));
		// A refill costs 10 diamonds, taking the starting 30 down to 20.
		Click(Life + "Refill-Button");
		Assert.Equal("Life refilled. Have fun!", Warning());
		Assert.False(Open("lifePurchaseWindowPrefab"));
		Assert.Equal("10", Text(Top + "Lives-Label"));
		Assert.Equal("Life is full!", Text(Top + "LifeTime-Label"));
		Assert.Equal(20, User.Diamonds);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ADiamondPackIsGrantedOnlyWhenBillingPaysAndABigOneTurnsAdsOff() {
		StartOnMap();
		// An unpaid purchase shows the failure warning and leaves both the diamonds and the ad
		// flag unchanged.
		BuyPack(5, false);
		Assert.Equal("Purchase failed! Try it later!", Warning());
		Assert.Equal(30, User.Diamonds);
		Assert.False(User.AdDisabled);

		BuyPack(5, true);
		Assert.True(User.AdDisabled);
		Assert.True(AdBannerManager.IsAdDisabled());
		Assert.False(Open("purchaseDiamondsWindowPrefab"));
		Assert.True(Open("firstPurchaseFlashWindowPrefab"));
		Assert.Equal((30 + 88 + 40 + 30).ToString(), Text(Top + "Diamonds-Label"));	// the pack, and the first purchase's bonus
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CoinsAreBoughtWithDiamonds() {
		StartOnMap();
		Click(Top + "AddCoins-Button");
		// Tier 6 trades 10 diamonds for 500 coins: coins go from 200 to 700 and diamonds from 30
		// to 20.
		Click(MW + "purchaseCoinsWindowPrefab(Clone)/PurchaseItem6/Buy-Button/Item");
		Assert.Equal("Buy coins succeed. Have fun!!", Warning());
		Assert.Equal("700", Text(Top + "Coins-Label"));
		Assert.Equal(20, User.Diamonds);
		Assert.False(Open("purchaseCoinsWindowPrefab"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheFirstPurchaseLimitedAndChristmasOfferWindowsOpenCloseAndSell() {
		// A type-2 limited offer that started an hour ago; its timer reads 06:59, which gives an
		// 8-hour window.
		PlayerPrefs.SetString("LimitOfferRecordTime", DateTime.Now.AddHours(-1).ToString());
		PlayerPrefs.SetInt("LimitOfferRecordType", 2);
		StartOnMap();
		Assert.Null(GameObject.Find(Bottom + "Column/Christmas-Button"));
		Click(Bottom + "Column/FirstPurchase-Button");
		Click(MW + "firstPurchaseWindowPrefab(Clone)/Buy-Button");
		Assert.False(Open("firstPurchaseWindowPrefab"));
		Click(Shop + "Close-Button");

		Assert.StartsWith("06:59:", Text(Bottom + "LimitOffer-Button/LimitOfferTime-Label"));
		Click(Bottom + "LimitOffer-Button");
		Assert.Equal("+10", Text(MW + "limitOfferWindowPrefab(Clone)/item1/itemCount-Label"));
		GoogleIAB.TestPayNextPurchase();
		Click(MW + "limitOfferWindowPrefab(Clone)/Buy-Button");
		Assert.Equal(30 + 10 + 30, User.Diamonds);	// the offer, and the first purchase's bonus
		// The offer adds 300 and 500 coins to the starting 200.
		Assert.Equal(200 + 300 + 500, User.Corns);
		Assert.False(Open("limitOfferWindowPrefab"));
		Assert.Null(GameObject.Find(Bottom + "LimitOffer-Button"));

		// once a purchase is made, the column offers the Christmas pack instead of the first-purchase one
		Click(Bottom + "Column/Christmas-Button");
		Click(MW + "christmasPurchaseWindowPrefab(Clone)/Close-Button");
		Assert.False(Open("christmasPurchaseWindowPrefab"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PassingAnOfferStageForTheFirstTimeStartsTheLimitedOffer() {
		// With stage 9 as the highest and stage 10 unlocked, winning stage 10 for the first time
		// starts offer type 1 with a fresh 07:59 timer.
		StageManager.HighestStage = 9;
		StageManager.SetStageLocked(10, false);
		StartOnMap();
		Assert.Null(GameObject.Find(Bottom + "LimitOffer-Button"));
		Click(Map + "Stage10");
		Click("UIRoot/MainView/StageView/Play-Button", 300);
		GameView.GetInstance().StageVictory();
		Engine.Frames(2);
		Assert.StartsWith("07:59:", Text(Bottom + "LimitOffer-Button/LimitOfferTime-Label"));
		Assert.Equal(1, PlayerPrefs.GetInt("LimitOfferRecordType"));
	}

	[Fact]
	public void TodaysDailyBonusIsClaimedOnce() {
		StartOnMap();
		Click(Bottom + "DailyBonus-Button");
		string item1 = MW + "dailyBonusWindowPrefab(Clone)/bonusPanel/Item1";
		Assert.Equal("Claim", Text(item1 + "/buttonText"));
		// Claiming item 1 adds 50 to the starting 200 coins and saves its status; clicking the
		// same item again pays nothing.
		Click(item1);
		Assert.Equal(250, User.Corns);
		Assert.True(Open("bonusFlashWindowPrefab"));
		Assert.Equal(1, PlayerPrefs.GetInt("BonusItemStatusRecordPrefix1"));
		Click(item1);
		Assert.Equal(250, User.Corns);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RatingTheGameGivesThirtyDiamondsOnceThenOpensTheStore() {
		// Playing stage 12 brings up the review prompt. Rating pays 30 diamonds (30 to 60) and
		// opens the store page exactly once.
		StageManager.HighestStage = 11;
		StageManager.SetStageLocked(12, false);
		StartOnMap();
		Click(Map + "Stage12");
		Click("UIRoot/MainView/StageView/Play-Button", 300);
		Click(MW + "reviewWindowPrefab(Clone)/OK-Button");
		Assert.Equal(60, User.Diamonds);
		Assert.Equal("market://details?id=com.mk.ToyCrush", Assert.Single(Application.OpenedURLs));
		Assert.False(Open("reviewWindowPrefab"));

		// After the restart the prompt does not come back and no more diamonds are paid, so the
		// rating was saved.
		Restart();
		Click(Map + "Stage12");
		Click("UIRoot/MainView/StageView/Play-Button", 300);
		Assert.False(Open("reviewWindowPrefab"));
		Assert.Equal(60, User.Diamonds);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheSideMenuSlidesOutAndItsMusicAndSoundTogglesAreSaved() {
		StartOnMap();
		Click(Bottom + "Setting-Button");
		// An x of 0 means the menu has slid into view; tapping the black background moves it back
		// to 200.
		Assert.Equal(0, GameObject.Find(Bottom + "SideMenu/Music-Button").transform.localPosition.x);
		Click(Bottom + "SideMenu/Music-Button");
		Click(Bottom + "SideMenu/Sound-Button");
		Assert.False(SettingManager.GetInstance().IsSEEnable());
		Click("UIRoot/MainView/BlackBg");
		Assert.Equal(200, GameObject.Find(Bottom + "SideMenu/Music-Button").transform.localPosition.x);

		// After the restart, both sprites show "off" and BGM reads disabled, so both toggles were
		// saved.
		Restart();
		Assert.Equal("MapMuteBGMOff", GameObject.Find(Bottom + "SideMenu/Music-Button").GetComponent<UISprite>().spriteName);
		Assert.Equal("MapMuteSEOff", GameObject.Find(Bottom + "SideMenu/Sound-Button").GetComponent<UISprite>().spriteName);
		Assert.False(SettingManager.GetInstance().IsBGMEnable());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ConnectingFacebookRewardsShowsTheNameAndBringsTheProgressToAnotherDevice() {
		StageManager.HighestStage = 6;
		StartOnMap();
		// The 900 coins set here are what the second device gets back.
		User.Corns = 900;
		Click(Bottom + "SideMenu/Settings-Button");
		Click(MW + "settingWindowPrefab(Clone)/Facebook-Button");
		// Connecting gives 20 diamonds (30 to 50) and turns the button into Invite.
		Assert.Equal(50, User.Diamonds);
		Assert.Equal("Invite", Text(MW + "settingWindowPrefab(Clone)/Facebook-Button/Facebook-Label"));
		Assert.Equal("Local", Text(Map + "Player-Obj/PlayerName-Label"));
		Assert.Equal("No friends loaded...", Text("UIRoot/MainView/FacebookLeaderboard/Loading/Loading-Label"));
		Click(Bottom + "Invite-Button");
		Assert.False(Open("messageWindowPrefab"));	// no "Login?" prompt: the invite went out
		Click("UIRoot/MainView/FacebookLeaderboard/Share/Share-Button");
		Assert.NotEqual("", PlayerPrefs.GetString("LastShareTimeRecord"));
		Engine.Frames(400);	// the upload waits 10 s
		// The last "add" request sent to the data server carries the highest stage, 6, as
		// cur_process.
		Assert.Equal("6", DataServer.GameDataServer.Received().FindLast(f => f["action"] == "add")["cur_process"]);

		// another device: nothing saved there; connecting brings the stage and coins back from the data server
		File.Delete(Path.Combine(prefsFolder, "prefs.json"));
		// With prefs.json deleted the session starts at stage 0; the invite button connects again
		// and brings back stage 6 and 900 coins from the server.
		Restart();
		Assert.Equal(0, StageManager.HighestStage);
		Click(Bottom + "Invite-Button");
		Assert.Equal(6, StageManager.HighestStage);
		Assert.Equal(900, User.Corns);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheThreeSupportMailButtonsOpenAMailCarryingTheStage() {
		StageManager.HighestStage = 6;
		StartOnMap();
		Click(Bottom + "SideMenu/Settings-Button");
		Click(MW + "settingWindowPrefab(Clone)/Email-Button");
		Assert.False(Open("settingWindowPrefab"));
		foreach (string b in new[] { "PurchaseIssue", "ReportBug", "Suggestion" })
			Click(MW + "emailWindowPrefab(Clone)/" + b + "-Button");
		// Each of the three buttons opens one mail link whose subject carries stage 6; the second,
		// the bug report, names its kind.
		Assert.Equal(3, Application.OpenedURLs.Count);
		Assert.All(Application.OpenedURLs, u => Assert.StartsWith("mailto:support@mail.example?subject=ToyCrush-iOS-6%20", u));
		Assert.Contains("Bug%20Report", Application.OpenedURLs[1]);
		Assert.Empty(Engine.Errors);
	}

	// ---------------------------------------------------------------- the rules

	[Theory]
	[InlineData(Life + "Refill-Button", 9, 200)]
	[InlineData(Life + "IncreaseMax-Button", 99, 200)]
	[InlineData(Life + "BuyByCoins-Button", 30, 149)]
	public void ALifeShopPriceNotMetOpensTheDiamondShopAndTakesNothing(string button, int diamonds, int coins) {
		// Each row is one short of its price: a refill needs 10 diamonds, expanding needs 100, and
		// coins need 150 for three lost lives.
		SavedLives(7);
		StartOnMap();
		User.Diamonds = diamonds;
		User.Corns = coins;
		Click(Top + "AddLife-Button");
		Click(button);
		Assert.True(Open("purchaseDiamondsWindowPrefab"));
		Assert.Equal(diamonds, User.Diamonds);
		Assert.Equal(coins, User.Corns);
		Assert.Equal(7, LifeManager.GetInstance().CurrentLives);
	}

	[Fact]
	public void MaxLivesGrowByFiveKeepingTheLostOnesAndCoinsPayFiftyALifeToRefill() {
		SavedLives(7);
		// Expanding costs 100 diamonds and raises the maximum to 15 while keeping the 3 lost
		// lives, which gives 12 of 15.
		StartOnMap();
		User.Diamonds = 100;
		Click(Top + "AddLife-Button");
		Click(Life + "IncreaseMax-Button");
		Assert.Equal("Life expanded and refilled. Have fun!", Warning());
		Assert.Equal(0, User.Diamonds);
		Assert.Equal(15, LifeManager.GetInstance().MaxLives);
		Assert.Equal("12", Text(Life + "Lives-Label"));
		Assert.Equal("150", Text(Life + "BuyByCoins-Button/Price-Label"));
		// Refilling those 3 lives with coins costs 150, leaving 50 coins, and saves 15 lives.
		Click(Life + "BuyByCoins-Button");
		Assert.Equal(50, User.Corns);
		Assert.Equal(15, PlayerPrefs.GetInt("LifeCountRecord"));
		Click(Life + "Refill-Button");
		// With lives already full, a refill is refused with a warning instead of opening the shop.
		Assert.Equal("Your life is full.  You do not need to refill!", Warning());
		Assert.False(Open("purchaseDiamondsWindowPrefab"));
	}

	[Theory]
	[InlineData(1, 500, 31250)]
	[InlineData(2, 300, 18000)]
	[InlineData(3, 100, 5750)]
	[InlineData(4, 50, 2750)]
	[InlineData(5, 20, 1050)]
	[InlineData(6, 10, 500)]
	public void EachCoinTierTakesItsDiamondsOnlyWhenThereAreEnough(int tier, int price, int coins) {
		// Each tier is tried one diamond short, which opens the shop and takes nothing, then with
		// exactly the price, which leaves 0 diamonds; so the check is diamonds >= price.
		StartOnMap();
		string item = MW + "purchaseCoinsWindowPrefab(Clone)/PurchaseItem" + tier + "/Buy-Button/Item";
		User.Diamonds = price - 1;
		Click(Top + "AddCoins-Button");
		Click(item);
		Assert.True(Open("purchaseDiamondsWindowPrefab"));
		Assert.Equal(200, User.Corns);
		Assert.Equal(price - 1, User.Diamonds);

		Click(Shop + "Close-Button");
		User.Diamonds = price;
		Click(Top + "AddCoins-Button");
		Click(item);
		Assert.Equal(200 + coins, User.Corns);
		Assert.Equal(0, User.Diamonds);
	}

	[Theory]
	[InlineData(7, 8, false)]
	[InlineData(6, 42, false)]
	[InlineData(4, 476, true)]
	[InlineData(2, 2200, true)]
	public void EachPaidPackAddsItsDiamondsAndOnlyBigPacksTurnAdsOff(int item, int diamonds, bool adsOff) {
		StartOnMap();
		BuyPack(item, true);
		// The pack's diamonds come on top of the starting 30 plus the 30-diamond first-purchase
		// bonus; in these rows only items 4 and 2 set the saved ad flag.
		Assert.Equal(30 + diamonds + 30, User.Diamonds);
		Assert.Equal(adsOff, User.AdDisabled);
		Assert.Equal(adsOff ? 1 : 0, PlayerPrefs.GetInt("AdDisabled"));
	}

	[Fact]
	public void TheFirstPurchaseBonusIsGivenOnlyOnceAcrossSessions() {
		StartOnMap();
		BuyPack(7, true);
		// Item 7 gives 8 diamonds, so the first purchase gives 30 + 8 + 30 = 68.
		Assert.Equal(30 + 8 + 30, User.Diamonds);

		Restart();
		Assert.Null(GameObject.Find(Bottom + "Column/FirstPurchase-Button"));
		// In the new session the first-purchase button is gone and the same pack adds only 8 (76),
		// with the saved purchase count at 2.
		BuyPack(7, true);
		Assert.Equal(68 + 8, User.Diamonds);
		Assert.Equal(2, PlayerPrefs.GetInt("PurchaseTotalTimesRecord"));
	}

	[Theory]
	[InlineData(0, 4, 0)]	// the last claim today: nothing more today
	[InlineData(1, 4, 2)]	// yesterday: the next day is claimable
	[InlineData(2, 1, 2)]	// older: the streak starts again
	public void TheDailyBonusStreakGoesOnOnlyFromYesterdaysClaim(int daysAgo, int next, int status) {
		// Items 1 to 3 are saved as claimed 2 + daysAgo, 1 + daysAgo and daysAgo days back, so
		// item 3 is the latest claim.
		for (int i = 1; i <= 3; i++) {
			PlayerPrefs.SetInt("BonusItemStatusRecordPrefix" + i, 1);
			PlayerPrefs.SetString("BonusItemCheckTimePrefix" + i, DateTime.Now.AddDays(i - 3 - daysAgo).ToString());
		}
		StartOnMap();
		Assert.Equal(next, DailyBonusManager.GetInstance().GetNextUnCheckedItem());
		Assert.Equal(status, DailyBonusManager.GetInstance().GetBonusItemStatus(next));
		// Only when the streak starts again is item 3's saved status cleared to 0.
		Assert.Equal(next == 1 ? 0 : 1, PlayerPrefs.GetInt("BonusItemStatusRecordPrefix3"));
	}
}
