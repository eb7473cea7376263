/*
 * Plays the cup levels by loading scenes and sending drag and click commands. Each cup's position
 * is checked by the name of the slot it is parented to. The counter, timer, saved best time,
 * tutorial and pause screens are checked too. Enter dismisses the tutorial and starts the timer.
 * One run of Pyramid followed by Stacks completes one round of the counter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play {
	/// <summary>
	/// The bottom cups go first, alternating sides, filling O1 to O6 in order.
	/// </summary>
	static readonly string[] Pyramid = { "drag CupL3 O1", "drag CupR3 O2", "drag CupL2 O3", "drag CupR2 O4", "drag CupL1 O5", "drag CupR1 O6" };
	/// <summary>
	/// Cups return top-first to their own stacks. The 0.2s wait lets the round finish before the
	/// counter is read.
	/// </summary>
	static readonly string[] Stacks = { "drag CupR1 R1", "drag CupL1 L1", "drag CupR2 R2", "drag CupL2 L2", "drag CupR3 R3", "drag CupL3 L3", "wait 0.2" };

	static string Parent(string cup) {
		return Engine.Find(cup).transform.parent.name;
	}

	/// <summary>
	/// The 0.04s wait lets the scene start before its buttons are clicked.
	/// </summary>
	void Enter(string scene = "game1") {
		SceneManager.LoadScene(scene);
		Do("wait 0.04", "click OnBtnTutorialOk", "click StartStopTimer");
	}

	[Fact]
	public void EnteringShowsTheStoredDecalAndTableAndTheTutorialForLangZero() {
		Start("levels");
		PlayerPrefs.SetInt("decal", 2);
		PlayerPrefs.SetInt("table", 1);
		Do("click Level1", "wait 0.04");
		Assert.Equal("decal2", Get<Image>("Decal").sprite.name);
		Assert.Equal("table1", Get<Image>("Table").sprite.name);
		Assert.Equal("1/2", Text("Counter"));
		Assert.True(Shown("tutorialGui"));
		Assert.False(Shown("gameGui"));

		// A non-zero lang skips the tutorial and leaves the timer button shown.
		PlayerPrefs.SetInt("lang", 1);
		SceneManager.LoadScene("game1");
		Do("wait 0.04");
		Assert.False(Shown("tutorialGui"));
		Assert.True(Shown("StartStopTimer"));
	}

	[Fact]
	public void CupsGoOntoThePyramidByItsRulesAndBackIntoTheStacks() {
		Start("game1");
		Enter();
		Assert.Equal("Stop", Text("Text"));
		Assert.False(Shown("LeftPanel") || Shown("RightPanel"));

		// O4 is refused for the first cup and O1 is accepted. The occupied O1 sends CupR3 back to
		// R3, and CupL3 cannot move on from O1 to O2.
		Do("drag CupL3 O4", "drag CupL3 O1", "drag CupR3 O1", "drag CupL3 O2");
		Assert.Equal("O1", Parent("CupL3"));
		Assert.Equal("R3", Parent("CupR3"));
		Assert.True(Shown("LeftPanel") && !Shown("RightPanel"));
		// A yellow CupR3 is refused at O2, so the drop depends on colour. Green is restored before
		// the rest of the pyramid.
		Get<Cup>("CupR3").cupColor = CupColor.yellow;
		Do("drag CupR3 O2");
		Assert.Equal("R3", Parent("CupR3"));
		Get<Cup>("CupR3").cupColor = CupColor.green;

		Do(Pyramid[1..]);
		Assert.Equal("O6", Parent("CupR1"));
		// Once the pyramid is full, drags onto R slots leave the cups where they are.
		Do("drag CupR2 R1", "drag CupR1 R2");
		Assert.Equal("O4", Parent("CupR2"));
		Assert.Equal("O6", Parent("CupR1"));
		Do(Stacks);
		Assert.Equal("2/2", Text("Counter"));
		Assert.Equal("L3", Parent("CupL3"));
		// The second round shows the cups with the blue sprite.
		Assert.Equal("blue cup", Get<Image>("CupL3").sprite.name);
	}

	[Fact]
	public void ACupDroppedBackDuringTheUpstackUndoesThatStep() {
		Start("game1");
		Enter();
		// Dropping a cup back onto its own stack returns it and frees its pyramid slot.
		Do("drag CupL3 O1", "drag CupL3 L3", "drag CupL3 O1", "drag CupR3 O2", "drag CupL2 O3", "drag CupL2 L2");
		Assert.Equal("L2", Parent("CupL2"));
		Do(Pyramid[2..]);
		Do(Stacks);
		Assert.Equal("2/2", Text("Counter"));
		// A cup moved across into the other stack fills both counters again, and the next drop back
		// undoes a step with nothing left to undo.
		Do("drag CupL3 O1", "drag CupR3 L3", "drag CupL3 R3");
		Assert.DoesNotContain("Exception", Printed());
	}

	[Fact]
	public void FinishingBothLevelsWinsAndKeepsTheBestTime() {
		Start("boot", "wait 3.1");
		Enter();
		// Stopping before the levels are done prints a "Not all" message.
		Do("click StartStopTimer");
		Assert.Contains("Not all", Printed());
		Do(Pyramid);
		Do(Stacks);
		Do(Pyramid);
		Do(Stacks);
		Do("click StartStopTimer");
		string time = Text("WinTime");
		Assert.Equal(time, Text("Timer"));
		Assert.True(Shown("newHighscoreLbl"));
		// The stored best time matches the shown time to two decimals.
		Assert.Equal(float.Parse(time), Get<Score>("Main").LoadScore("game1"), 2);
		string printed = Printed();
		// The score is reported as the time times 100, cast to long.
		Assert.Contains($"Play Games: score {(long)(Get<Score>("Main").LoadScore("game1") * 100f)} reported to {Utilities.leaderboard1}", printed);
		Assert.Contains("Chartboost: interstitial at Default", printed);
		Assert.Equal(1, PlayerPrefs.GetInt("money"));

		// The extra one-second wait makes this run slower, so there is no new record and no
		// report.
		Do("click OnBtnRestart", "wait 0.04", "click StartStopTimer", "wait 1");
		Do(Pyramid);
		Do(Stacks);
		Do(Pyramid);
		Do(Stacks);
		Do("click StartStopTimer");
		Assert.False(Shown("newHighscoreLbl"));
		Assert.Equal(float.Parse(time), Get<Score>("Main").LoadScore("game1"), 2);
		Assert.DoesNotContain("Play Games: score", Printed());

		SceneManager.LoadScene("levels");
		Do("wait 0.04");
		// The Level1 button shows the best time.
		Assert.Equal(time, Get<Button>("Level1").GetComponentInChildren<Text>().text);
		Do("click Level2");
		Assert.Equal("game2", Scene());
		SceneManager.LoadScene("shop");
		Do("wait 0.04", "click OnBtnNextCup", "click OnBtnBuyCup");
		// Buying spends the single coin that was won.
		Assert.Equal("0", Text("Money"));
	}

	[Fact]
	public void PauseStopsTheTimerAndShowsItsAd() {
		Start("boot", "wait 3.1");
		Enter();
		Printed();
		Do("click OnBtnPause");
		string time = Text("Timer");
		Do("wait 1");
		Assert.Equal(time, Text("Timer"));
		// Pausing freezes the timer by setting timeScale to 0.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("pauseGui"));
		Assert.Contains("Chartboost: interstitial at Default", Printed());
		Do("click OnBtnContinue");
		Assert.False(Shown("pauseGui"));
		Assert.NotEqual(time, Text("Timer"));

		Do("click OnBtnPause", "click OnBtnRestart", "wait 0.04");
		// Restart and Menu both put timeScale back to 1.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("0.00", Text("Timer"));
		Do("click OnBtnTutorialOk", "click OnBtnPause", "click OnBtnMenu");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("menu", Scene());
	}
}
