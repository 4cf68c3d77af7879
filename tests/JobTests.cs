/*
 * Plays each job of the game through GameTest's helpers, which turn taps, waits, sends, trigger
 * enters, hits, drags and axis values into Program.Do commands. Each test then checks the live
 * objects, the printed log lines, UI text and PlayerPrefs. Every test starts at the splash with
 * cleared prefs. So any progress, cash or control choice a test needs is written to PlayerPrefs
 * before Menu or Drive. Several tests check a state just before and just after a delay to pin its
 * timing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in the list of jobs, in its order.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void Splash()
	{
		// The first 0.1 s of the splash starts the menu music. After the tap, the loading text
		// shows without the logo, and a further 0.1 s reaches MainMenu.
		Assert.Contains("[sound] menuMusic", Do("wait 0.1"));
		Do("tap TapToStart");
		string splash = Show();
		Assert.Contains("LoadingText: text \"Loading...\"", splash);
		Assert.DoesNotContain("Logo", splash);
		Do("wait 0.1");
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void ScreenFade()
	{
		Image fader = Get<Image>("ScreenFader");
		Do("send ScreenFader FadeIn", "wait 0.2");
		// Alpha is checked mid-fade after 0.2 s and full after a further second. The second round
		// starts FadeIn while FadeOut is under way and still expects full alpha, so the newer fade
		// must win over the one it interrupts.
		Assert.InRange(fader.color.a, 0.1f, 0.9f);
		Assert.Contains("ScreenFader: image fader fill 1 alpha 0.", Show());
		Do("wait 1");
		Assert.True(fader.color.a >= 1);
		Do("send ScreenFader FadeOut", "wait 0.2", "send ScreenFader FadeIn", "wait 1");
		Assert.True(fader.color.a >= 1);
		Do("send ScreenFader FadeOut", "wait 1");
		Assert.True(fader.color.a <= 0);
	}

	[Fact]
	public void MenuShowsCashAndScore()
	{
		PlayerPrefs.SetInt("TotalCash", 120);
		PlayerPrefs.SetInt("TotalScore", 300);
		Menu();
		Assert.Contains("TotalScore: text \"300\"", Show());
		Constants.SetTotalCash(5);
		Do("wait 0.1");
		// Cash was 120, so the expected 125 shows that SetTotalCash adds its argument to the total
		// rather than replacing it.
		Assert.Equal("125", Get<Text>("TotalCash").text);
		AudioSource music = Get<AudioSource>("SoundController");
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("menuMusic", music.clip.name);
		Assert.Equal("", Get<Text>("UnlockAllPrice").text);
	}

	[Fact]
	public void MissionModeRedrawsTheLevelGrid()
	{
		PlayerPrefs.SetInt("MissionMode_2", 4);
		PlayerPrefs.SetInt("MissionModeStars_2_2", 2);
		Menu();
		// Progress 4 in mode 2 leaves levels 1 to 4 open and level 5 locked. Two stars in level 2
		// draw Level2Star2 but not Level2Star3, and the open levels' images run a, b, c, then a
		// again. Opening a mode slides Mode1 to x = -600.
		Assert.Contains("Level5 is locked", Do("tap Mode2", "wait 1", "tap Level5"));
		Assert.Equal(-600, Get<Transform>("Mode1").localPosition.x);
		string grid = Show("LevelPanel");
		foreach (string drawn in new[] { "Level1: image level_a", "Level2: image level_b", "Level3: image level_c", "Level4: image level_a", "Level5: image level_locked fill 1, button locked", "Level2Star2" })
			Assert.Contains(drawn, grid);
		Assert.DoesNotContain("Level2Star3", grid);
		Do("tap Mode3");
		// Mode 3 had no saved progress, so tapping it stores 1 and its Level2 is drawn locked.
		Assert.Equal(1, PlayerPrefs.GetInt("MissionMode_3"));
		Assert.Contains("Level2: image level_locked", Show("LevelPanel"));
	}

	[Fact]
	public void LevelPickAndBack()
	{
		PlayerPrefs.SetInt("MissionMode_1", 2);
		Menu();
		Do("tap Mode1", "wait 1", "tap Level2");
		Assert.True(Active("Objective3") && Active("Play"));
		Assert.Equal(2, UIController.SelectedLevel);
		// y is set to 7 first, so the next check shows that going back sets only x, to 440, and
		// keeps the other coordinates.
		Get<Transform>("LevelPanel").localPosition = new Vector3(0, 7, 0);
		Do("tap LevelBack");
		Assert.Equal(new Vector3(440, 7, 0), Get<Transform>("LevelPanel").localPosition);
		Assert.False(Active("Play"));
		Assert.True(Active("Objective1"));
		// Objective1 shows at once on going back and is hidden within the next second, by which
		// time Mode1 is back at x = 0.
		Do("wait 1");
		Assert.False(Active("Objective1"));
		Assert.Equal(0, Get<Transform>("Mode1").localPosition.x);
	}

	[Fact]
	public void LoadingFillsThenContinueLoadsGamePlay()
	{
		Menu();
		Do("tap Mode1", "tap Level1", "tap Play", "wait 1");
		Assert.Contains("LevelNo: text \"level # 1\"", Show("LoadingPanel"));
		// One second into loading the bar is about 60% full (0.55 to 0.65) with Continue still
		// hidden; by two seconds the bar itself is gone.
		Assert.InRange(Get<Image>("ProgressFill").fillAmount, 0.55f, 0.65f);
		Assert.False(Active("Continue"));
		Do("wait 1");
		Assert.False(Active("ProgressBar"));
		Do("tap Continue");
		// Continue does not switch scenes at once: the scene is still MainMenu right after the tap
		// and GamePlay after 0.15 s.
		Assert.Equal("MainMenu", Engine.SceneName);
		Do("wait 0.15");
		Assert.Equal("GamePlay", Engine.SceneName);
	}

	[Fact]
	public void FreeCashCollectsThenCountsDown()
	{
		Menu();
		Do("tap FreeCash", "tap FreeCash");
		// Two taps on FreeCash must still give a single popup.
		Assert.Single(Engine.Objects, g => g.name == "FreeCashPopUp(Clone)");
		Assert.Equal("Collect!\n100 Cash", Get<Text>("FreeCashTime").text);
		Do("tap Collect", "wait 0.5");
		Assert.Equal(100, Constants.GetTotalCash());
		Assert.True(Active("TimerRewardPanel_No_Timer"));
		// Collect adds 100 cash and starts the wait, whose label reads 29m 59s half a second
		// later. The RewardTimer of 1798 to 1799.9 seconds checked at the end fits that count-down
		// after the 0.6 s of waits so far.
		Assert.Equal("Collect In:\n00h 29m 59s", Get<Text>("FreeCashTime").text);
		Do("tap TimerRewardPanel_No_Timer_Ok", "tap Collect");
		// A second Collect while the wait runs opens the timer-running panel and adds no cash.
		Assert.True(Active("TimerRewardPanel_timer_running"));
		Assert.Equal(100, Constants.GetTotalCash());
		Assert.Contains("ShowUnityAds_RewardedVideo", Do("tap Video"));
		Do("tap FreeCashClose", "wait 0.1");
		Assert.False(Active("FreeCashPopUp(Clone)"));
		Assert.InRange(PlayerPrefs.GetFloat("RewardTimer"), 1798, 1799.9f);
	}

	[Fact]
	public void StorePacksGoToBilling()
	{
		Menu();
		Do("tap Store", "tap Store", "wait 0.1");
		Assert.Single(Engine.Objects, g => g.name == "StorePopUp(Clone)");
		string prices = Show();
		Assert.Contains("Price1: text \"3.99$\"", prices);
		Assert.Contains("Price3: text \"7.99$\"", prices);
		// Without purchasesPaid the pack is logged as unpaid and adds nothing. With it set, the
		// three packs together add 2300.
		Assert.Contains("gp_1: unpaid", Do("tap Pack1"));
		Assert.Equal(0, Constants.GetTotalCash());
		IntegrationManager.purchasesPaid = true;
		Do("tap Pack1", "tap Pack2", "tap Pack3");
		Assert.Equal(2300, Constants.GetTotalCash());
		Do("tap StoreBack", "wait 0.1");
		Assert.False(Active("StorePopUp(Clone)"));
	}

	[Fact]
	public void UnlockAllAndRemoveAds()
	{
		Menu();
		Do("tap UnlockAll", "tap RemoveAds");
		// Neither key exists until purchasesPaid is set. After that, Unlock_All is stored as the
		// int 1 and RemoveAds as the string "true", and the reloaded menu draws mode 1's Level10
		// open with its button.
		Assert.False(PlayerPrefs.HasKey("Unlock_All") || PlayerPrefs.HasKey("RemoveAds"));
		IntegrationManager.purchasesPaid = true;
		Do("tap UnlockAll", "tap RemoveAds");
		Assert.Equal(1, PlayerPrefs.GetInt("Unlock_All"));
		Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
		SceneManager.LoadScene("MainMenu");
		Do("wait 0.1", "tap Mode1");
		Assert.Contains("Level10: image level_a fill 1, button", Show("LevelPanel"));
	}

	[Fact]
	public void OptionsMusicSoundAndControls()
	{
		Menu();
		Do("tap Settings");
		Assert.Contains("[sound] stop", Do("tap Music"));
		AudioSource music = Get<AudioSource>("SoundController");
		// Music and Sound store 1 for off and 0 for on. Music stops the track and stores 1, then
		// plays it again and stores 0. Once Sound is tapped (stored 1), TiltCheckbox gives no
		// click, while ButtonsCheckbox did before.
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.False(music.isPlaying);
		Assert.Contains("Music: image off", Show("OptionsPanel"));
		Do("tap Music");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.True(music.isPlaying);
		Assert.Contains("buttonClick once", Do("tap ButtonsCheckbox"));
		Assert.Equal("buttons", Constants.GetVehicleControl());
		Do("tap Sound");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.DoesNotContain("buttonClick", Do("tap TiltCheckbox"));
		Assert.Equal("tilt", Constants.GetVehicleControl());
		Assert.Contains("TiltCheckbox: image checked", Show("OptionsPanel"));
	}

	[Fact]
	public void ControlsPanelSavesTheChoice()
	{
		Menu();
		Do("tap Controls", "tap ButtonsControl");
		// Choosing a layout in the Controls panel saves it and closes the panel.
		Assert.Equal("buttons", Constants.GetVehicleControl());
		Assert.False(Active("ControlsPanel"));
	}

	[Fact]
	public void GarageConfirmsOrWarns()
	{
		PlayerPrefs.SetInt("TotalCash", 150);
		Menu();
		Do("tap Garage", "tap BuyColor3");
		Assert.Contains("PurchaseMessage: text \"Not Enough Gold", Show("PurchasePopUp"));
		Do("tap BuyStore");
		Assert.True(Active("GarageStore"));
		Do("tap StoreBack", "tap BuyBack", "tap BuyColor2");
		Assert.Contains("PurchaseTitle: text \"Confirmation\"", Show("PurchasePopUp"));
		Do("tap BuyYes");
		// From 150, colour 3 is refused as too dear, and colour 2 leaves 50, so it costs 100 and
		// selects colour index 1.
		Assert.Equal(50, Constants.GetTotalCash());
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicleColor"));
		Constants.SetTotalCash(500);
		Do("tap BuyVehicle2", "tap BuyNo");
		Assert.False(Active("PurchasePopUp"));
		Do("tap BuyVehicle2", "tap BuyYes");
		// SetTotalCash(500) adds, giving 550, and vehicle 2 brings it back to 50, so it costs 500
		// and is stored as Vehicle_1. The earlier BuyNo closed the popup without buying, and the
		// car loaded later wears the bought blue body.
		Assert.Equal(50, Constants.GetTotalCash());
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle_1"));
		Do("tap GarageBack", "tap Mode1", "tap Level1", "tap Play", "wait 2", "tap Continue", "wait 0.15");
		Assert.Contains("VehicleBody: material van_body/car_blue", Show("Car(Clone)"));
	}

	[Fact]
	public void ShowroomCarTurns()
	{
		Menu();
		Do("tap Garage");
		Transform car = Get<Transform>("ShowroomCar");
		float y = car.localEulerAngles.y;
		Do("wait 1");
		// Left alone, the showroom car turns by about -0.2 degrees of y in a second. A drag of 50
		// during one frame then adds about -1.35.
		Assert.InRange(car.localEulerAngles.y - y, -0.25f, -0.15f);
		y = car.localEulerAngles.y;
		Do("drag 50");
		Assert.InRange(car.localEulerAngles.y - y, -1.4f, -1.3f);
	}

	[Fact]
	public void StickerButtonPutsItsMaterialOnEverySticker()
	{
		Menu();
		Do("tap Garage", "tap Sticker2");
		string car = Show("ShowroomCar");
		Assert.Contains("StickerLeft: material sticker_stripes", car);
		// Both sticker slots take the chosen sticker's material.
		Assert.Contains("StickerRight: material sticker_stripes", car);
	}

	[Fact]
	public void ExitAsksThenQuits()
	{
		Menu();
		Assert.Contains("OnExitScreen", Do("tap Exit"));
		Do("tap No");
		Assert.False(Active("QuitPanel"));
		Do("tap Exit", "tap Yes");
		// Exit logs OnExitScreen and opens the quit panel. No closes it, and Yes leaves
		// Engine.QuitRequested set.
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void MenuButtonsClickAndOpen()
	{
		Menu();
		string said = Do("tap MoreGames", "tap DailyBonus", "tap RateUs");
		// Only two of the three taps play the click, and a store page is logged as opened.
		Assert.Equal(2, Count(said, "[sound] buttonClick once"));
		Assert.True(Active("MoreGamesPanel"));
		Assert.Contains("[open url] https://play.google.com/store/apps/details?id=com.example.carparking", said);
		Assert.Contains("buttonClick", Do("tap Settings"));
	}

	[Fact]
	public void MessagePopUp()
	{
		Menu();
		Do("send MessagePopUp InitPopUp Saved Progress OK none");
		// InitPopUp's first three words appear in order as title, text and button label. Carriage
		// returns are stripped so the line breaks compare alike on every platform.
		Assert.Contains("MessageTitle: text \"Saved\"\n  MessageText: text \"Progress\"\n  MessageButton: text \"OK\"", Show().Replace("\r", ""));
		Do("tap MessageBack", "wait 0.1");
		Assert.False(Active("MessagePopUp"));
	}

	[Fact]
	public void LevelStartsWithTheCarThenTheCountdown()
	{
		PlayerPrefs.SetInt("SelectedVehicleColor", 2);
		PlayerPrefs.SetInt("MissionMode_2", 3);
		PlayerPrefs.SetInt("VehicleControls", 1);
		Menu();
		Do("tap Mode2", "tap Level3", "tap Play", "wait 2", "tap Continue", "wait 0.15");
		// Mode 2 level 3 leaves a single Level object, Level13, and places the car at (13, 0, 0).
		// Colour 2 gives the green body.
		Assert.Equal(new[] { "Level13" }, Engine.Objects.Where(g => g.GetComponent<Level>() != null).Select(g => g.name));
		PlayerController car = Get<PlayerController>("Car(Clone)");
		Assert.Equal(new Vector3(13, 0, 0), car.transform.position);
		Assert.Contains("VehicleBody: material car_body/car_green", Show("Car(Clone)"));
		Do("wait 0.5");
		// The countdown shows 3 half a second after the scene starts and GO about 1.6 s later. A
		// further 0.6 s brings the buttons layout, which shows Forward but not Left.
		Assert.Equal("3", Get<Text>("StartTimer").text);
		Assert.False(Active("DrivingButtons"));
		Do("wait 1.6");
		Assert.Equal("GO", Get<Text>("StartTimer").text);
		Do("wait 0.6");
		Assert.True(Active("Forward") && !Active("Left"));
		Assert.Equal("ingameMusic", Get<AudioSource>("SoundController").clip.name);
	}

	[Fact]
	public void ControlPickerSetsTheLayoutAndStartsTheCountdown()
	{
		Drive(picked: false);
		// With no saved control choice the level waits on the picker with an empty countdown.
		// Picking steering saves it, closes the picker and shows the steering wheel, and by three
		// seconds later the in-game music is on.
		Assert.True(Active("ControlsPicker"));
		Assert.Equal("", Get<Text>("StartTimer").text);
		Do("tap Pick_steering", "wait 3");
		Assert.Equal("steering", Constants.GetVehicleControl());
		Assert.False(Active("ControlsPicker"));
		Assert.True(Active("SteeringWheel") && !Active("Left"));
		Assert.Equal("ingameMusic", Get<AudioSource>("SoundController").clip.name);
	}

	[Fact]
	public void DrivingInputsHoldWhilePressed()
	{
		Drive();
		Do("send UIManager PointerForwardDown", "send UIManager PointerLeftDown", "send UIManager PointerReverseDown");
		// Each Pointer...Down writes 1, or -1 for a left steer, into a float pref that holds until
		// the matching Up. Handbrake resets Forward to 0, and Right replaces Left's -1 with 1.
		Assert.Equal(new[] { 1f, -1f, 1f }, new[] { "Forward", "Steer", "Reverse" }.Select(k => PlayerPrefs.GetFloat(k)));
		Do("send UIManager PointerHandbrakeDown", "send UIManager PointerRightDown");
		Assert.Equal(new[] { 0f, 1f, 1f }, new[] { "Forward", "Handbrake", "Steer" }.Select(k => PlayerPrefs.GetFloat(k)));
		Do("send UIManager PointerHandbrakeUp", "send UIManager PointerRightUp", "send UIManager PointerReverseUp");
		Assert.Equal(new[] { 0f, 0f, 0f }, new[] { "Handbrake", "Steer", "Reverse" }.Select(k => PlayerPrefs.GetFloat(k)));
	}

	[Fact]
	public void TimerRunsOutIntoGameOver()
	{
		Drive();
		Assert.StartsWith("Time Left:9", Get<Text>("TimeText").text);
		string said = Do("wait 100");
		Assert.True(Active("GameOverPanel"));
		Assert.False(Active("DrivingButtons"));
		// 100 s is ample for the level's clock, which starts with 9, to run out. The skippable
		// video is shown exactly once.
		Assert.Equal(1, Count(said, "ShowUnity_SkipableVideo"));
	}

	[Fact]
	public void ArrowFollowsTheCheckpoints()
	{
		Drive();
		Transform arrow = Get<Transform>("Arrow");
		Do("enter Car(Clone) Checkpoint1", "wait 0.1");
		Assert.False(Active("Checkpoint1"));
		// Each checkpoint entered is hidden and retargets the arrow under the car. After the
		// second one, the arrow's world yaw is still about 25.41 degrees.
		Assert.Contains("Arrow: at (1.0, 0.0, 0.0) turned (0.0, 25.4, 0.0)", Show("Car(Clone)"));
		Do("enter Car(Clone) Checkpoint2", "wait 0.1");
		Assert.False(Active("Checkpoint2"));
		Assert.Equal(25.41, arrow.eulerAngles.y, 0.01);
	}

	[Fact]
	public void StarIsCollected()
	{
		Drive();
		string said = Do("enter Car(Clone) StarCollider", "wait 0.1");
		Assert.False(Active("Star"));
		Assert.Equal(new Vector3(0, 0, 10), Get<Transform>("StarEffect(Clone)").position);
		// LevelStar rises from the 1 that GameTest sets to 2, and StarEffect is spawned at (0, 0,
		// 10).
		Assert.Equal(2, UIController.LevelStar);
		Assert.Contains("[sound] starCollect once", said);
	}

	[Fact]
	public void HurdleCrashEndsTheGame()
	{
		Drive();
		Get<Rigidbody>("Car(Clone)").velocity = new Vector3(0, 0, 5);
		string said = Do("send UIManager PointerForwardDown", "hit Car(Clone) Hurdle");
		// The car is given speed and Forward is held before the hit. So the checks show that the
		// crash stops it, zeroes Forward and hides the driving buttons, and the gameOver music no
		// longer loops.
		Assert.False(Active("Forward") || Active("Reverse") || Active("Handbrake"));
		Assert.Equal(0, PlayerPrefs.GetFloat("Forward"));
		Assert.Equal(Vector3.zero, Get<Rigidbody>("Car(Clone)").velocity);
		Assert.True(Active("CrashCamera"));
		Assert.Contains("[sound] gameOver", said);
		Assert.False(Get<AudioSource>("SoundController").loop);
		Do("wait 2.3");
		Assert.False(Active("GameOverPanel"));
		// The game-over panel comes between 2.3 and 2.6 s after the hit, and OnGameFailed is
		// logged once.
		Assert.Equal(1, Count(Do("wait 0.3"), "OnGameFailed"));
		Assert.True(Active("GameOverPanel"));
	}

	[Fact]
	public void ParkingFillsTheTimerThenClearsTheLevel()
	{
		Drive();
		Parking bay = Get<Parking>("ParkingBay");
		Do("enter ParkingBay Wheel_FL");
		Assert.Equal("bay_wheel_in", bay.rend.material.name);
		string said = Do("enter ParkingBay Wheel_FR", "enter ParkingBay Wheel_BL", "enter ParkingBay Wheel_BR", "wait 2");
		// All four wheels in and 2 s fill the timer to 1, turn it green, mark the bay parked and
		// hide the driving buttons. A further 2.5 s bring the clear panel with the completion
		// event and the rate-us prompt.
		Assert.Equal(1, bay.timerImg.fillAmount);
		Assert.Equal(Color.green, bay.timerImg.color);
		Assert.Equal("bay_parked", bay.rend.material.name);
		Assert.Contains("[sound] rightParking once", said);
		Assert.False(Active("DrivingButtons"));
		said = Do("wait 2.5");
		Assert.True(Active("LevelClearPanel"));
		Assert.Contains("event Game Complete , level1", said);
		Assert.Contains("ShowRateUsPopUp", said);
	}

	[Fact]
	public void LevelClearRewards()
	{
		PlayerPrefs.SetInt("MissionModeStars_1_1", 1);
		Drive();
		Park();
		Assert.Equal(2, PlayerPrefs.GetInt("MissionMode_1"));
		Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(1));
		// Starting from one saved star, clearing level 1 unlocks level 2 and gives 2 stars. Score
		// is level 100 + star 50 + ring 0 = 150, and cash rises from 0 to 50.
		Assert.Equal(new[] { "100", "50", "0", "150" }, new[] { "LevelBonus", "StarBonus", "RingBonus", "TotalBonus" }.Select(l => Get<Text>(l).text));
		Assert.Equal(150, Constants.GetTotalScore());
		Assert.Equal(50, Constants.GetTotalCash());
		Do("tap Next", "wait 0.1");
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void LuckyLevelBonus()
	{
		Drive(level: 2);
		Park();
		Assert.True(Get<Button>("Bonus").interactable && Active("HandPointing"));
		Do("tap Bonus");
		// The test counts 50 of the cash as the clear's own pay; the rest is the bonus gold,
		// expected as 100, 150 or 200 and named in the message and the inventory sprite.
		int gold = Constants.GetTotalCash() - 50;
		Assert.Contains(gold, new[] { 100, 150, 200 });
		Assert.Equal("You have been awarded with " + gold + " Gold", Get<Text>("BonusMessage").text);
		Assert.Equal("gold_" + gold, Get<Image>("Inventory").sprite.name);
		Do("tap CongratsClose");
		// Closing the popup records the bonus as used, moves the next bonus to level 5 and
		// disables the Bonus button.
		Assert.Equal(1, PlayerPrefs.GetInt("luckyLevelStatus0"));
		Assert.Equal("On Level: 5", Get<Text>("BonusLevel").text);
		Assert.False(Get<Button>("Bonus").interactable);
	}

	[Fact]
	public void PauseFreezesTheGame()
	{
		Drive();
		Do("tap PauseBtn", "wait 0.1");
		// The pause panel appears between 0.1 and 0.25 s after the tap and sets timeScale to 0, so
		// the level's time stays put through a second of waiting.
		Assert.False(Active("PausePanel"));
		Assert.Contains("OnGamePause", Do("wait 0.15"));
		Assert.Equal(0, Time.timeScale);
		float left = Get<Level>("Level1").time;
		Do("wait 1", "tap PauseControls", "tap PauseStore");
		Assert.Equal(left, Get<Level>("Level1").time);
		Assert.True(Active("ControlsPicker") && Active("StorePanel"));
		Do("tap StoreBack", "tap Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("PausePanel"));
		GameObject car = Get<Transform>("Car(Clone)").gameObject;
		// Pick_buttons answers the picker that PauseControls opened. Replay then destroys the old
		// car, which the bool conversion of a destroyed object makes false, and spawns a new one.
		Do("tap Pick_buttons", "wait 3", "tap PauseBtn", "wait 0.3", "tap Replay", "wait 3");
		Assert.False(car);
		Assert.True(Active("Car(Clone)"));
		Do("tap PauseBtn", "wait 0.3", "tap Home", "wait 0.1");
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void GameOverPanelFreezesThenReplaysOrGoesHome()
	{
		Drive();
		Do("hit Car(Clone) Hurdle", "wait 2.6");
		// 2.6 s after a crash the game-over panel has frozen time. Replay restores timeScale 1 and
		// hides the panel, and after a second crash Home reaches MainMenu.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("OnReplayButton", Do("tap GameOverReplay", "wait 0.1"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("GameOverPanel"));
		Do("hit Car(Clone) Hurdle", "wait 2.6", "tap GameOverHome", "wait 0.1");
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void SirenTogglesWithTheMusic()
	{
		Drive();
		// The first tap swaps the music for the siren and shows the lights with siren_on. The
		// second restores the in-game music, hides the lights and shows siren_off.
		Assert.Contains("[sound] policeSiren", Do("tap Siren"));
		Assert.True(Active("Lights"));
		Assert.Equal("siren_on", Get<Image>("Siren").sprite.name);
		Assert.Contains("[sound] ingameMusic", Do("tap Siren"));
		Assert.False(Active("Lights"));
		Assert.Equal("siren_off", Get<Image>("Siren").sprite.name);
	}

	[Fact]
	public void TrafficStopsForThePlayer()
	{
		Drive();
		Transform traffic = Get<Transform>("TrafficCar");
		Do("enter TrafficTrigger VehicleBody");
		Vector3 stopped = traffic.position;
		Do("exit TrafficTrigger VehicleBody", "wait 1.9");
		// The traffic car stops while the player's body is in its trigger and is still stopped 1.9
		// s after it leaves, but has moved by 2.1 s. Its body wears a material from its colour
		// list, and every entry of tweenRotaionList is disabled.
		Assert.Equal(stopped, traffic.position);
		Do("wait 0.2");
		Assert.NotEqual(stopped, traffic.position);
		CarColorChange colors = Get<CarColorChange>("TrafficCar");
		Assert.Contains(colors.bodyMesh.material, colors.CarColorList);
		Assert.All(colors.tweenRotaionList, t => Assert.False(t.enabled));
	}

	[Fact]
	public void JoystickMovesAndTurnsTheCar()
	{
		Drive();
		Transform car = Get<Transform>("Car(Clone)");
		Do("axis steeringWheel 1", "wait 0.5");
		// Steering alone leaves the standing car's yaw at 0. With the move axis at 1 as well, one
		// second turns it to about 60 degrees and carries it 4 to 5 units from (1, 0, 0), and
		// Wheel_FL ends at the car's world position and angles.
		Assert.Equal(0, car.eulerAngles.y);
		Do("axis moveJoystick 1", "wait 1");
		Assert.Equal(60, car.eulerAngles.y, 1.0);
		Assert.InRange((car.position - new Vector3(1, 0, 0)).magnitude, 4, 5);
		Transform wheel = Get<Transform>("Wheel_FL");
		Assert.Equal((car.position, car.eulerAngles), (wheel.position, wheel.eulerAngles));
	}
}
