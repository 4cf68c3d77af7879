/*
 * Runs the loading screen. The bar grows by 0.01 each frame until it is full, then the bar panel
 * hides and the continue button appears. The continue button hides the banner and loads the
 * GamePlay scene after 0.1 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	public Image ProgressBarSlider;
	public GameObject ProgressBarPanel;
	bool isProgBarStart;
	public GameObject continueBtn;

	SoundController soundController;
	public Text levelNo;
	void OnEnable()
	{
		isProgBarStart = true;
		IntegrationManager.Instance.OnLoadingScreen ();
	}
	void Start()
	{
		soundController = FindObjectOfType<SoundController> ();
		LevelNoHeadingUpdateUI();
	}
	void Update()
	{
		
		// At 0.01 per frame an empty bar fills in about 100 frames. Clearing the flag stops any
		// further growth.
		if (ProgressBarSlider.fillAmount <= 1 && isProgBarStart) {
			ProgressBarSlider.fillAmount+=0.01f;
			print ("Scene Loading Update");
			if(ProgressBarSlider.fillAmount >= 1)
			{
				isProgBarStart =false;
				continueBtn.SetActive(true);
				ProgressBarPanel.SetActive(false);
			}
		}
	}

	void LevelNoHeadingUpdateUI()
	{
		// Shows the static level chosen on the level selection screen.
		levelNo.text = "level # "+UIController.SelectedLevel;
	}

	public void ContinueBtnClicked()
	{
		if (IntegrationManager.Instance != null)
			IntegrationManager.Instance.HideBanner ();
		// The scene loads after the delay, so the click sound is triggered before the load starts.
		StartCoroutine (WaitForDelay(1));
	
		if(soundController != null)
			soundController.ButtonSoundPlay();
	}
	
	IEnumerator WaitForDelay(int val)
	{
		yield return new WaitForSeconds (0.1f);
		
		if (val == 1) {
						SceneManager.LoadScene ("GamePlay");

						print ("WaitForDelay Scene Loading Update");
				}

	}
}
