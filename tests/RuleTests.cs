/*
 * Tests game rules by seeding PlayerPrefs keys and static fields, then driving the game through
 * the inherited GameTest helpers (Do, Drive, Park, Menu, Get, Active, Count). The tests cover
 * cash, level and star unlocking, the free-cash timer, lucky-level offers, the parking timer, the
 * controls choice, the remove-ads popup and music. The assertions check returned values, on-screen
 * text, component state and the log strings that Do returns.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void CashAddsUpAndIsClampedAtZero()
	{
		Constants.SetTotalCash(50);
		Constants.SetTotalCash(25);
		Assert.Equal(75, Constants.GetTotalCash());
		// Consuming 100 from 75 leaves 0, not -25.
		Constants.ConsumeTotalCash(100);
		Assert.Equal(0, Constants.GetTotalCash());
	}

	[Fact]
	public void OnlyTheHighestUnlockedLevelUnlocksTheNextUpToTen()
	{
		// The saved unlock count is 3, so finishing level 2 leaves it at 3, finishing level 3
		// raises it to 4, and at 10 it stays capped.
		PlayerPrefs.SetInt("MissionMode_1", 3);
		UIController.SelectedLevel = 2;
		LevelSelection.SetTotalUnlockLevels();
		Assert.Equal(3, LevelSelection.GetTotalUnlockLevels());
		UIController.SelectedLevel = 3;
		LevelSelection.SetTotalUnlockLevels();
		Assert.Equal(4, LevelSelection.GetTotalUnlockLevels());
		PlayerPrefs.SetInt("MissionMode_1", 10);
		UIController.SelectedLevel = 10;
		LevelSelection.SetTotalUnlockLevels();
		Assert.Equal(10, LevelSelection.GetTotalUnlockLevels());
	}

	[Fact]
	public void SavedStarsOnlyGoUpToThree()
	{
		PlayerPrefs.SetInt("MissionModeStars_1_1", 2);
		UIController.LevelStar = 1;
		LevelSelection.SetTotalStarsInEachLevel(1);
		Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(1));
		// The earlier call with 1 did not lower the saved 2, while passing 3 raises it to 3.
		UIController.LevelStar = 3;
		LevelSelection.SetTotalStarsInEachLevel(3);
		Assert.Equal(3, LevelSelection.GetTotalStarsInEachLevel(1));
	}

	[Fact]
	public void FreeCashSubtractsTheTimeAway()
	{
		// An 1800-second timer with 600 seconds away leaves 1200 seconds (20 minutes), which shows
		// as 19m 5x once a second has passed.
		PlayerPrefs.SetFloat("RewardTimer", 1800);
		PlayerPrefs.SetString("LastGameTime", DateTime.Now.AddSeconds(-600).ToBinary().ToString());
		Menu();
		Do("tap FreeCash", "wait 0.1");
		Assert.StartsWith("Collect In:\n00h 19m 5", Get<Text>("FreeCashTime").text);
		Do("tap FreeCashClose", "wait 0.1");
		// This time the 1300 seconds away is past what was left on the timer, so the popup offers
		// Collect.
		PlayerPrefs.SetString("LastGameTime", DateTime.Now.AddSeconds(-1300).ToBinary().ToString());
		Do("tap FreeCash", "wait 0.1");
		Assert.StartsWith("Collect!", Get<Text>("FreeCashTime").text);
		// Collecting restarts the full 30-minute timer, which shows as 29m 5x after reloading the
		// menu.
		Do("tap Collect");
		Engine.Load("MainMenu");
		Do("tap FreeCash", "wait 0.1");
		Assert.StartsWith("Collect In:\n00h 29m 5", Get<Text>("FreeCashTime").text);
	}

	[Fact]
	public void ClaimedLuckyLevelIsNotOfferedAgain()
	{
		// Once lucky offer 0 is claimed, the bonus panel shows level 5 and its button is disabled.
		PlayerPrefs.SetInt("luckyLevelStatus0", 1);
		Drive(level: 2);
		Park();
		Assert.Equal("on Level: 5", Get<Text>("BonusLevel").text);
		Assert.False(Get<Button>("Bonus").interactable);
	}

	[Fact]
	public void ParkingTimerKeepsProgressUntilAllWheelsLeave()
	{
		Drive();
		Parking bay = Get<Parking>("ParkingBay");
		Do("enter ParkingBay Wheel_FL", "enter ParkingBay Wheel_FR", "enter ParkingBay Wheel_BL", "enter ParkingBay Wheel_BR", "wait 0.5");
		// Lifting one wheel plays the wrong-parking sound once and freezes the fill amount instead
		// of resetting it.
		Assert.Contains("[sound] wrongParking once", Do("exit ParkingBay Wheel_FL"));
		float progress = bay.timerImg.fillAmount;
		Do("wait 0.5");
		Assert.InRange(progress, 0.1f, 0.9f);
		Assert.Equal(progress, bay.timerImg.fillAmount);
		// Only after all four wheels leave does the bay reset to an empty fill, blue and the
		// bay_empty material.
		Do("exit ParkingBay Wheel_FR", "exit ParkingBay Wheel_BL", "exit ParkingBay Wheel_BR");
		Assert.Equal(0, bay.timerImg.fillAmount);
		Assert.Equal(Color.blue, bay.timerImg.color);
		Assert.Equal("bay_empty", bay.rend.material.name);
	}

	[Fact]
	public void ButtonsChosenInTheMenuShowInTheGame()
	{
		Menu();
		Do("tap Controls", "tap ButtonsControl");
		Drive();
		Assert.True(Active("Left") && Active("Right") && !Active("SteeringWheel"));
	}

	[Fact]
	public void RemoveAdsPopUpOnceAfterAnEvenLevel()
	{
		Drive(level: 2);
		// Going home after even level 2 calls the remove-ads popup exactly once.
		Assert.Equal(1, Count(Do("tap PauseBtn", "wait 0.3", "tap Home", "wait 0.2"), "ShowRemoveAdsPopUp"));
		Assert.False(BaseUI.show);
	}

	[Fact]
	public void MusicStaysOffWhileMusicIsOff()
	{
		PlayerPrefs.SetInt("music", 1);
		Assert.DoesNotContain("[sound]", Do("wait 0.1", "tap TapToStart", "wait 0.2"));
		Assert.False(Get<AudioSource>("SoundController").isPlaying);
	}
}
