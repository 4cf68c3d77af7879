/*
 * Runs the store popup. It slides in with a tween and fills three price labels from localized
 * store prices, falling back to fixed ones. Buying a pack subscribes to the purchase callback for
 * one result, adds cash on success, then unsubscribes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Store : MonoBehaviour {

	public TweenPosition tweenPos;
	public Text[] goldPrices;

	/// <summary>
	/// Fallback prices; 3 becomes the label "3.99$".
	/// </summary>
	public int[] PriceVales=new int[3]{3,5,7};
	
	void Start () {
		tweenPos.enabled = true;
		// Resetting first makes the slide replay from its start each time the store opens.
		tweenPos.ResetToBeginning();
		tweenPos.PlayForward();

		SetServerValues();

	}
	private void SetServerValues(){
		print ("server values");
		
		if (IntegrationManager.Instance.getLocalizePrice ("cp_1") != string.Empty) {
			goldPrices[0].text = IntegrationManager.Instance.getLocalizePrice ("cp_1");
		}
		if (IntegrationManager.Instance.getLocalizePrice ("cp_2") != string.Empty) {
			goldPrices[1].text = IntegrationManager.Instance.getLocalizePrice ("cp_2");
		}
		// The else belongs only to the third lookup, so an empty "cp_3" price rewrites all three
		// labels with fallbacks.
		if (IntegrationManager.Instance.getLocalizePrice ("cp_3") != string.Empty) {
			goldPrices[2].text = IntegrationManager.Instance.getLocalizePrice ("cp_3");
		}
		else {
			for(int i=0; i<3; i++)
				{
				goldPrices[i].text = PriceVales[i] + ".99$";
				}
		}	
	}
	public void BackBtnClicked()
	{
		// In MainMenu the object is destroyed, which lets UIController's PopUpObj check pass
		// again. In other scenes it is only hidden.
		if (SceneManager.GetActiveScene().name=="MainMenu")
		{
			Destroy (this.gameObject);
		}
		else
		this.gameObject.SetActive (false);
		

    }
	public void Back_BtnClicked()
	{
		this.gameObject.SetActive (false);
		
	}
	public void CurrencyPack(string val)
	{
		if (IntegrationManager.Instance) {
			// Subscribing before the purchase makes sure the result reaches the handler; the
			// handler unsubscribes after any result.
			IntegrationManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
			IntegrationManager.Instance.Purchase_Consumable (val); }
	}

	void Instance_OnItemPurchased (bool _result, string _productID)
   {

        if (_result&&_productID=="gp_1")
        {
           Constants.SetTotalCash(300);
		IntegrationManager.Instance.SetEvent("Gold PAck Purchased");
        }
        if (_result && _productID=="gp_2")
        {
            Constants.SetTotalCash(800);
		IntegrationManager.Instance.SetEvent("Gold PAck Purchased");
        }
        if (_result && _productID=="gp_3")
        {
            Constants.SetTotalCash(1200);
		IntegrationManager.Instance.SetEvent("Gold PAck Purchased");
        }

        IntegrationManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
    }
}
