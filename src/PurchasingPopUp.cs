/*
 * Yes/no purchase prompt for VehicleSelection. The flags set before the panel is enabled choose
 * between two layouts: a confirmation that calls the vehicle or color purchase, or a
 * not-enough-gold warning with a link to the store.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasingPopUp : MonoBehaviour {

	/// <summary>
	/// Read in OnEnable, so it must be set before the panel is activated for the right layout to
	/// show.
	/// </summary>
	public bool isPurchase;

	/// <summary>
	/// When true, Yes buys the active vehicle. When false, Yes buys the active color.
	/// </summary>
	public bool PurchasingType;
	public Text msg;
	public Text title;

	public GameObject noBtn;
	public GameObject yesBtn;
	public GameObject backBtn;
	public GameObject storeBtn;
	public GameObject storePop;

	void OnEnable()
	{
		// Runs on every activation, so a reused panel picks up the current flag each time.
		PopUpInit();
		print("isPurchasing "+isPurchase);
	}

	void PopUpInit()
	{
		if(isPurchase)
		{
			noBtn.SetActive(true);
			yesBtn.SetActive(true);
			backBtn.SetActive(false);
			storeBtn.SetActive(false);
			msg.text="Are You Sure ?";
			title.text="Confirmation";
		}
		else
		{
			noBtn.SetActive(false);
			yesBtn.SetActive(false);
			backBtn.SetActive(true);
			storeBtn.SetActive(true);
			msg.text="Not Enough Gold To Buy This \n Go To Store"; 
			title.text="Warning";
		}
	}
	
	public void NoBtnClicked ()
	{
		BackBtnClicked();
	}

	public void YesBtnClicked ()
	{

		if(PurchasingType)
		{
			FindObjectOfType<VehicleSelection>().PurchaseActiveVehicle();
		}
		else
		{
			FindObjectOfType<VehicleSelection>().PurchaseActiveColor();
		}

		// The prompt closes whether or not the purchase call did anything.
		BackBtnClicked();
	}

	public void BackBtnClicked ()
	{
		this.gameObject.SetActive(false);
	}

	public void StoreBtnClicked ()
	{
		// Opens the store on top of this prompt without hiding the prompt.
		storePop.SetActive(true);
	}

}
