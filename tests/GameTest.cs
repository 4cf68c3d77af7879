using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and a first launch at the splash, and plays through the
/// example's scenes and commands. No script may throw on the way.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(log);
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		UIController.SelectedMissionMode = UIController.SelectedLevel = UIController.LevelStar = 1;
		BaseUI.show = false;
		UIManager.Sound = true;
		UIManager.isPlayerDieOnce = false;
		IntegrationManager.purchasesPaid = false;
		Scenes.Register();
		Engine.Load("Splash");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.DoesNotContain("error:", log.ToString());
	}

	/// <summary>Runs the commands; returns what they printed.</summary>
	protected string Do(params string[] commands)
	{
		int start = log.GetStringBuilder().Length;
		foreach (string command in commands)
			Program.Do(command);
		return log.ToString().Substring(start);
	}

	protected string Show(string under = "")
	{
		return Do("show " + under);
	}

	protected static bool Active(string name)
	{
		return Engine.Objects.Any(g => g.name == name);
	}

	protected static T Get<T>(string name)
	{
		return Engine.Objects.First(g => g.name == name).GetComponent<T>();
	}

	protected static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}

	protected void Menu()
	{
		Do("tap TapToStart", "wait 0.2");
	}

	/// <summary>From the menu into a level, with the controls picked before unless asked not to.</summary>
	protected void Drive(int mode = 1, int level = 1, bool picked = true)
	{
		PlayerPrefs.SetInt("MissionMode_" + mode, level);
		if (picked)
			PlayerPrefs.SetInt("VehicleControls", 1);
		Menu();
		Do("tap Mode" + mode, "tap Level" + level, "tap Play", "wait 2", "tap Continue", "wait 3");
	}

	protected string Park()
	{
		return Do("enter ParkingBay Wheel_FL", "enter ParkingBay Wheel_FR", "enter ParkingBay Wheel_BL", "enter ParkingBay Wheel_BR", "wait 5");
	}
}
