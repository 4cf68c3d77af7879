/*
 * Runs the lucky-level bonus. It finds the next unclaimed lucky level, unlocks the bonus button
 * when a cleared level matches it, pays random gold, and marks the bonus as claimed. The
 * luckyLevelStatus + index keys in PlayerPrefs keep track of claims between sessions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class GameStatePanel : MonoBehaviour
{

	public GameObject ref_HandPointing;
	public UnityEngine.UI.Text ref_BonusText;
	public Text ref_bonusMsg;
	public Button ref_Bonus_btn;
	public AudioClip CoinSound;
	public GameObject ref_congratsPanel;
	public Image ref_Locker;
	public Image ref_inventory;

	//Sprites For Inventory
	public Sprite[] ref_inventorySprites;
	/// <summary>
	/// Treated as sorted in ascending order, because the search below takes the first unclaimed
	/// entry that is at or above the selected level.
	/// </summary>
	public int[] luckyLevels;
	int selectedLevel;
	int levelStatus;
	int currentLuckyLevel;
	int luckyNo;
	int luckyIndex;
	/// <summary>
	/// This must be true for the panel to unlock the bonus, so it is set on the level-clear
	/// instance only.
	/// </summary>
	public bool isLevelClearState;


	void setLuckyLevelStatus ()
	{

		selectedLevel = UIController.SelectedLevel;
		for (int i = 0; i < luckyLevels.Length; i++)
		{
			levelStatus = PlayerPrefs.GetInt ("luckyLevelStatus" + i, 0);
			// Example: with luckyLevels {3,6,9}, selected level 5 and index 0 already claimed,
			// index 1 is chosen and the text shows level 6.
			if (selectedLevel <= luckyLevels [i] && levelStatus == 0)
			{
				luckyIndex=i;
				currentLuckyLevel = luckyLevels [i];
				ref_BonusText.text = "on Level: "+currentLuckyLevel;
				updateBonusStatus ();
				return;
			}



		}

	}

	void updateBonusStatus ()
	{
		if (!isLevelClearState)
			return;
		// The button unlocks only on the lucky level itself, not on the levels leading up to it.
		if (selectedLevel == luckyLevels [luckyIndex])
		{
			ref_Bonus_btn.interactable = true;
			if (ref_HandPointing != null)
				ref_HandPointing.SetActive (true);
			if (ref_Locker != null)
				ref_Locker.enabled = false;
		}

	}

	private SoundController soundController;
	void Start ()
	{
		setLuckyLevelStatus ();
		soundController=FindObjectOfType<SoundController>();

	}

	public void openStore()
	{
	}


	public void showRewardPOP ()
	{
		//Random number
		luckyNo = Random.Range (1, ref_inventorySprites.Length);
		//show random sprite
		Debug.Log("HELLO " +luckyNo);
		ref_inventory.sprite = ref_inventorySprites [luckyNo - 1];

		// Only the values 1 to 3 pay out, as 100, 150 or 200 gold, and the cash is added to the
		// saved total.
		if (luckyNo == 1) {
			ref_bonusMsg.text = "You have been awarded with 100 Gold";
			Constants.SetTotalCash (100);
		} else if (luckyNo == 2) {
			ref_bonusMsg.text = "You have been awarded with 150 Gold";
			Constants.SetTotalCash (150);
		} else if (luckyNo == 3) {
			ref_bonusMsg.text = "You have been awarded with 200 Gold";
			Constants.SetTotalCash (200);
		}


		ref_congratsPanel.SetActive (true);

	}

	public void disableCongratsPanel ()
	{
		// Marks the bonus as claimed before moving on, so setLuckyLevelStatus skips it on the next
		// load.
		PlayerPrefs.SetInt ("luckyLevelStatus"+luckyIndex, 1);

		luckyIndex++;
		if (luckyIndex >= luckyLevels.Length)
		{
			// Clamped so the index stays valid after the last lucky level has been claimed.
			luckyIndex=luckyLevels.Length-1;
		}

		currentLuckyLevel=luckyLevels[luckyIndex];
		ref_BonusText.text = "On Level: "+currentLuckyLevel;

		ref_Bonus_btn.interactable = false;

		ref_congratsPanel.SetActive (false);
		if (ref_HandPointing != null)
			ref_HandPointing.SetActive (false);
		if (ref_Locker != null)
			ref_Locker.enabled = true;

	}

	// Update is called once per frame
	void Update ()
	{




	}

	public void bonusClick(){
		if(soundController!=null){
			soundController.ButtonSoundPlay();
		}
		ref_congratsPanel.SetActive(true);
	}

}
