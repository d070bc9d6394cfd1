/*
 * Drives the versus menu from start to finish: each test builds the scene with
 * Program.OpenVersusMenu for players 13 and 14, presses buttons by calling the menu's methods,
 * advances the clock with Host.Run, and checks texts, bars, fighter models, the camera and the
 * shared menu and ads state. All of that state is static, so the constructor resets it before each
 * test and the tests never run in parallel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	public MenuTests()
	{
		Host.Reset();
		AdConstants.currentState = AdConstants.States.OnMenu;
	}

	static VersusMenuListener Open(GameMode mode, int level = 0, int enemyIndex = 0, int coins = 0)
	{
		Program.OpenVersusMenu(mode, level, enemyIndex, coins, 13, 14);
		// Single also checks that exactly one versus menu was created.
		return Object.FindObjectsOfType<VersusMenuListener>().Single();
	}

	static GameObject Fighter(int number)
	{
		return GameObject.FindGameObjectWithTag("Player" + number);
	}

	[Theory]
	[InlineData(GameMode.VersusMode, 0, 0, 1, 1000)]
	[InlineData(GameMode.MapMode, 14, 0, 28, 2680)]
	[InlineData(GameMode.MapMode, 15, 0, 5, 2800)]
	[InlineData(GameMode.KnockoutMode, 2, 7, 7, 1900)]
	public void OpensWithTheEnemyAndLifeOfTheMode(GameMode mode, int level, int enemyIndex, int enemy, int enemyLife)
	{
		// With these saved values, the test expects the own bars at 2500/5000 = 0.5 and 1500/2000
		// = 0.75, and the enemy bar at the enemy's life over 5000.
		GameConstants.setHealth(13, 2500);
		GameConstants.setStamina(13, 1500);
		VersusMenuListener menu = Open(mode, level, enemyIndex);
		Assert.Equal(enemy, UFEBridgeScript.instance.enemyIndex);
		Assert.Equal("Fighter " + enemy, menu.player2Name.text);
		Assert.Equal(mode == GameMode.VersusMode ? "VERSUS MENU" : null, menu.instructionText.text);
		Assert.Equal(new[] { enemyLife / 5000f, 0.5f, 0.75f }, new[] { menu.enemyHealth.value, menu.ownhealth.value, menu.ownGauge.value });
		// One second is 30 frames, enough for the third and fourth fighters to be expected at x =
		// -3.5 and 3.5.
		Host.Run(1f);
		// Models are named after their Players index: player 13 gives 13 - 12 = 1, and Player3 is
		// expected to be model 2.
		Assert.Equal(new[] { "1", enemy.ToString(), "2" }, new[] { 1, 2, 3 }.Select(n => Fighter(n).name));
		Assert.Equal(new[] { -3.5f, 3.5f }, new[] { Fighter(3).transform.localPosition.x, Fighter(4).transform.localPosition.x });
		Assert.DoesNotContain(Fighter(4).name, new[] { "1", "2", enemy.ToString() });
	}

	[Theory]
	[InlineData(GameMode.VersusMode, UFEBridgeScript.MenuState.MAIN_MENU, "MainMenu")]
	[InlineData(GameMode.KnockoutMode, UFEBridgeScript.MenuState.KNOCKOUT_MODE_SCREEN, "KnockoutModeScreen")]
	[InlineData(GameMode.MapMode, UFEBridgeScript.MenuState.MAP_MODE_SCREEN, "MapModeScreen")]
	public void BackLeavesThroughTheModesScreen(GameMode mode, UFEBridgeScript.MenuState state, string screen)
	{
		Open(mode, 3).backButtonClicked();
		Assert.Equal(state, UFEBridgeScript.state);
		Assert.Equal(new[] { "Main Camera", "UI", "Header", "UFEBridge", screen },
			Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.name));
	}

	[Fact]
	public void PickingAnEnemyWrapsAtBothEnds()
	{
		// Enemy 28 is the last one, so a step up wraps to 0, rebuilding the enemy as model 0, and
		// a step down returns to 28.
		VersusMenuListener menu = Open(GameMode.KnockoutMode, 0, 28);
		menu.changeEnemyIndexUp();
		Assert.Equal("Fighter 0", menu.player2Name.text);
		Assert.Equal("0", Object.FindObjectsOfType<Animator>().Single(a => a.gameObject.tag == "Player2").name);
		menu.changeEnemyIndexDown();
		Assert.Equal("Fighter 28", menu.player2Name.text);
	}

	[Fact]
	public void BuyingSpendsCoinsOrShowsTheShortfall()
	{
		VersusMenuListener menu = Open(GameMode.VersusMode, 0, 0, 170);
		menu.addPower();
		menu.addHealth();
		// With 170 coins and the default 1000 for both values, the test expects 20 coins, 1100
		// health (a bar of 1100/5000 = 0.22) and 1020 stamina to be left.
		Assert.Equal(new[] { 20, 1100, 1020 }, new[] { GameConstants.getCoins(), GameConstants.getHealth(13), GameConstants.getStamina(13) });
		Assert.Equal("20", Object.FindObjectsOfType<HeaderMenuListener>().Single().coinsText.text);
		Assert.Equal(0.22f, menu.ownhealth.value, 0.0001f);
		menu.addHealth();
		// The frame between purchases matters: CoinsAlertDialog copies the static requiredCoins
		// only at Start, so without it both dialogs would show the later value.
		Host.Run(Time.deltaTime);
		menu.addPower();
		Host.Run(Time.deltaTime);
		// Shortfalls of 30 and 80 with 20 coins left fit a health price of 50 and a power price of
		// 100, which together make the 150 spent.
		Assert.Equal(new[] { "30", "80" }, Object.FindObjectsOfType<CoinsAlertDialog>().Select(d => d.requiredCoinsText.text));
	}

	[Fact]
	public void AFullBarBuysNothing()
	{
		// 5000 and 2000 are the bar maxima, so with both bars full nothing is bought and no dialog
		// opens.
		GameConstants.setHealth(13, 5000);
		GameConstants.setStamina(13, 2000);
		VersusMenuListener menu = Open(GameMode.VersusMode, 0, 0, 500);
		menu.addHealth();
		menu.addPower();
		Assert.Equal(500, GameConstants.getCoins());
		Assert.Empty(Object.FindObjectsOfType<CoinsAlertDialog>());
	}

	[Fact]
	public void NextMatchOpensTheWarmUpAndKeepsTheFighters()
	{
		Open(GameMode.VersusMode).nextMatchButtonClicked();
		Assert.Empty(Object.FindObjectsOfType<VersusMenuListener>());
		Assert.Single(Object.FindObjectsOfType<WarmUpPlayersMenuListener>());
		Assert.All(new[] { 1, 2, 3, 4 }, n => Assert.NotNull(Fighter(n)));
	}

	[Fact]
	public void TheCutsceneShowsEachSideThenStartsTheMatch()
	{
		Open(GameMode.MapMode, 14);
		// Each fighter gets a child named like a head bone; the test expects the camera at the
		// first one and later following the second.
		Transform bone1 = Bone(Fighter(1));
		Transform bone2 = Bone(Fighter(2));
		Object.FindObjectsOfType<VersusMenuListener>().Single().nextMatchButtonClicked();
		Host.Run(Time.deltaTime);
		WarmUpPlayersMenuListener warmUp = Object.FindObjectsOfType<WarmUpPlayersMenuListener>().Single();
		Camera camera = Object.FindObjectsOfType<Camera>().Single();
		CutSceneCamera cutScene = camera.GetComponent<CutSceneCamera>();
		Assert.Equal("used", bone1.name);
		// The bone's world position is the fighter's local position plus the bone's own, which is
		// zero.
		Assert.Equal(bone1.position, camera.transform.localPosition);
		Assert.Equal(new[] { 45f, 0.01f }, new[] { camera.fieldOfView, camera.nearClipPlane });
		Assert.False(UFEBridgeScript.instance.HeaderMenu.activeSelf);
		// FindObjectsOfType skips inactive objects, so only the first player's name text is
		// expected to be visible.
		Assert.Equal(new[] { "Player1Name" }, Object.FindObjectsOfType<UnityEngine.UI.Text>().Select(t => t.name));
		Animator animator3 = Fighter(3).GetComponent<Animator>();
		Assert.Equal(new[] { "Player", "WarmupAnimation", "MC_Controller" }, new[] { warmUp.player1Name.text, animator3.playing, animator3.runtimeAnimatorController.name });
		Assert.InRange(animator3.GetFloat("Blend"), 5f, 11f);
		// Five more seconds, 150 frames, are expected to move the cut-scene to the enemy side.
		Host.Run(5f);
		Assert.Equal(new[] { "Player2Name" }, Object.FindObjectsOfType<UnityEngine.UI.Text>().Select(t => t.name));
		Assert.Equal("Fighter 28", warmUp.player2Name.text);
		Assert.Same(bone2, cutScene.target);
		Assert.Equal("WarmupAnimation", Fighter(4).GetComponent<Animator>().playing);
		Host.Run(5f);
		Assert.Equal(UFEBridgeScript.MenuState.FIGHT, UFEBridgeScript.state);
		// 2680 is the enemy life for map level 14, the same value as in the first theory.
		Assert.Equal(2680, UFE.config.player2Character.lifePoints);
		Assert.False(Object.FindObjectsOfType<AdController>().Single().bannerShown);
		AssertMatchSettings(camera);
	}

	[Fact]
	public void StoryModeOpensItsOpeningScreenInsteadOfAMatch()
	{
		StringWriter log = new StringWriter();
		// UFE.StartStoryModeOpeningScreen only logs, so the console output is captured to see
		// which screen opened.
		Console.SetOut(log);
		Open(GameMode.StoryMode).nextMatchButtonClicked();
		Host.Run(11f);
		Assert.Contains("UFE: story mode opening screen", log.ToString());
		Assert.Equal(UFEBridgeScript.MenuState.VERSUS_MENU, UFEBridgeScript.state);
		AssertMatchSettings(Object.FindObjectsOfType<Camera>().Single());
	}

	static Transform Bone(GameObject fighter)
	{
		Transform bone = new GameObject("mixamorig:HeadTop_End").transform;
		// The new object first joins the scene roots; setting its parent moves it under the
		// fighter.
		bone.parent = fighter.transform;
		return bone;
	}

	/// <summary>
	/// Shared end state of both paths: ads in the playing state, the camera back at field of view
	/// 20 and near clip 10 with following off, and no header among the active roots.
	/// </summary>
	static void AssertMatchSettings(Camera camera)
	{
		Assert.Equal(AdConstants.States.OnPlaying, AdConstants.currentState);
		Assert.Equal(new[] { 20f, 10f }, new[] { camera.fieldOfView, camera.nearClipPlane });
		Assert.False(camera.GetComponent<CutSceneCamera>().enabled);
		Assert.Equal(new[] { "Main Camera", "UI", "UFEBridge" },
			Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.name));
	}
}
