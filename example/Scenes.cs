// The engine's part: the three scenes, built in code from the project's own components, with every
// field the scripts use set and the buttons wired as the scene files would wire them. Sprites,
// materials, textures and clips are blank placeholders named after their role.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load while the engine's loading flag is set, so the components
/// added here wait until the whole scene exists and then wake in the order their objects were made.
/// </summary>
public static class Scenes
{
	/// <summary>Registers the scenes in build order, and the host's settings.</summary>
	public static void Register()
	{
		// Set before any scene is built, so scripts that read Application.identifier during Awake
		// already see it.
		Application.identifier = "com.example.carparking";
		// Registering order is the build order: Splash is index 0, MainMenu 1 and GamePlay 2, the
		// indices Engine.RequestLoad(int) resolves.
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("GamePlay", GamePlay);
	}

	/// <summary>
	/// Every object the builders make goes through here, so each one has a tag, "Untagged" unless a
	/// collision or trigger check needs a real one.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		// A null parent makes a root object; Engine.Load keeps or destroys whole hierarchies by
		// their root, so the parent chosen here decides what survives a scene change.
		if (parent != null)
			g.transform.SetParent(parent.transform, false);
		return g;
	}

	/// <summary>
	/// Returns the same object so deactivation can wrap a builder call inline and the result can
	/// still be stored in a field.
	/// </summary>
	static GameObject Off(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	static GameObject Place(GameObject g, float x, float z)
	{
		// Sets the world position on the ground plane; y is always 0, and the second argument
		// becomes z.
		g.transform.position = new Vector3(x, 0, z);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component, new()
	{
		return g.AddComponent<T>();
	}

	static T Asset<T>(string name) where T : UnityEngine.Object, new()
	{
		// Each asset carries only its name, which is what Program.Show prints for sprites and
		// materials.
		return new T { name = name };
	}

	static Material Mat(string name)
	{
		// The texture takes the material's name, so Program.Show prints such a material without
		// the "/texture" suffix; the suffix only appears once a script swaps in a differently
		// named texture.
		return new Material { name = name, mainTexture = Asset<Texture>(name) };
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		Text t = Add<Text>(Obj(name, parent));
		t.text = text;
		return t;
	}

	static Image Picture(string name, GameObject parent, string sprite)
	{
		Image i = Add<Image>(Obj(name, parent));
		i.sprite = Asset<Sprite>(sprite);
		return i;
	}

	static GameObject Btn(string name, GameObject parent, params Action[] taps)
	{
		// The sprite is the button's name lowercased, for example "TapToStart" becomes
		// "taptostart".
		GameObject g = Picture(name, parent, name.ToLowerInvariant()).gameObject;
		// A button built with no actions still gets its Image and Button, so Program's tap command
		// finds it and reports it as tapped.
		Button b = Add<Button>(g);
		foreach (Action tap in taps)
			b.onClick.AddListener(tap);
		return g;
	}

	static void Splash()
	{
		GameObject root = Obj("Splash", null);
		SplashUI splash = Add<SplashUI>(root);
		splash.hideObj = new[] { Picture("Logo", root, "logo").gameObject, Label("TapToStartText", root, "Tap to start").gameObject };
		splash.Loading_txt = Label("LoadingText", root);
		Btn("TapToStart", root, splash.SceneChange);
		GameObject sound = Obj("SoundController", null);
		Add<AudioSource>(sound);
		SoundController soundController = Add<SoundController>(sound);
		// Every public field of SoundController gets a clip named after the field, so each sound
		// in the shown class has a distinct, recognisable asset.
		foreach (FieldInfo clip in typeof(SoundController).GetFields())
			clip.SetValue(soundController, Asset<AudioClip>(clip.Name));
		// This object and SoundController are roots, and both call DontDestroyOnLoad in Awake, so
		// they survive the loads of MainMenu and GamePlay.
		Add<IntegrationManager>(Obj("IntegrationManager", null));
		ScreenFaderSB fader = Add<ScreenFaderSB>(Obj("ScreenFader", null));
		fader.FaderImage = Add<Image>(fader.gameObject);
		fader.FaderImage.sprite = Asset<Sprite>("fader");
		// Alpha 0 makes the fader start invisible; Program.Show prints "alpha 0" for it until a
		// script raises the alpha to 1.
		fader.FaderImage.color = new Color(0, 0, 0, 0);
	}

	static void MainMenu()
	{
		GameObject menu = Obj("MainMenu", null);
		UIController ui = Add<UIController>(menu);
		ui.totalCash = Label("TotalCash", menu);
		ui.totalScore = Label("TotalScore", menu);
		ui.unlockAll_txt = Label("UnlockAllPrice", menu);
		// Marked as a prefab, the store is invisible to lookups and frames; only a copy made by
		// Instantiate appears, with its button closures remapped to the copy's Store.
		ui.storeUI = Engine.Prefab(Store("StorePopUp", null, false));
		ui.freeCash = FreeCash();
		GameObject moreGames = ui.moreGames = Off(Obj("MoreGamesPanel", menu));
		Btn("MoreGamesBack", moreGames, () => moreGames.SetActive(false));
		// The length 3 matches the three mode buttons made in the loop below.
		ui.missionModeAnim = new TweenPosition[3];
		for (int i = 0; i < 3; i++)
		{
			// Copied into a fresh local because a lambda capturing the loop variable i would see
			// its final value 3 for every button; with mode, Mode1 passes 1, Mode2 passes 2, and
			// so on.
			int mode = i + 1;
			TweenPosition tween = ui.missionModeAnim[i] = Add<TweenPosition>(Btn("Mode" + mode, menu, () => ui.PressedMissionMode(mode)));
			// Each mode button sits 100 units above the last and slides in from x = -600 to 0 over
			// half a second; at 0.25 s it is at x = -300.
			tween.from = new Vector3(-600, 100 * i, 0);
			tween.to = new Vector3(0, 100 * i, 0);
			tween.duration = 0.5f;
		}

		GameObject loadingPanel = Off(Obj("LoadingPanel", menu));
		Loading loading = Add<Loading>(loadingPanel);
		loading.levelNo = Label("LevelNo", loadingPanel);
		loading.ProgressBarPanel = Obj("ProgressBar", loadingPanel);
		loading.ProgressBarSlider = Picture("ProgressFill", loading.ProgressBarPanel, "progress");
		// The progress fill starts empty, so Program.Show prints "fill 0" until Loading changes
		// it.
		loading.ProgressBarSlider.fillAmount = 0;
		loading.continueBtn = Off(Btn("Continue", loadingPanel, loading.ContinueBtnClicked));

		GameObject levels = Obj("LevelPanel", menu);
		// The level panel starts 440 units to the right of the menu.
		levels.transform.localPosition = new Vector3(440, 0, 0);
		LevelSelection selection = Add<LevelSelection>(levels);
		selection.LevelUIPanel = levels;
		// The order of these four sprites is the order the LevelSelection script receives them in,
		// the locked sprite last.
		selection.LevelImgList = new[] { "level_a", "level_b", "level_c", "level_locked" }.Select(Asset<Sprite>).ToArray();
		// Ten level buttons, each with its own entry in levelwiseStars, so a level index always
		// has a matching entry in both arrays.
		selection.levelList = new GameObject[10];
		selection.levelwiseStars = new LevelSelection.Stars[10];
		for (int i = 0; i < 10; i++)
		{
			int level = i + 1;
			GameObject b = selection.levelList[i] = Btn("Level" + level, levels, () => selection.LevelsClick(level));
			// Star objects are named after their button, for example "Level3Star2", and start
			// hidden, so only stars the script switches on are shown.
			selection.levelwiseStars[i] = new LevelSelection.Stars { name = b.name, totalStar = new GameObject[3] };
			for (int j = 0; j < 3; j++)
				selection.levelwiseStars[i].totalStar[j] = Off(Picture(b.name + "Star" + (j + 1), b, "star").gameObject);
		}
		string[] objectives = { "Park in the bay", "Collect the star", "Beat the clock" };
		// Objective labels are hidden at first; their order here is the order in
		// totalObjectivesList.
		selection.totalObjectivesList = objectives.Select((o, i) => Off(Label("Objective" + (i + 1), levels, o).gameObject)).ToArray();
		// The Play button starts hidden; tapping it runs PlayBtnClicked first and then shows the
		// loading panel.
		selection.playBtn = Off(Btn("Play", levels, selection.PlayBtnClicked, () => loadingPanel.SetActive(true)));
		Btn("LevelBack", levels, selection.BackBtnClicked);

		GameObject options = Off(Obj("OptionsPanel", menu));
		OptionsUIController settings = Add<OptionsUIController>(options);
		settings.btnOn_Img = Asset<Sprite>("on");
		settings.btnOff_Img = Asset<Sprite>("off");
		settings.checkboxOn = Asset<Sprite>("checked");
		settings.checkboxOff = Asset<Sprite>("unchecked");
		settings.music_Img = Btn("Music", options, settings.MusicClicked).GetComponent<Image>();
		settings.sound_Img = Btn("Sound", options, settings.SoundClicked).GetComponent<Image>();
		settings.tilt_Img = Btn("TiltCheckbox", options, () => settings.CheckBoxClicked("tilt")).GetComponent<Image>();
		settings.button_Img = Btn("ButtonsCheckbox", options, () => settings.CheckBoxClicked("buttons")).GetComponent<Image>();
		Btn("OptionsBack", options, settings.BackPressed, () => options.SetActive(false));

		GameObject quit = Off(Obj("QuitPanel", menu));
		QuitUIController quitUI = Add<QuitUIController>(quit);
		quitUI.clickClip = Asset<AudioClip>("click");
		Btn("Yes", quit, quitUI.YesPressed);
		Btn("No", quit, quitUI.NoPressed, () => quit.SetActive(false));

		GameObject controls = Off(Obj("ControlsPanel", menu));
		VehicleSettings vehicleSettings = Add<VehicleSettings>(controls);
		Btn("TiltControl", controls, () => vehicleSettings.ControlSelection("tilt"));
		Btn("ButtonsControl", controls, () => vehicleSettings.ControlSelection("buttons"));

		GameObject garage = Off(Obj("GaragePanel", menu));
		VehicleSelection shop = Add<VehicleSelection>(garage);
		// The index into these price arrays is the button index, so the first vehicle and first
		// colour cost 0 and always open as a confirmation; with 700 cash, BuyVehicle3 (price 1000)
		// opens the not-enough-gold warning.
		shop.vehiclePrices = new[] { 0, 500, 1000 };
		shop.colorPrices = new[] { 0, 100, 200, 300 };
		// Four passes build four colour buttons but only three vehicle buttons, matching the
		// lengths of the two price arrays.
		for (int i = 0; i < 4; i++)
		{
			int index = i;
			if (i < 3)
				Btn("BuyVehicle" + (i + 1), garage, () => shop.BuyVehicleBtnClicked(index));
			Btn("BuyColor" + (i + 1), garage, () => shop.BuyColorBtnClicked(index));
		}
		GameObject showroom = Obj("ShowroomCar", garage);
		Add<CharacterRotation>(showroom).target = showroom.transform;
		Stickers stickers = Add<Stickers>(showroom);
		// Two sticker surfaces share one list of three materials; Sticker buttons pass index 0 to
		// 2 into that list.
		stickers.stickersList = new[] { Add<MeshRenderer>(Obj("StickerLeft", showroom)), Add<MeshRenderer>(Obj("StickerRight", showroom)) };
		stickers.matList = new[] { "sticker_flames", "sticker_stripes", "sticker_stars" }.Select(Mat).ToArray();
		for (int i = 0; i < 3; i++)
		{
			int index = i;
			Btn("Sticker" + (i + 1), garage, () => stickers.StickersTexturesChange(index));
		}
		GameObject popUp = Off(Obj("PurchasePopUp", garage));
		PurchasingPopUp purchase = shop.purchasingPopUp = Add<PurchasingPopUp>(popUp);
		purchase.title = Label("PurchaseTitle", popUp);
		purchase.msg = Label("PurchaseMessage", popUp);
		purchase.yesBtn = Btn("BuyYes", popUp, purchase.YesBtnClicked);
		purchase.noBtn = Btn("BuyNo", popUp, purchase.NoBtnClicked);
		purchase.backBtn = Btn("BuyBack", popUp, purchase.BackBtnClicked);
		purchase.storeBtn = Btn("BuyStore", popUp, purchase.StoreBtnClicked);
		// This copy of the store is built with backHides set, so its back button only hides it
		// inside the garage.
		purchase.storePop = Off(Store("GarageStore", garage, true));
		Btn("GarageBack", garage, () => garage.SetActive(false));

		// The message pop-up is the one menu panel left active when the scene loads.
		GameObject message = Obj("MessagePopUp", menu);
		PopUp messagePopUp = Add<PopUp>(message);
		messagePopUp.title_txt = Label("MessageTitle", message);
		messagePopUp.msg_txt = Label("MessageText", message);
		messagePopUp.btn_txt = Label("MessageButton", message);
		Btn("MessageBack", message, messagePopUp.BackBtn);

		Btn("Settings", menu, ui.SettingBtnClicked, () => options.SetActive(true));
		Btn("Controls", menu, () => controls.SetActive(true));
		Btn("Garage", menu, () => garage.SetActive(true));
		Btn("Exit", menu, ui.ExitBtnClicked, () => quit.SetActive(true));
		Btn("MoreGames", menu, ui.MoreGameBtnClicked);
		Btn("DailyBonus", menu, ui.DailyBonusBtnClicked);
		Btn("RateUs", menu, ui.RateUsBtn);
		Btn("FreeCash", menu, ui.FreeCashBtnClicked);
		Btn("Store", menu, ui.StoreBtnClicked);
		// "unlock_all" is the product id handed to UIController.UnlockAll.
		Btn("UnlockAll", menu, () => ui.UnlockAll("unlock_all"));
		Btn("RemoveAds", menu, ui.Removeads);
	}

	/// <summary>The store panel; in the garage its back button only hides it.</summary>
	static GameObject Store(string name, GameObject parent, bool backHides)
	{
		GameObject root = Obj(name, parent);
		Store store = Add<Store>(root);
		// Only the start is set: the panel slides from 600 units below up to the default end, the
		// origin.
		store.tweenPos = Add<TweenPosition>(root);
		store.tweenPos.from = new Vector3(0, -600, 0);
		store.goldPrices = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			// Made inside the loop so each closure keeps its own pack id, "gp_1" to "gp_3".
			string pack = "gp_" + (i + 1);
			store.goldPrices[i] = Label("Price" + (i + 1), root);
			Btn("Pack" + (i + 1), root, () => store.CurrencyPack(pack));
		}
		// The choice is made once, while building, so the wiring on each store copy is fixed from
		// then on.
		Btn("StoreBack", root, backHides ? store.Back_BtnClicked : store.BackBtnClicked);
		return root;
	}

	static GameObject FreeCash()
	{
		GameObject root = Obj("FreeCashPopUp", null);
		FreeCashPanel freeCash = Add<FreeCashPanel>(root);
		// The panel names are also the strings passed to ClosePanel, so each Ok button closes its
		// own panel by name.
		string[] panels = { "MainPanel", "TimerRewardPanel_No_Timer", "TimerRewardPanel_timer_running" };
		freeCash.Panels = new FreeCashPanel.PanelSystem[3];
		for (int i = 0; i < 3; i++)
		{
			string panel = panels[i];
			GameObject p = Obj(panel, root);
			freeCash.Panels[i] = new FreeCashPanel.PanelSystem { panel = p, TitleMsg = Label(panel + "_Title", p) };
			// Only MainPanel starts visible; the two timer panels start hidden, each with its own
			// Ok button.
			if (i > 0)
			{
				Off(p);
				Btn(panel + "_Ok", p, () => freeCash.ClosePanel(panel));
			}
		}
		GameObject main = freeCash.Panels[0].panel;
		freeCash.FreeCashTimeTxt = Label("FreeCashTime", main);
		Btn("Collect", main, freeCash.CollectTimerReward);
		Btn("Video", main, freeCash.VideoRewards);
		Btn("FreeCashClose", main, () => freeCash.ClosePanel("MainPanel"));
		// Returned as a prefab, like the menu store, so UIController works on copies made through
		// Instantiate.
		return Engine.Prefab(root);
	}

	static void GamePlay()
	{
		GameObject ui = Obj("UIManager", null);
		UIManager manager = Add<UIManager>(ui);
		Text timeText = Label("TimeText", ui);
		manager.StartTimer = Label("StartTimer", ui);
		GameObject buttons = manager.BtnsPanel = Obj("DrivingButtons", ui);
		// The driving buttons have no listeners; they only need to exist so the UIManager has
		// objects to work with.
		manager.left = Btn("Left", buttons);
		manager.right = Btn("Right", buttons);
		manager.forward = Btn("Forward", buttons);
		manager.reverse = Btn("Reverse", buttons);
		manager.handbrake = Btn("Handbrake", buttons);
		manager.steering = Btn("SteeringWheel", buttons);
		Btn("PauseBtn", buttons, () => manager.BtnPressed("PauseBtn"));
		manager.siren = Btn("Siren", buttons, manager.Siren_button).GetComponent<Image>();
		// The siren starts on its inactive sprite, and the same asset is stored as the inactive
		// sprite, so switching back restores exactly this one.
		manager.sireninactive = manager.siren.sprite = Asset<Sprite>("siren_off");
		manager.sirenActive = Asset<Sprite>("siren_on");
		GameObject picker = manager.vehicleContrlsPanel = Off(Obj("ControlsPicker", ui));
		// The in-game picker offers "steering" as well as the two options the main menu's Controls
		// panel offers.
		foreach (string control in new[] { "buttons", "tilt", "steering" })
			Btn("Pick_" + control, picker, () => manager.ControlSelectionBtnClicked(control));

		GameObject pause = manager.pausePanel = Off(Obj("PausePanel", ui));
		BaseUI paused = Add<BaseUI>(pause);
		Btn("Resume", pause, paused.Resume);
		Btn("Replay", pause, paused.Replay);
		Btn("Home", pause, paused.Home);
		Btn("PauseControls", pause, paused.VehicleSettingsClicked);
		Btn("PauseStore", pause, paused.StoreBtnClicked);
		GameObject over = manager.gameOverPanel = Off(Obj("GameOverPanel", ui));
		GameOverUI gameOver = Add<GameOverUI>(over);
		Btn("GameOverReplay", over, gameOver.Replay);
		Btn("GameOverHome", over, gameOver.Home);
		manager.storePanel = Off(Store("StorePanel", ui, false));

		GameObject clear = manager.levelClearPanel = Off(Obj("LevelClearPanel", ui));
		LevelCompleteUI complete = Add<LevelCompleteUI>(clear);
		complete.levelBonus_lbl = Label("LevelBonus", clear);
		complete.starCollectBonus_lbl = Label("StarBonus", clear);
		complete.ringBonus_lbl = Label("RingBonus", clear);
		complete.totalBonus_lbl = Label("TotalBonus", clear);
		complete.doubleBonusBtn = Btn("DoubleBonus", clear);
		complete.scoreCounter_Clip = Asset<AudioClip>("score_counter");
		Btn("Next", clear, complete.NextPressed);
		GameStatePanel lucky = Add<GameStatePanel>(clear);
		lucky.isLevelClearState = true;
		// Levels 2, 5 and 8 are the lucky levels for the level-clear bonus.
		lucky.luckyLevels = new[] { 2, 5, 8 };
		lucky.ref_BonusText = Label("BonusLevel", clear);
		lucky.ref_Bonus_btn = Btn("Bonus", clear, lucky.showRewardPOP).GetComponent<Button>();
		// The bonus button starts locked, so "tap Bonus" answers "Bonus is locked" until
		// GameStatePanel makes it interactable.
		lucky.ref_Bonus_btn.interactable = false;
		lucky.ref_Locker = Picture("Locker", clear, "locker");
		lucky.ref_HandPointing = Off(Picture("HandPointing", clear, "hand").gameObject);
		lucky.CoinSound = Asset<AudioClip>("coin");
		GameObject congrats = lucky.ref_congratsPanel = Off(Obj("CongratsPanel", clear));
		lucky.ref_bonusMsg = Label("BonusMessage", congrats);
		lucky.ref_inventory = Picture("Inventory", congrats, "inventory");
		lucky.ref_inventorySprites = new[] { "gold_100", "gold_150", "gold_200", "gold_chest" }.Select(Asset<Sprite>).ToArray();
		Btn("CongratsClose", congrats, lucky.disableCongratsPanel);

		LevelManager levels = Add<LevelManager>(Obj("LevelManager", null));
		// Three car prefabs, matched by index with the three vehicle buttons and prices in the
		// garage.
		levels.CarsList = new[] { "car_body", "van_body", "truck_body" }.Select(Car).ToArray();
		levels.CarMat = new[] { "car_red", "car_blue", "car_green", "car_yellow" }.Select(Mat).ToArray();
		// Thirty hidden level roots share the one TimeText, so whichever level is running writes
		// to the same label.
		levels.LevelList = Enumerable.Range(1, 30).Select(n => Level(n, timeText)).ToArray();
	}

	/// <summary>Level n of 30: mode (n - 1) / 10 + 1, level (n - 1) % 10 + 1.</summary>
	static GameObject Level(int n, Text timeText)
	{
		GameObject root = Off(Obj("Level" + n, null));
		Level level = Add<Level>(root);
		level.TimeText = timeText;
		// The start point's x equals the level number, so level 7 starts at (7, 0, 0).
		level.vehiclePos = Place(Obj("StartPoint", root), n, 0).transform;
		// Both checkpoints carry the GreenPointer tag and get colliders next, so trigger and
		// contact commands can name them.
		level.ArrowTargetList = new List<GameObject> { Place(Obj("Checkpoint1", root, "GreenPointer"), 0, 20), Place(Obj("Checkpoint2", root, "GreenPointer"), 20, 40) };
		level.ArrowTargetList.ForEach(c => Add<Collider>(c));
		// Place sets the world position, so the tagged StarCollider sits at (0, 0, 10), the same
		// spot as its parent Star.
		Add<Collider>(Place(Obj("StarCollider", Place(Obj("Star", root), 0, 10), "Star"), 0, 10));
		Add<Collider>(Place(Obj("Hurdle", root, "Hurdles"), -10, 30));

		GameObject bay = Place(Obj("ParkingBay", root), 20, 50);
		Add<Collider>(bay);
		Parking parking = Add<Parking>(bay);
		parking.rend = Add<MeshRenderer>(bay);
		// The four materials are given in their order in the array: empty, wheel in, filling,
		// parked.
		parking.mat = new[] { "bay_empty", "bay_wheel_in", "bay_filling", "bay_parked" }.Select(Mat).ToArray();
		// The timer's holder starts hidden under the bay, so Program.Show lists the timer only
		// after a script activates the holder.
		parking.timerImg = Picture("ParkingTimer", Off(Obj("ParkingTimerHolder", bay)), "parking_timer");

		GameObject traffic = Place(Obj("TrafficCar", root, "TrafficVehicle"), -20, 30);
		hoMove mover = Add<hoMove>(traffic);
		// The car starts on Waypoint2 at (-20, 0, 30), with Waypoint1 40 units away at (20, 0,
		// 30).
		mover.waypoints = new[] { Place(Obj("Waypoint1", root), 20, 30).transform, Place(Obj("Waypoint2", root), -20, 30).transform };
		CarColorChange colors = Add<CarColorChange>(traffic);
		colors.bodyMesh = Add<MeshRenderer>(Obj("TrafficBody", traffic));
		colors.CarColorList = new[] { "traffic_white", "traffic_black", "traffic_silver" }.Select(Mat).ToArray();
		colors.tweenRotaionList = new[] { "TrafficWheelFront", "TrafficWheelBack" }.Select(w => Add<TweenRotation>(Obj(w, traffic))).ToArray();
		foreach (TweenRotation wheel in colors.tweenRotaionList)
		{
			// Rotating to 3600 degrees over 10 s is ten full turns, 360 degrees a second; after
			// 2.5 s the factor is 0.25, or 900 degrees, and the tweener disables itself when the
			// factor reaches 1.
			wheel.to = new Vector3(3600, 0, 0);
			wheel.duration = 10;
		}
		colors.DisableTime = 3;
		// A child holds the trigger collider and its controller, so contacts on the traffic
		// trigger are kept apart from the car's body.
		GameObject trigger = Obj("TrafficTrigger", traffic);
		Add<Collider>(trigger);
		Add<TrafficController>(trigger);
		return root;
	}

	static GameObject Car(string body)
	{
		GameObject car = Obj("Car", null);
		PlayerController player = Add<PlayerController>(car);
		// The body carries the Player tag and the collider, so contacts name "VehicleBody" rather
		// than the root, which Instantiate renames "Car(Clone)".
		player.vehicleBody = Obj("VehicleBody", car, "Player");
		Add<MeshRenderer>(player.vehicleBody).material = Mat(body);
		Add<Collider>(player.vehicleBody);
		player.lights = Off(Obj("Lights", car));
		player.Camera = Off(Obj("CrashCamera", car));
		// The star effect is a separate root prefab, outside the car's hierarchy, so every copy of
		// the car keeps a reference to this same prefab.
		player.starParticlesEffect = Engine.Prefab(Obj("StarEffect", null));
		Add<Rigidbody>(car);
		Add<ArrowPointer>(car);
		Obj("Arrow", car, "Arrow");
		foreach (string wheel in new[] { "Wheel_FL", "Wheel_FR", "Wheel_BL", "Wheel_BR" })
			Add<Collider>(Obj(wheel, car, wheel));
		Add<CharacterController>(car);
		Add<CarMove>(car);
		// Returned as a prefab: the car enters a scene only as a copy, with its fields pointing
		// into that copy.
		return Engine.Prefab(car);
	}
}
