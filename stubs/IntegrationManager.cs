// Stand-in for IntegrationManager, the ads, in-app billing and analytics service layer. No ad network,
// store or analytics server is here: every call prints what was asked, no ad is shown and no reward
// granted, prices are unknown (string.Empty), and billing answers unpaid.
using System;
using UnityEngine;

public class IntegrationManager : MonoBehaviour
{
	public static IntegrationManager Instance;

	/// <summary>Makes billing answer paid. Only a test's own call sets it.</summary>
	public static bool purchasesPaid;

	/// <summary>The result of a purchase and the product's id.</summary>
	public event Action<bool, string> OnItemPurchased;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	static void Ask(string what)
	{
		print("[integration] " + what);
	}

	public string getLocalizePrice(string productID)
	{
		return string.Empty;
	}

	public void Purchase_Consumable(string productID)
	{
		Purchase(productID);
	}

	public void Purchase_NonConsumable(string productID)
	{
		Purchase(productID);
	}

	void Purchase(string productID)
	{
		Ask("purchase " + productID + (purchasesPaid ? ": paid" : ": unpaid"));
		OnItemPurchased?.Invoke(purchasesPaid, productID);
	}

	public void SetEvent(string eventName) { Ask("event " + eventName); }

	public void ShowBanner() { Ask("ShowBanner"); }

	public void HideBanner() { Ask("HideBanner"); }

	public void ShowUnityAds_RewardedVideo() { Ask("ShowUnityAds_RewardedVideo"); }

	public void ShowUnity_SkipableVideo() { Ask("ShowUnity_SkipableVideo"); }

	public void ShowChartBoost_RewardedVideo() { Ask("ShowChartBoost_RewardedVideo"); }

	public void ShowRemoveAdsPopUp() { Ask("ShowRemoveAdsPopUp"); }

	public void ShowRateUsPopUp() { Ask("ShowRateUsPopUp"); }

	public void OnLoadingScreen() { Ask("OnLoadingScreen"); }

	public void OnExitScreen() { Ask("OnExitScreen"); }

	public void OnSettingScreen() { Ask("OnSettingScreen"); }

	public void OnGamePause() { Ask("OnGamePause"); }

	public void OnGameCompleted() { Ask("OnGameCompleted"); }

	public void OnGameFailed() { Ask("OnGameFailed"); }

	public void OnReplayButton() { Ask("OnReplayButton"); }

	public void OnHomeButton() { Ask("OnHomeButton"); }
}
