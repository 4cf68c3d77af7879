using UnityEngine;

/// <summary>
/// Garage: a vehicle or colour button makes it the active one and opens the purchasing pop-up, as a
/// confirmation when the saved cash covers its price, else as the not-enough-gold warning.
/// </summary>
public class VehicleSelection : MonoBehaviour {

	public int[] vehiclePrices;
	public int[] colorPrices;
	public PurchasingPopUp purchasingPopUp;

	int activeVehicle;
	int activeColor;

	public void BuyVehicleBtnClicked (int index)
	{
		activeVehicle = index;
		OpenPurchasingPopUp (true, vehiclePrices [index]);
	}

	public void BuyColorBtnClicked (int index)
	{
		activeColor = index;
		OpenPurchasingPopUp (false, colorPrices [index]);
	}

	void OpenPurchasingPopUp (bool isVehicle, int price)
	{
		purchasingPopUp.PurchasingType = isVehicle;
		purchasingPopUp.isPurchase = Constants.GetTotalCash () >= price;
		purchasingPopUp.gameObject.SetActive (true);
	}

	// LevelManager spawns the bought vehicle in the next level.
	public void PurchaseActiveVehicle ()
	{
		Constants.ConsumeTotalCash (vehiclePrices [activeVehicle]);
		PlayerPrefs.SetInt ("Vehicle_" + activeVehicle, 1);
		PlayerPrefs.SetInt ("SelectedVehicle", activeVehicle);
	}

	// LevelManager puts the saved colour on the car in the next level.
	public void PurchaseActiveColor ()
	{
		Constants.ConsumeTotalCash (colorPrices [activeColor]);
		PlayerPrefs.SetInt ("SelectedVehicleColor", activeColor);
	}
}
