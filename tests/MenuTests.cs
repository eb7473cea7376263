/*
 * Walks the boot, menu, shop and level-select scenes by loading them and pressing their buttons.
 * It checks PlayerPrefs, printed service calls and scene changes. Several checks reload a scene
 * after changing stored values so its start-up code reads them again. Scores and money are saved
 * with a hash, so values written straight to PlayerPrefs read back as zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void ScoreAndMoneyReadBackOnlyWithTheirHash() {
		Start("levels", "wait 0.04");
		Score score = Get<Score>("Levels");
		score.SaveScore("game1", 12.5f);
		Assert.Equal(12.5f, score.LoadScore("game1"));
		// Overwriting the stored float without its hash makes LoadScore return 0.
		PlayerPrefs.SetFloat("scoregame1", 10f);
		Assert.Equal(0f, score.LoadScore("game1"));

		SceneManager.LoadScene("shop");
		Do("wait 0.04");
		// Money added through AddMoney survives a scene reload.
		Get<PlayerMoney>("Shop").AddMoney(5);
		SceneManager.LoadScene("shop");
		Do("wait 0.04");
		Assert.Equal("5", Text("Money"));
		PlayerPrefs.SetInt("money", 7);
		SceneManager.LoadScene("shop");
		Do("wait 0.04");
		Assert.Equal("0", Text("Money"));
	}

	[Fact]
	public void StartUpGoesFromBootToTheMenuWithOneAdsManagerAndOneSocial2() {
		Start("boot", "wait 0.1");
		Assert.Equal("menu", Scene());
		string printed = Printed();
		Assert.Contains("AdColony: configured app app-gp, zones zone-gp, zone-gp-reward", printed);
		Assert.Contains("Unity Ads: initialized for game 100001", printed);
		Assert.Contains("Play Games: signed in", printed);
		AdsManager ads = AdsManager.Instance;

		// Reloading boot keeps the same AdsManager. Only one AdsManager and one Social2 stay
		// active.
		SceneManager.LoadScene("boot");
		Do("wait 0.1");
		Assert.Equal("boot", Scene());
		Assert.Same(ads, AdsManager.Instance);
		Assert.Equal(1, Count("AdsManager"));
		Assert.Equal(1, Count("Social2"));
	}

	[Fact]
	public void MenuButtonsDoWhatTheySay() {
		// The lang button toggles the stored value between 1 and 0 and the label between En and
		// Ru.
		Start("boot", "wait 0.1", "click OnBtnLang");
		Assert.Equal("En", Text("Text"));
		Assert.Equal(1, PlayerPrefs.GetInt("lang"));
		Do("click OnBtnLang");
		Assert.Equal("Ru", Text("Text"));
		Assert.Equal(0, PlayerPrefs.GetInt("lang"));

		Printed();
		// Each button prints exactly one line, in click order.
		Do("click OnBtnMore", "click OnBtnRate", "click OnBtnVk", "click OnBtnFb", "click OnBtnLeaderboard");
		Assert.Equal(new[] {
			"Chartboost: more apps at Default", "Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.cups",
			"Application.OpenURL: https://vk.com/example", "Application.OpenURL: https://www.facebook.com/example", "Play Games: leaderboards"
		}, Printed().TrimEnd().Split('\n'));

		MainMenuController menu = Get<MainMenuController>("MainMenu");
		// Empty links print a "not defined" message instead of opening anything.
		menu.bundleIdentifier = menu.vkLink = menu.fbLink = "";
		Do("click OnBtnRate", "click OnBtnVk", "click OnBtnFb");
		Assert.Equal(new[] { "Google Play Game Link not defined", "VK Link not defined", "FB Link not defined" }, Printed().TrimEnd().Split('\n'));

		Do("click OnBtnPlay");
		Assert.Equal("shop", Scene());
	}

	[Fact]
	public void ExitSignsOutAndQuitsAfterTheQuitAd() {
		// Quit happens after about 2.5s. It has not happened at 2.44s total and has happened by
		// 2.54s.
		Start("boot", "wait 3.1", "click OnBtnExit", "wait 0.04");
		Assert.Equal("exit", Scene());
		string printed = Printed();
		Assert.Contains("Play Games: signed out", printed);
		Assert.Contains("Unity Ads: video ad", printed);
		Do("wait 2.4");
		Assert.False(Engine.Quit);
		Do("wait 0.1");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void ShopBrowsesBuysAndSelects() {
		Start("shop", "wait 0.04");
		Assert.True(Shown("CupSelected"));
		Assert.False(Shown("Lock"));
		// Prev shows a locked cup priced at 2 games.
		Do("click OnBtnPrevCup");
		Assert.Equal("decal2", Get<Image>("CupSlot").sprite.name);
		Assert.True(Shown("Lock"));
		Assert.Equal("2 games", Text("CupPrice"));
		// Buying without enough money leaves the button shown and stores nothing.
		Do("click OnBtnBuyCup");
		Assert.True(Shown("OnBtnBuyCup"));
		Assert.False(PlayerPrefs.HasKey("decal2open"));

		// Three coins buy it for two, leaving 1, and the cup is unlocked and selected.
		Get<PlayerMoney>("Shop").AddMoney(3);
		Do("click OnBtnBuyCup");
		Assert.Equal("1", Text("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("decal2open"));
		Assert.Equal(2, PlayerPrefs.GetInt("decal"));
		Assert.True(Shown("CupSelected"));
		// Next from decal2 wraps to decal0.
		Do("click OnBtnNextCup");
		Assert.Equal("decal0", Get<Image>("CupSlot").sprite.name);
		Do("click OnBtnSelectCup");
		Assert.Equal(0, PlayerPrefs.GetInt("decal"));

		Do("click OnBtnSelectTables");
		Assert.False(Shown("Cups"));
		// The table costs the last coin, and buying also selects it.
		Do("click OnBtnNextTable", "click OnBtnBuyTable");
		Assert.Equal("0", Text("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("table"));
		Do("click OnBtnPrevTable", "click OnBtnSelectTable");
		Assert.Equal(0, PlayerPrefs.GetInt("table"));
		Do("click OnBtnSelectCups");
		Assert.True(Shown("Cups"));
		Assert.False(Shown("Tables"));
		Do("click OnBtnPlay");
		Assert.Equal("levels", Scene());
	}

	[Fact]
	public void LevelSelectOpensALevelOnlyAfterTheOneBeforeHasARecord() {
		Start("levels", "wait 0.04");
		// The reload makes the level buttons read the new record. The time shows with two
		// decimals, and only Level2 opens.
		Get<Score>("Levels").SaveScore("game1", 3.5f);
		SceneManager.LoadScene("levels");
		Do("wait 0.04");
		Assert.Equal("3.50", Get<Button>("Level1").GetComponentInChildren<Text>().text);
		Assert.True(Get<Button>("Level2").interactable);
		Assert.False(Get<Button>("Level3").interactable);
		Assert.False(Get<Image>("Lock").enabled);

		// A click on a locked level stays on levels.
		Do("click Level3");
		Assert.Equal("levels", Scene());
		Do("click Level2");
		Assert.Equal("game2", Scene());
		Start("levels", "wait 0.04", "click OnBtnBack");
		Assert.Equal("shop", Scene());
	}
}
