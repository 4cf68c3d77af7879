/*
 * Shared pause-menu behaviour for the UI panels. Showing a panel freezes game time. Resume, Replay
 * and Home set time and audio running again before they hide the panel or load a scene. The other
 * two buttons open panels owned by UIManager.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
public class BaseUI : MonoBehaviour 
{
	SoundController soundController;
	private UIManager uiManager;
	void OnEnable()
	{
		// Any panel that derives from this class pauses physics, animations and scaled timers for
		// as long as it is shown.
		Time.timeScale = 0f;
	}

	void Start()
	{
		soundController=FindObjectOfType<SoundController>();
	}

	/// <summary>
	/// Static, so the flag survives the scene load in Home and other scripts can read it later.
	/// </summary>
	public static bool show=false;
	public void Replay () 
	{
		if (IntegrationManager.Instance != null)
		{

			IntegrationManager.Instance.OnReplayButton();
		}
		if(soundController!=null)
		{
			soundController.ButtonSoundPlay();
			soundController.GetComponent<AudioSource> ().loop = enabled;
		}
		// Time scale and audio are restored first, because the reloaded scene would otherwise
		// start frozen or silent.
		Time.timeScale=1f;
		AudioListener.volume = 1;
		AudioListener.pause = false;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void Home () 
	{
		if(soundController!=null)
		{
			soundController.ButtonSoundPlay();
			soundController.GetComponent<AudioSource> ().loop = enabled;
		}
		Time.timeScale=1f;
		AudioListener.volume = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("MainMenu");

		if (IntegrationManager.Instance != null)
		{

			IntegrationManager.Instance.OnHomeButton();
		}
		// The flag is set only for even level numbers, for example on levels 2 and 4 but not on 3.
		if(UIController.SelectedLevel%2==0)
			show=true;
	}

	public void Resume () 
	{
		if(soundController!=null)
			soundController.ButtonSoundPlay();
		AudioListener.volume = 1;
		AudioListener.pause = false;
		Time.timeScale=1f;
		// Hiding the panel is all that is needed here, since time was restored on the line above.
		gameObject.SetActive (false);
	}

	public void VehicleSettingsClicked () 
	{
		FindObjectOfType<UIManager>().vehicleContrlsPanel.SetActive (true);
	}

	public void StoreBtnClicked () 
	{
		FindObjectOfType<UIManager>().storePanel.SetActive (true);
	}


}
