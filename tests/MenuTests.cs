/*
 * Drives the main menu scene: StartMenu saves any progress first, loads the scene, runs one second
 * and finds the menu. Tap sends a button message by name and then runs 1.5 seconds so the panel
 * tweens finish, while tests that must act during a move call SendMessage directly. Shown treats a
 * panel as on screen when it sits at the first point of its tween path.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The main menu, on the example's "menu" scene.
public class MenuTests : EngineTest
{
	MainMenu menu;

	void StartMenu(bool launchedBefore = true)
	{
		// Without this key the launch counts as the first one, and Play goes straight to level
		// one.
		if (launchedBefore)
			PlayerPrefs.SetInt("Launched", 1);
		Application.LoadLevel("menu");
		Engine.Run(1);
		menu = Object.FindObjectOfType<MainMenu>();
	}

	void Tap(string message, object value = null)
	{
		menu.SendMessage(message, value);
		Engine.Run(1.5f);
	}

	static bool Shown(AnimateTweenUsingPositionArray panel)
	{
		// The 0.01 tolerance absorbs float error at the tween's end point.
		return Vector3.Distance(panel.transform.position, panel.positions[0]) < 0.01f;
	}

	[Fact]
	public void StartSetsTheMenuUpFromTheSavedProgress()
	{
		// XP 150 gives level 2 with the bar half full (50 of the 100 points a level takes), and
		// energy 4 of 10 gives a bar scale of 0.4.
		PlayerPrefs.SetInt("XPPoints", 150);
		PlayerPrefs.SetInt("Energy", 4);
		PlayerPrefs.SetInt("Coins", 7);
		string log = Log(() => StartMenu());
		Assert.True(PreferenceManager.isLevelUnlocked(1));
		Assert.True(PreferenceManager.isItemBought(1));
		Assert.Equal(1, PreferenceManager.getItemEquipped());
		Assert.Equal(0.4f, menu.mEnergyBar.bar.localScale.x, 3);
		Assert.Equal("7", menu.coinCurrency.text);
		Assert.Equal("2", menu.levelNumber.text);
		Assert.Equal(0.5f, menu.levelBar.localScale.x, 3);
		Assert.Contains("Design event: MainMenuScreen", log);
		Assert.Contains("InAppHandler initialised", log);
		Assert.Contains("Upsight content request: main_menu", log);
		Assert.Equal(Constants.Android_Scene.MENU, Constants.Current_Scene);
	}

	[Fact]
	public void StartKeepsTheEquippedItem()
	{
		PreferenceManager.setItemEquipped(3);
		StartMenu();
		Assert.Equal(3, PreferenceManager.getItemEquipped());
	}

	[Fact]
	public void PlayOnTheFirstLaunchLoadsLevelOne()
	{
		StartMenu(false);
		Tap("OnPlayButtonPressed");
		// The extra two seconds give the scene load time to happen after the tap.
		Engine.Run(2);
		Assert.Equal("office environment", Application.loadedLevelName);
		Assert.Equal(1, Constants.Selected_Level);
		Assert.False(PreferenceManager.isFirstLaunch());
	}

	[Fact]
	public void PlayLaterOpensTheLevelsView()
	{
		StartMenu();
		Tap("OnPlayButtonPressed");
		Assert.Equal(MainMenu.View.LEVELS, menu.currentView);
		Assert.True(Shown(menu.LevelsMain) && Shown(menu.BackButton));
		Assert.False(menu.PlayButton.activeSelf);
		// Level 1 is unlocked and level 2 is locked on fresh progress.
		Assert.False(menu.levels.lockIcons[0].activeSelf);
		Assert.True(menu.levels.lockIcons[1].activeSelf);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void ALevelSpendsEnergyAndLoadsAfterTheFade()
	{
		StartMenu();
		Tap("OnPlayButtonPressed");
		// Choosing level 1 spends one energy at once, 10 to 9; the scene only changes after the
		// fade, one second after the panel has moved off.
		menu.levels.SendMessage("OnLevelPressed", 1);
		Assert.Equal(9, EnergyManager.EnergyValue);
		Engine.Run(1.6f);
		Assert.False(Shown(menu.LevelsMain));
		Assert.Equal(5, menu.player.transform.position.z);
		Assert.False(menu.player.GetComponentInChildren<EnterExitDoor>().overrideMovement);
		Assert.Equal(1, menu.fadeOverlay.overlayColor.a, 3);
		Assert.Equal("menu", Application.loadedLevelName);
		Engine.Run(1);
		Assert.Equal("office environment", Application.loadedLevelName);
		Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
	}

	[Fact]
	public void WithoutEnergyTheEnergyPanelOpensAndALockedLevelDoesNothing()
	{
		StartMenu();
		// A locked level spends nothing and opens no panel; with energy at 0 an unlocked level
		// opens the energy panel instead.
		menu.levels.SendMessage("OnLevelPressed", 2);
		Engine.Run(3);
		Assert.Equal(10, EnergyManager.EnergyValue);
		Assert.False(Shown(menu.Energy));
		PlayerPrefs.SetInt("Energy", 0);
		menu.levels.SendMessage("OnLevelPressed", 1);
		Engine.Run(3);
		Assert.True(Shown(menu.Energy));
		Assert.Equal(0, EnergyManager.EnergyValue);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void StoreScrollsToTheEquippedItemAndBackPlaysTheAttack()
	{
		StartMenu();
		PreferenceManager.setItemEquipped(4);
		Tap("onStorePressed");
		// With item 4 equipped the store list scrolls to 0.3.
		Assert.Equal(0.3f, menu.StoreScreen.GetComponentInChildren<tk2dUIScrollableArea>().Value, 3);
		Assert.False(menu.StorePrefab.GetComponent<NewStoreScript>().lockIcons[0].activeSelf);
		Assert.True(menu.StorePrefab.GetComponent<NewStoreScript>().lockIcons[1].activeSelf);
		Assert.Equal(MainMenu.View.STORE, menu.currentView);
		// Leaving the store plays the attack animation, which ends within 1.1 seconds.
		menu.OnBackButtonPressed();
		Assert.Equal(MainMenu.View.START, menu.currentView);
		Assert.True(menu.playerAnim.GetBool("Attacking"));
		Engine.Run(1.1f);
		Assert.False(menu.playerAnim.GetBool("Attacking"));
	}

	[Fact]
	public void BackClosesTheIapScreenThenTheEnergyPanelThenTheViewThenQuits()
	{
		StartMenu();
		// Back steps out one layer at a time: IAP screen, energy panel, levels view, and only from
		// the start view does it quit.
		Tap("OnPlayButtonPressed");
		Tap("OnEnergyPressed");
		Tap("OnAdCoinsPressed");
		Tap("OnBackButtonPressed");
		Assert.False(menu.isIAPView);
		Assert.True(Shown(menu.Energy));
		Tap("OnBackButtonPressed");
		Assert.False(Shown(menu.Energy));
		Assert.Equal(MainMenu.View.LEVELS, menu.currentView);
		Tap("OnBackButtonPressed");
		Assert.Equal(MainMenu.View.START, menu.currentView);
		Assert.False(Application.quit);
		Tap("OnBackButtonPressed");
		Assert.True(Application.quit);
	}

	[Fact]
	public void EnergyPanelOffersARefillOnlyBelowFull()
	{
		StartMenu();
		Tap("OnEnergyPressed");
		Assert.True(Shown(menu.Energy));
		// At full energy the refill button is hidden and the text says so.
		Assert.False(menu.energyFillButton.activeSelf);
		Assert.Equal("YOUR ENERGY IS CURRENTLY FULL", menu.energyFillText.text);
		PlayerPrefs.SetInt("Energy", 3);
		Tap("OnEnergyPressed");
		Assert.True(menu.energyFillButton.activeSelf);
	}

	[Fact]
	public void RefillTakesTenCoinsOrOpensTheInAppPanel()
	{
		StartMenu();
		// A refill costs 10 coins: 15 leaves 5 and fills energy to 10 (bar 1); the second try,
		// with only 5 coins, keeps energy at 3 and opens the in-app panel.
		PlayerPrefs.SetInt("Energy", 3);
		PlayerPrefs.SetInt("Coins", 15);
		Tap("OnEnergyRefillPressed");
		Assert.Equal(10, EnergyManager.EnergyValue);
		Assert.Equal("5", menu.coinCurrency.text);
		Assert.Equal(1, menu.energyRefillSound.playCount);
		Assert.Equal(1, menu.mEnergyBar.bar.localScale.x, 3);
		PlayerPrefs.SetInt("Energy", 3);
		Tap("OnEnergyRefillPressed");
		Assert.Equal(3, EnergyManager.EnergyValue);
		Assert.True(menu.StorePrefab.GetComponent<NewStoreScript>().inAppPanel.activeSelf);
	}

	[Fact]
	public void IapScreenHoldsInputWhileItMovesAndPurchasesReachTheMenu()
	{
		StartMenu();
		menu.SendMessage("OnAdCoinsPressed");
		// Back pressed while the IAP screen is still moving in is ignored; once it has arrived,
		// back closes it.
		menu.OnBackButtonPressed();
		Assert.True(menu.isIAPView);
		Engine.Run(1);
		Assert.True(Shown(menu.IAPScreen));
		menu.OnBackButtonPressed();
		Assert.False(menu.isIAPView);

		// The saved cash is set before the purchase callback, and the label then reads 50.
		PlayerPrefs.SetInt("Cash", 50);
		InAppHandler.CashPurchased(50);
		Assert.Equal("50", menu.cashCurrency.text);
		AdManager.loadBanner();
		// Removing ads hides the banner loaded just before.
		string log = Log(() => InAppHandler.AdStatusRecieved(true));
		Assert.True(PreferenceManager.AdsRemoved);
		Assert.Contains("Banner hidden", log);
	}

	[Fact]
	public void LevelUpScreenShowsTheLevel()
	{
		StartMenu();
		Tap("ShowLevelUpScreen", 2);
		Assert.Equal("2", menu.levelUpScreenVal.text);
		Assert.True(Shown(menu.LevelUp));
		Assert.Equal(1, menu.levelUpSound.playCount);
		Tap("OnLevelUpContinuePressed");
		Assert.False(Shown(menu.LevelUp));
	}

	[Theory]
	[InlineData(100, false, true)]
	[InlineData(200, false, false)]
	[InlineData(400, true, false)]
	public void RatingIsAskedOnlyAtLevelsTwoAndFiveUntilAnswered(int points, bool rated, bool asked)
	{
		PlayerPrefs.SetInt("XPPoints", points);
		PreferenceManager.HasRatedUs = rated;
		StartMenu();
		Tap("OnLevelUpContinuePressed");
		Assert.Equal(asked, Shown(menu.RateUs));
	}

	[Fact]
	public void RatingAnswersAreKeptButLaterIsNot()
	{
		StartMenu();
		// Later leaves the app unrated, No counts as answered, and Yes opens the store listing.
		Tap("RateUsLATER");
		Assert.False(PreferenceManager.HasRatedUs);
		Tap("RateUsNO");
		Assert.True(PreferenceManager.HasRatedUs);
		string log = Log(() => Tap("RateUsYES"));
		Assert.Contains("OpenURL market://details", log);
	}

	[Fact]
	public void MoreGamesSendsItsPlacement()
	{
		StartMenu();
		Assert.Contains("Upsight content request: more_games", Log(() => Tap("OnMoreGamePressed")));
	}
}
