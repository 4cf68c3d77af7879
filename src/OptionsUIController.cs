/*
 * Runs the settings panel for music, sound and vehicle control. On start it reads the stored flags
 * through Constants to pick the button sprites. Each click flips the flag, swaps the sprite and
 * plays a click through the SoundController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsUIController : MonoBehaviour {

	public Sprite btnOn_Img;
	public Sprite btnOff_Img;

	public Image music_Img;
	public Image sound_Img;

	SoundController soundController;
	public Sprite checkboxOn;
	public Sprite checkboxOff;

	public Image tilt_Img;
	public Image button_Img;
	
	void Start () {
		
		setBtns ();
		soundController = FindObjectOfType<SoundController>();
		VehicleControlsUpdateUI();
	}
	
	void setBtns()
	{
		if(!PlayerPrefs.HasKey("music"))
		{
			// A missing key is seeded with 0 and shown as on; the click handlers store 0 for on
			// and 1 for off.
			PlayerPrefs.SetInt("music", 0);
			music_Img.sprite = btnOn_Img;
		}
		else
		{
			if(Constants.isMusicOn())
				music_Img.sprite = btnOn_Img;
			else
				music_Img.sprite = btnOff_Img;
		}
		
		if(!PlayerPrefs.HasKey("sound"))
		{
			PlayerPrefs.SetInt("sound", 0);
			sound_Img.sprite = btnOn_Img;
		}
		else
		{
			if(Constants.isSoundOn())
				sound_Img.sprite = btnOn_Img;
			else
				sound_Img.sprite = btnOff_Img;
		}
	}
	
	public void MusicClicked()
	{
		if (Constants.isMusicOn ()) {
			music_Img.sprite = btnOff_Img;
			Constants.setMusic(1);
			// Music stops when switched off and menu music restarts when switched on.
			soundController.StopMusicCheck();
		}
	
		else
		{
			music_Img.sprite = btnOn_Img;
			Constants.setMusic(0);
			soundController.MenuMusicPlay();
		}
		soundController.ButtonSoundPlay();
	}
	
	public void SoundClicked()
	{
		if(Constants.isSoundOn())
		{
			sound_Img.sprite = btnOff_Img;
			Constants.setSound(1);
		}
		else
		{
			sound_Img.sprite = btnOn_Img;
			Constants.setSound(0);
		}
		soundController.ButtonSoundPlay();
	}
	
	public void BackPressed()
	{
		
		if(soundController != null)
			soundController.ButtonSoundPlay();
	
		// Frees assets that no loaded object still references.
		Resources.UnloadUnusedAssets ();
	}

	void VehicleControlsUpdateUI()
	{
		// Any stored value other than "tilt" shows the buttons option as checked.
		if (Constants.GetVehicleControl () == "tilt") {
						tilt_Img.sprite = checkboxOn;
						button_Img.sprite = checkboxOff;

			
		} else {
				tilt_Img.sprite = checkboxOff;
				button_Img.sprite = checkboxOn;
						
				}
	}
	/// <summary>
	/// The value comes from the UI event; anything other than "tilt" stores "buttons".
	/// </summary>
	public void CheckBoxClicked(string val)
	{
		if (val == "tilt") {
						tilt_Img.sprite = checkboxOn;
						button_Img.sprite = checkboxOff;
						Constants.SetVehicleControl("tilt"); 
				} 
		else 
		{
				tilt_Img.sprite = checkboxOff;
				button_Img.sprite = checkboxOn;
				Constants.SetVehicleControl("buttons"); 
				}

		soundController.ButtonSoundPlay();
	}
}
