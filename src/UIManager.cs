/*
 * Drives the in-game HUD. It picks which drive buttons show for the chosen control scheme and runs
 * a 3-2-1-GO countdown before enabling the buttons. It writes button presses into PlayerPrefs keys
 * ("Forward", "Reverse", "Steer", "Handbrake") as the shared input channel, which PlayerController
 * also zeroes on game over. It also handles the pause button and a siren toggle that swaps music,
 * car lights and icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour 
{

public GameObject vehicleContrlsPanel;
public GameObject left, right, forward, reverse, handbrake, steering;
public GameObject pausePanel, gameOverPanel, levelClearPanel, storePanel;

 public PlayerController playerController;

	SoundController soundController;

	/// <summary>
	/// Static, so it is shared across instances and persists after the scene changes.
	/// PlayerController sets it true on game over.
	/// </summary>
	public static bool isPlayerDieOnce;

	public GameObject BtnsPanel;

	public Text StartTimer;

	public GameObject carlights;
	public Sprite sirenActive;
	public Sprite sireninactive;
	public Image siren;
	/// <summary>
	/// True means the siren is off. Siren_button flips it on each press.
	/// </summary>
	public static bool Sound= true;
void OnEnable()
{
		if (IntegrationManager.Instance != null)
  {
   IntegrationManager.Instance.HideBanner();
  }
}

	void Start()
	{
  Init();
  playerController = FindObjectOfType<PlayerController>();
  soundController = FindObjectOfType<SoundController>();

		// Only "buttons", "tilt" and "steering" change the buttons. Any other name leaves them as
		// they are in the scene.
		ActiveControlsEnable(Constants.GetVehicleControl());
		if(playerController != null)
			playerController.controlType = Constants.GetVehicleControl();

		if(soundController != null)
		{
		soundController.StopMusicCheck();
		}

		VehicleControlsActiveStatus();

		// When the pref is nonzero, the static keeps whatever value it already had.
		if(PlayerPrefs.GetInt("isPlayerDieOnce")==0)
		{
			isPlayerDieOnce = false;
		}
		if(playerController != null)
		{
			carlights= playerController.lights;
		}
	}


	/// <summary>
	/// On the first run the control chooser is shown and the pref is set to 1.
	/// ControlSelectionBtnClicked calls this again after a choice, which then starts the countdown.
	/// </summary>
	public void VehicleControlsActiveStatus()
	{
	   if(PlayerPrefs.GetInt("VehicleControls") == 0)
		{
			vehicleContrlsPanel.SetActive(true);
			PlayerPrefs.SetInt("VehicleControls" ,1);
		}
		else
		{
				vehicleContrlsPanel.SetActive(false);
				StartCoroutine(GameStratingTimer());
		}
	}

		IEnumerator GameStratingTimer()
		{

			    // Drive buttons stay hidden for the whole countdown: "3" at 0.2 s, "2" at 0.8 s,
			    // "1" at 1.4 s, "GO" at 2.0 s, then cleared with music and buttons back at 2.6 s.
			    BtnsPanel.SetActive(false);

					yield return new WaitForSeconds(0.2f);
						if(soundController != null)
						{
				    soundController.TimeCounter();
						}
					StartTimer.text =  "3";


					yield return new WaitForSeconds(0.6f);
						if(soundController != null)
						{
			     	soundController.TimeCounter();
						}
					StartTimer.text =  "2";


					yield return new WaitForSeconds(0.6f);
						if(soundController != null)
						{
			     	soundController.TimeCounter();
		      }
					StartTimer.text =  "1";


					yield return new WaitForSeconds(0.6f);
					  if(soundController != null)
						{
			     	soundController.FinalTimerCounter();
		      }
					StartTimer.text =  "GO";


			   	yield return new WaitForSeconds(0.6f);
			      if(soundController != null)
						{
				    soundController.IngameMusicPlay();
		         }
			    	StartTimer.text = string.Empty;

			 	  BtnsPanel.SetActive(true);

					StopCoroutine("GameStratingTimer");
		}


	/// <summary>
	/// Seeds the input keys at 0 on first run, so reads made before any press see no input.
	/// </summary>
	public void Init()
	{

	if(!PlayerPrefs.HasKey("Forward"))
	{
	PlayerPrefs.SetFloat("Forward", 0);
	PlayerPrefs.SetFloat("Reverse", 0);
	PlayerPrefs.SetFloat("Steer", 0);
	PlayerPrefs.SetFloat("Handbrake", 0);
	}
	}

	/// <summary>
	/// Nothing happens when no PlayerController was found in Start.
	/// </summary>
	public void ControlSelectionBtnClicked(string controlName)
	{

	 if(playerController != null)
	 {
		playerController.controlType = controlName;
		vehicleContrlsPanel.SetActive(false);
		ActiveControlsEnable(controlName);
		Constants.SetVehicleControl(controlName);
		print("Active Controls "+ controlName);
		VehicleControlsActiveStatus();
		}
	}

	void ActiveControlsEnable(string controlName)
	{

		if(controlName.Equals("buttons"))
		{
		// Argument order is left, right, forward, reverse, handbrake, steering. "tilt" drops the
		// left and right buttons, and "steering" replaces them with the wheel.
		Controls(true, true, true, true, true, false);
	   }
		else if(controlName.Equals("tilt"))
		{
		Controls(false, false, true, true, true, false);
	   }
		else if(controlName.Equals("steering"))
		{
		Controls(false, false, true, true, true, true);
	   }

	}

	public void Controls(bool l, bool r , bool f, bool rv, bool h, bool s)
	{
	left.SetActive(l);
	right.SetActive(r);
	forward.SetActive(f);
	reverse.SetActive(rv);
	handbrake.SetActive(h);
	steering.SetActive(s);
	}


	public void PointerForwardDown() {
	PlayerPrefs.SetFloat("Forward", 1);
	}

	public void PointerForwardUp() {
	 PlayerPrefs.SetFloat("Forward", 0);
	}

	public void PointerReverseDown()
	{
	 PlayerPrefs.SetFloat("Reverse", 1);
	}

	public void PointerReverseUp()
	{
	 PlayerPrefs.SetFloat("Reverse", 0);
	}

	public void PointerRightDown()
	{
	 PlayerPrefs.SetFloat("Steer", 1);
	}

	public void PointerRightUp()
	{
	 PlayerPrefs.SetFloat("Steer", 0);
	}

	public void PointerLeftDown()
	{
	 // Steering shares one key: -1 for left, 1 for right. Releasing either writes 0, even if the
	 // other is still held.
	 PlayerPrefs.SetFloat("Steer", -1);
	}

	public void PointerLeftUp()
	{
	 PlayerPrefs.SetFloat("Steer", 0);
	}

	public void PointerHandbrakeDown()
	{
	 PlayerPrefs.SetFloat("Handbrake", 1);
	 // Pressing the handbrake also releases the throttle.
	 PlayerPrefs.SetFloat("Forward", 0);
	}

	public void PointerHandbrakeUp()
	{
	 PlayerPrefs.SetFloat("Handbrake", 0);
	}

	public void BtnPressed(string btnName)
	{
		StartCoroutine (Delay (btnName));
	}

	 /// <summary>
	 /// Plays the click sound and waits 0.2 s before acting. Only "PauseBtn" is handled.
	 /// </summary>
	 IEnumerator Delay(string actionName)
	{
	    if(soundController != null)
			{
	     soundController.ButtonSoundPlay();
			}
		yield return new WaitForSeconds(0.2f);
		switch(actionName)
		{
	    case "PauseBtn":
		    	pausePanel.SetActive(true);
				if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.OnGamePause();
            IntegrationManager.Instance.SetEvent("GamePause");
        }
				

		    	break;
		}

		StopCoroutine("Delay");
	}

	public void Siren_button()
	{
		// Turning the siren on plays the siren sound, lights the car and shows the active icon.
		// Turning it off restores in-game music and the inactive icon.
		if(Sound)
		{
			if(soundController != null)
			{
		        soundController.IngamePoliceSiren();
			}
		   Sound = false;
		   print("Siren");
		   carlights.SetActive(true);
		   siren.sprite=sirenActive;
		}
		else if (!Sound)
		{
				if(soundController != null)
				{
		         soundController.IngameMusicPlay();
	         }
		     Sound = true;
		     carlights.SetActive(false);
		     siren.sprite=sireninactive;
		     print("music");
		}
	}


} 
