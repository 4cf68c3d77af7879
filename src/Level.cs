/*
 * Holds one level's spawn point, arrow targets and time limit. It counts the time down each frame,
 * and when time runs out it shows the game-over panel and an ad once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ChartboostSDK;
public class Level : MonoBehaviour {

	//Level data
	public Transform vehiclePos;
	public List <GameObject> ArrowTargetList;
	public float time =100; // In seconds
	public Text TimeText;
	private UIManager ui_manager;
	bool OnceCall;
	// Use this for initialization
	void Start () {
		ui_manager = FindObjectOfType<UIManager> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(time > 0)
		{
			// The display is rounded, so 99.6 seconds left shows as 100.
			TimeText.text ="Time Left:"+Mathf.Round(time);
			time -= Time.deltaTime;
		}

		// OnceCall stops the panel, the ad and the flag writes from repeating on every frame after
		// time reaches zero.
		if (time <= 0 && !OnceCall)
		{
			FindObjectOfType<UIManager>().gameOverPanel.SetActive(true);
			FindObjectOfType<UIManager>().BtnsPanel.SetActive(false);
			if (Chartboost.hasInterstitial(CBLocation.Default))
			{
				IntegrationManager.Instance.ShowChartBoost_RewardedVideo();
			}
			else if (IntegrationManager.Instance != null)
			{
				IntegrationManager.Instance.ShowUnity_SkipableVideo();
			}
			OnceCall = true;
			PlayerPrefs.SetInt("isPlayerDieOnce",0);
			// This static flag tells LevelCompleteUI not to award the extra star.
			UIManager.isPlayerDieOnce=true;
		}

 
	}
}
