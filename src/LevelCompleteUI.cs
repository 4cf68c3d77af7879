/*
 * Level-clear panel. It awards stars, unlocks the next level, and shows and saves fixed bonuses.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteUI : BaseUI {


	public Text levelBonus_lbl;
	public Text starCollectBonus_lbl;
	public Text ringBonus_lbl;
	public Text totalBonus_lbl;

	int levelBonus;
	int starBonus;
	int ringBonus;
	int totalBonus;
	public GameObject doubleBonusBtn;
	public AudioClip scoreCounter_Clip;

	void OnEnable()
	{
	}

	void Start () {

		// The extra star is only added if the player has not died or timed out during this level.
		if(!UIManager.isPlayerDieOnce)
			UIController.LevelStar++;

		LevelSelection.SetTotalUnlockLevels ();

		// The stored star count only ever rises. A replay with fewer stars keeps the previous
		// best.
		if (LevelSelection.GetTotalStarsInEachLevel (UIController.SelectedLevel) < UIController.LevelStar) {

			LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);
		}

		UpdateUI ();
	}

	private void UpdateUI()
	{
		levelBonus = 100;
		starBonus = 50;
		// ringBonus is never assigned in this class, so it stays 0 and the total is 100 + 50 =
		// 150.
		totalBonus = levelBonus + starBonus + ringBonus;

		levelBonus_lbl.text =string.Empty + levelBonus;
		starCollectBonus_lbl.text =string.Empty + starBonus;
		ringBonus_lbl.text = string.Empty+ringBonus;
		totalBonus_lbl.text =string.Empty + totalBonus;
		// Both calls add to the saved totals: the score gets the whole 150, and the cash gets only
		// the 50 star bonus.
		Constants.SetTotalScore (totalBonus);
		Constants.SetTotalCash (starBonus);
	}

	public void NextPressed(){
		Time.timeScale = 1;
		Home ();
	}

}
