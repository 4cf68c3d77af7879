/*
 * Handles a quit prompt. Yes plays a click and quits the application; No plays a click and frees
 * unused assets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitUIController : MonoBehaviour {
	
	void Start () {
		soundController = FindObjectOfType<SoundController>();
	}
	SoundController soundController;
	public AudioClip clickClip;

	public void YesPressed()
	{
		
		soundController.ButtonSoundPlay();

		Application.Quit();
	}
	
	public void NoPressed()
	{
		
		soundController.ButtonSoundPlay();
		Resources.UnloadUnusedAssets ();
	}
}
