/*
 * Runs the splash screen. It starts menu music when a SoundController exists and keeps the screen
 * awake. The first tap loads MainMenu, hides the listed objects and shows loading text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashUI : MonoBehaviour {

	SoundController soundController;
	public GameObject[] hideObj;
	private bool isSceneClicked;
	
	public Text Loading_txt;

	// Use this for initialization
	void Start () {

		if(FindObjectOfType<SoundController>()!= null)
		{
			
			soundController = FindObjectOfType<SoundController>();
			soundController.MenuMusicPlay();
		}


		isSceneClicked = false;

		//Disable Screen SleepTimeout
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void SceneChange()
	{
		// The flag makes every tap after the first do nothing.
		if(!isSceneClicked)
		{
			SceneManager.LoadScene ("MainMenu");
			HideObjects();
			Loading_txt.text = "Loading...";
			isSceneClicked = true;
		}
	}
	void HideObjects(){
		for (int i = 0; i < hideObj.Length; i++) {
			hideObj [i].SetActive (false);
		}
	}

}
