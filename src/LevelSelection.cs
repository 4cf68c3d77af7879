/*
 * Tracks, per mission mode, how many levels are unlocked and how many stars each level earned, all
 * in PlayerPrefs, and draws that onto a fixed grid of ten level buttons. The key "MissionMode_"
 * plus the selected mode holds the unlocked count. Initialize seeds it to 1 and OnEnable raises it
 * to 10 when "Unlock_All" is 1. Stars live under "MissionModeStars_<mode>_<level>".
 * CheckToUpdateLevelsUnlock locks every button, then unlocks the first N and lights their saved
 * stars. The static getters and setters read UIController.SelectedMissionMode, SelectedLevel and
 * LevelStar, so those must be set before they are called.
 */
using UnityEngine;
using System.Collections;
using System;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour 
{
	/// <summary>
	/// Holds one level's star objects; the loops index totalStar from 0 to 2, so each entry needs
	/// at least three.
	/// </summary>
	[System.Serializable]
	public class Stars{
		public string name;
		public GameObject[] totalStar;
	}
	/// <summary>
	/// Indexed by level number minus one, for levels 1 to 10.
	/// </summary>
	public Stars[] levelwiseStars;
	
	public GameObject[] levelList;
	/// <summary>
	/// Unlocked levels cycle through sprites 0 to 2, and sprite 3 marks a locked level.
	/// </summary>
	public Sprite[] LevelImgList;
	/// <summary>
	/// Picks which of the three unlocked sprites the next level gets.
	/// </summary>
	int LocalCounter=0;
	/// <summary>
	/// The first three entries are shown on a level click, and all entries are hidden after Back.
	/// </summary>
	public GameObject[] totalObjectivesList;
	//Easy = 1, Medium = 2, Hard = 3			Total 30 level with 10 missions
	private int[] EasyModeNoOfTask = new int[10] { 4, 4, 4, 4, 4, 4, 4, 4, 4, 4};
	private int[] MediumModeNoOfTask = new int[10] {4, 4, 4, 4, 4, 4, 4, 4, 4, 4};
	private int[] HardModeNoOfTask = new int[10] {4, 4, 4, 4, 4, 4, 4, 4, 4, 4};
	
	public GameObject LevelUIPanel;
	UIController uiController;
	SoundController soundController;
	public GameObject playBtn;

	/// <summary>
	/// OnEnable runs before Start, so the unlock-all count is stored before Initialize and the
	/// first refresh read it.
	/// </summary>
	void OnEnable()
	{
		UnlockAll();
	}
	// Use this for initialization
	void Start () 
	{
	

		Initialize ();
		CheckToUpdateLevelsUnlock ();
		uiController=FindObjectOfType<UIController>();
		soundController=FindObjectOfType<SoundController>();
	}

	void UnlockAll()
	{
		if(PlayerPrefs.GetInt ("Unlock_All" ) == 1)
		{
		   // Applies only to the mode selected at enable time.
		   PlayerPrefs.SetInt("MissionMode_"+UIController.SelectedMissionMode,10);
		}
	}

	//Initilize Levels
	void Initialize () 
	{
		string strLevelName = "MissionMode_"+UIController.SelectedMissionMode;
		// The key is written only when missing, so existing progress is kept and a new mode starts
		// with level 1 open.
		if(!PlayerPrefs.HasKey(strLevelName))
		{
			PlayerPrefs.SetInt (strLevelName, 1);
		}
	}

	#region LevelUnlock

	public static int GetTotalUnlockLevels()
	{
		// Returns 0 for a missing key; Initialize makes sure the key exists first.
		return PlayerPrefs.GetInt ("MissionMode_" +UIController.SelectedMissionMode);
	}
	
	/// <summary>
	/// Adds one level only when the level just played is the highest unlocked one and is below 10.
	/// With 3 unlocked, finishing level 3 stores 4, while replaying level 2 leaves 3.
	/// </summary>
	public static void SetTotalUnlockLevels()
	{
		if (UIController.SelectedLevel < 10) {

						if (UIController.SelectedLevel == GetTotalUnlockLevels ()) {
								int LastLevel = GetTotalUnlockLevels ();
								LastLevel = LastLevel + 1;
								PlayerPrefs.SetInt ("MissionMode_" + UIController.SelectedMissionMode, LastLevel);
						}
				} 
	}

	#endregion LevelUnlock
	#region Stars
	public static int GetTotalStarsInEachLevel(int levelno)
	{
		// A level never rated reads as 0 stars.
		return PlayerPrefs.GetInt("MissionModeStars_"+UIController.SelectedMissionMode+"_"+levelno, 0);
	}

	public static void SetTotalStarsInEachLevel(int newVal)
	{
		// Saved stars are replaced only when LevelStar beats them, capped at 3; e.g. saved 1 and
		// newVal 2 stores 2.
		if(UIController.LevelStar > GetTotalStarsInEachLevel(UIController.SelectedLevel))
		{
			int lastScore = newVal;
			if (lastScore>3)
				lastScore=3;
			PlayerPrefs.SetInt("MissionModeStars_"+UIController.SelectedMissionMode+"_"+UIController.SelectedLevel, lastScore);
		}
	}
	//Reset All Stars
	void DisableAllStars()
	{

		// Covers the fixed 10 levels with 3 stars each, whatever the array lengths are.
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j<3; j++)
			{
				levelwiseStars[i].totalStar[j].SetActive(false);
			}
		}
	}
	#endregion Stars

	//Update total Levels and other UI with unlock levels sprites changes
	public void CheckToUpdateLevelsUnlock()
	{
		// Runs again because PressedMissionMode may have switched to a mode whose key is not yet
		// stored.
		Initialize();
		int total = 0;
				// Locking everything first makes sure levels past the new mode's count do not stay
				// open from the mode shown before.
				for (int i=0; i<10; i++)
				{
					levelList[i].GetComponent<Button>().interactable = false;
					levelList[i].GetComponent<Image>().sprite = LevelImgList[3];
				}
				total = GetTotalUnlockLevels ();
				DisableAllStars ();
				// Restarting at 0 gives levels 1, 4, 7 and 10 sprite 0, levels 2, 5 and 8 sprite
				// 1, and levels 3, 6 and 9 sprite 2.
				LocalCounter = 0;
				for (int i = 0; i < total; i++)
				{
				levelList[i].GetComponent<Image>().sprite = LevelImgList[LocalCounter];
				levelList[i].GetComponent<Button>().interactable = true;
				levelList[i].GetComponent<Image>().SetNativeSize ();
				if (LocalCounter==2)
				LocalCounter=0;
				else
				LocalCounter++;
				// Stored level numbers start at 1, while the array index starts at 0.
				int starCount = GetTotalStarsInEachLevel(i + 1);
				for (int j = 0; j < starCount; j++)
					{
						levelwiseStars[i].totalStar[j].SetActive(true);
					}
			
				}
			
				
	}

	
	//Click Event Level Selection
	public void LevelsClick(int val)
	{
		LevelObjectiveDescription (val);
		// The static value is later read by the Loading heading and by the static unlock and star
		// setters.
		UIController.SelectedLevel = val;

		playBtn.SetActive (true);
		if(soundController != null)
			soundController.ButtonSoundPlay();
	}

	public void PlayBtnClicked()
	{
		
		
		if(soundController != null)
			soundController.ButtonSoundPlay();
	}

	//back btn
	public void BackBtnClicked()
	{
		// The objectives are hidden 0.1 s later, while the panel moves at once.
		StartCoroutine (WaitForDelay (0));
		LevelUIPanel.transform.localPosition = new Vector2 (440, LevelUIPanel.transform.localPosition.y);
		// Mode 2 plays the mission-mode tweens forward; PressedMissionMode plays them in reverse.
		uiController.PlayTweenAnim(2);
		playBtn.SetActive (false);
		if(soundController != null)
			soundController.ButtonSoundPlay();
	}

	IEnumerator WaitForDelay(int val)
	{
		yield return new WaitForSeconds (0.1f);
		
		if (val == 0) {
						for (int i = 0; i < totalObjectivesList.Length; i++)
								totalObjectivesList [i].SetActive (false);
				} 
	}

	#region LevelDetails

	void LevelObjectiveDescription(int val)
	{
		int noOfTask=0;
		// val is 1-based (1 to 10); a mode outside 1 to 3 leaves noOfTask at 0.
		if (UIController.SelectedMissionMode == 1)
			noOfTask=EasyModeNoOfTask[val-1];
		else if (UIController.SelectedMissionMode == 2)
			noOfTask=MediumModeNoOfTask[val-1];
		
		else if (UIController.SelectedMissionMode == 3)
			noOfTask=HardModeNoOfTask[val-1];
		
		for (int i = 0; i < 3; i++) {
			totalObjectivesList[i].SetActive(false);
		}
		for (int i = 0; i < 3; i++) {
			totalObjectivesList[i].SetActive(true);
		}
	}
	#endregion
}
