/*
 * Stores the player's choice of vehicle control scheme, plays a button sound if a SoundController
 * was found, then hides this object.
 */
using UnityEngine;

public class VehicleSettings : MonoBehaviour
{
	private SoundController soundController;

	void Start () {
		soundController = FindObjectOfType<SoundController>();
	}
	public void ControlSelection(string val)
	{
		if(soundController!=null)
		{
			soundController.ButtonSoundPlay();
		}
		// Any value other than exactly "tilt", including null, selects buttons.
		if(val=="tilt")
		{
			Constants.SetVehicleControl("tilt");
		}
		else
		{
			Constants.SetVehicleControl("buttons");
		}
		this.gameObject.SetActive(false);
	}
}
