/*
 * Handles the player vehicle's collisions. Hitting a "Hurdles" object ends the run: it hides the
 * drive buttons, zeroes the PlayerPrefs input keys that UIManager's buttons write, stops the
 * rigidbody, plays the game-over sound and shows the game-over UI 2.5 s later. Entering a "Star"
 * trigger spawns particles, removes the star and adds to UIController.LevelStar.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour 
{

    public GameObject vehicleBody;

	public GameObject starParticlesEffect;

	 SoundController soundController;

    [HideInInspector]
    public string controlType = "Buttons";

	public GameObject lights;

	public GameObject Camera;

  UIManager uimanager;

  bool OnceCall;

  void Start ()
  {
    soundController  =  FindObjectOfType<SoundController>();
		uimanager  =  FindObjectOfType<UIManager>();

  }




	public void OnCollisionEnter(Collision coll)
	{

		if(vehicleBody.tag.Equals("Player") && coll.gameObject.tag.Equals("Hurdles"))
		{

			uimanager.left.SetActive(false);
			uimanager.right.SetActive(false);
			uimanager.forward.SetActive(false);
			uimanager.reverse.SetActive(false);
			uimanager.handbrake.SetActive(false);
			uimanager.steering.SetActive(false);


			print("Game Over");
			// Resetting these keys drops any button still held, since releasing a hidden button
			// can no longer write 0.
			PlayerPrefs.SetFloat("Forward", 0);
			PlayerPrefs.SetFloat("Reverse", 0);
			PlayerPrefs.SetFloat("Steer", 0);
			PlayerPrefs.SetFloat("Handbrake", 0);
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			if(soundController != null )
			{
			 soundController.GameOverSound();
			 soundController.GetComponent<AudioSource>().loop = false;
      }
			Camera.SetActive(true);
			Invoke("Delay", 2.5f);
		
		}

    }
	

	void OnTriggerEnter(Collider coll)
	{

		if(vehicleBody.tag.Equals("Player") && coll.gameObject.tag.Equals("Star"))
		{
		    GameObject g = Instantiate(starParticlesEffect);
			g.transform.position= coll.gameObject.transform.position;
			// The star's parent is destroyed, so the collider is expected to sit on a child of the
			// collectible.
			Destroy(coll.gameObject.transform.parent.gameObject);
			print("star collide");
			if(soundController != null)
			{
			soundController.StarsSoundPlay();
}
			UIController.LevelStar ++;
		
		}

    }

  void Delay()
  {
  // OnceCall keeps repeated hurdle hits from showing the panel and reporting the failure more than
  // once.
  if(!OnceCall)
  {
  FindObjectOfType<UIManager>().gameOverPanel.SetActive(true);
	FindObjectOfType<UIManager>().BtnsPanel.SetActive(false);
       if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.OnGameFailed();
            IntegrationManager.Instance.SetEvent("GameFail  Level" + UIController.SelectedLevel);
        }

  OnceCall = true;
   PlayerPrefs.SetInt("isPlayerDieOnce", 0);
   UIManager.isPlayerDieOnce = true;
   }
  }


}
