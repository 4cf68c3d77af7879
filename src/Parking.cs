/*
 * Parking-spot trigger that tracks each of the four wheels by tag. The spot's material shows its
 * state: mat[0] empty, mat[1] some wheels in, mat[2] all four wheels in and timing, mat[3] parked.
 * While all four wheels stay inside, a radial timer fills. When it is full, a success sound plays
 * and the level-clear panel opens after a delay. Any wheel that leaves plays the wrong-parking
 * sound, and the timer resets only when every wheel is out.
 */
using UnityEngine;
using UnityEngine.UI;
public class Parking : MonoBehaviour
{
	bool AllWheelsOnParkingPlane;

	public UnityEngine.UI.Image timerImg;
	public Material[] mat;

	/// <summary>
	/// mat must hold at least four materials, since indices 0 to 3 are used.
	/// </summary>
	public MeshRenderer rend;

	bool Wheel_FL;
	bool Wheel_FR;
	bool Wheel_BL;
	bool Wheel_BR;

	private SoundController soundController;

	void Start ()
	{
		if(soundController==null)
		{
			soundController=FindObjectOfType<SoundController>();
		}
		rend.material = mat [0];

		timerImg.fillAmount = 0;
	}

	void OnTriggerEnter (Collider coll)
	{
		//////////// For wheel interaction //////////
		if (coll.gameObject.tag.Equals ("Wheel_FL")) {
			rend.material = mat [1];
			Wheel_FL = true;

		}

		if (coll.gameObject.tag.Equals ("Wheel_FR")) {
			rend.material = mat [1];
			Wheel_FR = true;

		}

		if (coll.gameObject.tag.Equals ("Wheel_BL")) {
			rend.material = mat [1];
			Wheel_BL = true;

		}

		if (coll.gameObject.tag.Equals ("Wheel_BR")) {
			rend.material = mat [1];
			Wheel_BR = true;

		}
	}

	void OnTriggerStay (Collider coll)
	{

		// Unity calls this once per physics step for each collider inside the trigger, so the
		// timer fills faster when more colliders overlap.
		if (!AllWheelsOnParkingPlane && Wheel_FL && Wheel_FR && Wheel_BL && Wheel_BR)
		{
			rend.material = mat [2];
			timerImg.gameObject.transform.parent.gameObject.SetActive(true);
			timerImg.enabled = true;

			// Image.fillAmount is clamped to 0..1, so after 334 steps (0.003 * 334 = 1.002) it
			// sits at exactly 1 and the equality check below passes.
			timerImg.fillAmount = timerImg.fillAmount + 0.003f;

			// This stays true on every later step, so OncePlaySound guards against running the
			// success logic again.
			if (timerImg.fillAmount == 1) {
				
				rend.material = mat [3];

				timerImg.color = Color.green;
				OncePlaySound();
			}
		}
	}

	void OnTriggerExit (Collider coll)
	{
		//////////// For wheel interaction //////////
		if (coll.gameObject.tag.Equals ("Wheel_FL")) {
			rend.material = mat [1];
			Wheel_FL = false;
			if(soundController!=null)
				soundController.WrongParking();

		}

		if (coll.gameObject.tag.Equals ("Wheel_FR")) {
			rend.material = mat [1];
			Wheel_FR = false;
			if(soundController!=null)
				soundController.WrongParking();
		}

		if (coll.gameObject.tag.Equals ("Wheel_BL")) {
			rend.material = mat [1];
			Wheel_BL = false;
			if(soundController!=null)
				soundController.WrongParking();
		}

		if (coll.gameObject.tag.Equals ("Wheel_BR")) {
			rend.material = mat [1];
			Wheel_BR = false;
			if(soundController!=null)
				soundController.WrongParking();
		}

		// A partial exit keeps the timer's progress. It is cleared only once all four wheels are
		// out.
		if (!Wheel_FL && !Wheel_FR && !Wheel_BL && !Wheel_BR) {

			rend.material = mat [0];

			timerImg.fillAmount = 0;

			timerImg.gameObject.transform.parent.gameObject.SetActive(false);
			timerImg.enabled = false;
			timerImg.fillAmount =0;
			timerImg.color=Color.blue;
		}

	}

	bool oncePlay;
	void OncePlaySound()
	{
		if(!oncePlay)
		{
			FindObjectOfType<UIManager>().BtnsPanel.SetActive(false);
			
			if(soundController!=null)
			soundController.RightParking();

			oncePlay=true;
			// Invoke uses scaled time, so the panel opens 2.5 game seconds after parking succeeds.
			Invoke("Delay",2.5f);
			
			if(soundController!=null)
			soundController.LevelCompleteSound();
		}
	}

	bool OnceCall;
	
	void Delay()
	{
		if(!OnceCall)
		{
			FindObjectOfType<UIManager>().levelClearPanel.SetActive(true);
			
			if(soundController!=null)
				soundController.LevelCompleteSound();

			if(IntegrationManager.Instance!=null)
			{
				IntegrationManager.Instance.OnGameCompleted();
				IntegrationManager.Instance.SetEvent("Game Complete , level"+UIController.SelectedLevel);
			}

			// Odd level numbers, such as 1 and 3, also show the rate popup.
			if(UIController.SelectedLevel%2==1)
			{
				IntegrationManager.Instance.ShowRateUsPopUp();
			}
			OnceCall=true;
		}
	}

	void SOundDelay()
	{
	}
}
