/*
 * Runs the main menu. Static fields carry the chosen mission mode, level and star count to
 * LevelSelection, Loading and later scenes. It shows cash and score, routes button clicks to
 * sounds, the integration manager, popups and the mission-mode tweens, and sets PlayerPrefs flags
 * when non-consumable purchases succeed. "Unlock_All" is the flag that LevelSelection.UnlockAll
 * reads.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;


public class UIController : MonoBehaviour {
	
	public Text totalCash;
	public Text totalScore;

	private LevelSelection levelSelection;
	SoundController soundController;

	public TweenPosition[] missionModeAnim;

	/// <summary>
	/// Static fields survive scene loads, so choices made here are still readable in later scenes.
	/// </summary>
	public static int SelectedMissionMode = 1;
	public static int SelectedLevel = 1;
	public static int LevelStar = 1;

	public GameObject storeUI;
	public GameObject freeCash;
	public GameObject moreGames;
	public Text unlockAll_txt;

	/// <summary>
	/// The open store or free-cash popup; while it is not null, no second popup is created.
	/// </summary>
	GameObject PopUpObj;


	void OnEnable()
	{
		// On first activation OnEnable runs before Start, so this branch only acts when the menu
		// is enabled again later.
		if(soundController != null)
		{
			soundController.MenuMusicPlay();
			soundController.GetComponent<AudioSource> ().loop = this.enabled;
			soundController.GetComponent<AudioSource> ().loop = true;
		}

		print("total cash :"+Constants.GetTotalCash());

	}

	void Start () 
	{
		if (IntegrationManager.Instance != null)
			IntegrationManager.Instance.ShowBanner ();

		// Both counters are reset every time the menu starts.
		PlayerPrefs.SetInt("VideoPlayCounter", 0);
		UpdateTotalCashUI();

		levelSelection=FindObjectOfType<LevelSelection>();
		soundController=FindObjectOfType<SoundController>();
		if(soundController != null)
			soundController.MenuMusicPlay();

		TotalScoreUIUpdate();

		PlayerPrefs.SetInt ("isPlayerDieOnce" , 0);

		if(soundController != null)
		{
			soundController.MenuMusicPlay();
			soundController.GetComponent<AudioSource> ().loop = this.enabled;
			soundController.GetComponent<AudioSource> ().loop = true;
		}

		// The flag is cleared before the popup, so the popup shows once each time it is set.
		if(BaseUI.show)
		{
			BaseUI.show = false;
			IntegrationManager.Instance.ShowRemoveAdsPopUp();
		}
		SetServerValues();
	}
    public void UnlockAll(string val)
    {
		if (IntegrationManager.Instance) {
			IntegrationManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
			IntegrationManager.Instance.Purchase_NonConsumable(val); }
    }

    public void Removeads()
    {
		if (IntegrationManager.Instance) {
			IntegrationManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
			IntegrationManager.Instance.Purchase_NonConsumable("remove_ads");}
    }

	void Update()
	{
		// Refreshing every frame shows cash changes from purchases without any explicit call.
		UpdateTotalCashUI();
	}
     void Instance_OnItemPurchased (bool _result, string _productID)
    {

        // LevelSelection reads this flag on its next enable and unlocks all ten levels of the
        // selected mode.
        if (_result && _productID=="unlock_all")
        {
            PlayerPrefs.SetInt("Unlock_All",1);
        }

        if (_result && _productID=="remove_ads")
        {
            PlayerPrefs.SetString("RemoveAds" , "true");
        }
		
		IntegrationManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
    }

	void SetServerValues(){
				print ("server values");
				// The fixed text is used only when the lookup returns null.
				if (IntegrationManager.Instance.getLocalizePrice ("unlock_all") != null) {
			unlockAll_txt.text = IntegrationManager.Instance.getLocalizePrice ("unlock_all");
				} else {
						unlockAll_txt.text = "8.99$";
				}
		}
	
	void OnApplicationQuit()
	{
		// ToBinary stores the local time as a long that DateTime.FromBinary can restore.
		PlayerPrefs.SetString ("NowDate", System.DateTime.Now.ToBinary ().ToString ());
	}
	public void TotalScoreUIUpdate()
	{
		totalScore.text = Constants.GetTotalScore().ToString();
	}
	
	//Mission Mode Filters
	public void PressedMissionMode(int val)
	{
		// The mode is set before the refresh, because CheckToUpdateLevelsUnlock reads this static
		// field.
		SelectedMissionMode = val;
		PlayTweenAnim(1);
		levelSelection.CheckToUpdateLevelsUnlock();
		if(soundController != null)
			soundController.ButtonSoundPlay();
		print("SelectedMissionMode "+SelectedMissionMode);
		if(IntegrationManager.Instance != null)
			IntegrationManager.Instance.HideBanner();
	}
	
	public void ExitBtnClicked()
	{
		 if (IntegrationManager.Instance) {
					IntegrationManager.Instance.OnExitScreen ();
					IntegrationManager.Instance.SetEvent ("Exit Screen");
			}
		if(soundController != null)
			soundController.ButtonSoundPlay();
	}

	public void SettingBtnClicked()
	{
		if(soundController != null)
			soundController.ButtonSoundPlay();
	}
	
	public void DailyBonusBtnClicked()
	{
		if(soundController != null)
			soundController.ButtonSoundPlay();
	}
	
	public void MoreGameBtnClicked()
	{
		if(soundController != null)
			soundController.ButtonSoundPlay();

		if (IntegrationManager.Instance) {
			IntegrationManager.Instance.SetEvent ("setting screen");
			IntegrationManager.Instance.OnSettingScreen();
		}
		moreGames.SetActive (true);
	}

	public void FreeCashBtnClicked()
	{
		if(soundController != null)
			soundController.ButtonSoundPlay();
		// Only one popup at a time; a destroyed popup compares equal to null in Unity, which
		// allows it to open again.
		if(PopUpObj == null)
			PopUpShow(freeCash);
	}

	public void StoreBtnClicked()
	{
		if(soundController != null)
			soundController.ButtonSoundPlay();
		if(PopUpObj == null)
			PopUpShow(storeUI);
	}

	void PopUpShow(GameObject popUp)
	{
		PopUpObj=Instantiate (popUp);
		// Passing false keeps the prefab's local layout under this object instead of its world
		// position.
		PopUpObj.transform.SetParent (transform,false);
	}
	public void PlayTweenAnim(int animMode)
	{
		for (int i = 0; i < missionModeAnim.Length; i++) {
			if(animMode == 1)
				missionModeAnim[i].PlayReverse();
			else
				missionModeAnim[i].PlayForward();
		}
	}
	public void UpdateTotalCashUI()
	{
		totalCash.text=Constants.GetTotalCash().ToString();
	}
public void RateUsBtn(){
	Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);
}
}
