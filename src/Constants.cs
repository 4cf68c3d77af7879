/*
 * Wraps PlayerPrefs keys for the sound and music toggles, the cash and score totals, and the
 * chosen vehicle control scheme.
 */
using UnityEngine;

public static class Constants
{

	public static bool isSoundOn()
	{
		// The stored value is inverted. The default 0 means on, so sound is enabled until a
		// non-zero value is saved.
		if(PlayerPrefs.GetInt ("sound",0)==0)
			return true;
		else
			return false;
	
	}
	
	public static bool isMusicOn()
	{
		
		if(PlayerPrefs.GetInt ("music",0)==0)
			return true;
		else
			return false;
		
	
	}

	public static void setMusic(int val)
	{
		PlayerPrefs.SetInt ("music",val);
	}
	
	public static void setSound(int val)
	{
		
		PlayerPrefs.SetInt ("sound",val);
	}
	
	public static int GetTotalCash()
	{
		return PlayerPrefs.GetInt("TotalCash",0);
	}

	/// <summary>
	/// Despite its name, this adds to the saved total. For example, 300 saved plus SetTotalCash(50)
	/// stores 350.
	/// </summary>
	public static void SetTotalCash (int newVal)
	{
		int totalCash = GetTotalCash();
		int newTotalCash = totalCash + newVal;
		PlayerPrefs.SetInt("TotalCash",newTotalCash);
	}

	public static void ConsumeTotalCash (int consumeCash)
	{
		int totalCash = GetTotalCash();
		int newTotalCash = totalCash - consumeCash;
		// Spending more than is owned floors the total at zero. For example, 80 minus 100 stores
		// 0.
		newTotalCash = (newTotalCash<0)?0:newTotalCash;
		PlayerPrefs.SetInt("TotalCash",newTotalCash);
	}

	public static int GetTotalScore()
	{
		return PlayerPrefs.GetInt("TotalScore",0);
	}

	/// <summary>
	/// Also adds newVal to the saved total instead of replacing it.
	/// </summary>
	public static void SetTotalScore (int newVal)
	{
		int totalScore = GetTotalScore();
		int newTotalScore = totalScore + newVal;
		PlayerPrefs.SetInt("TotalScore",newTotalScore);
	}

	public static string GetVehicleControl()
	{
		// When nothing has been saved yet, the control scheme is "tilt".
		return PlayerPrefs.GetString("VehicleControl","tilt");
	}

	public static void SetVehicleControl (string newVal)
	{
		PlayerPrefs.SetString("VehicleControl",newVal);
	}

}
