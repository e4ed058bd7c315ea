/*
 * Handles in-app purchases. It initialises the IAP plugin in Awake, requests product data in
 * Start, and turns bought, restored or already-owned products into game rewards. Purchases and
 * restores report product ids, which ConsumeProduct maps back to a ShopItems key through the
 * Android product table before the switch applies the reward. The unlockLevel reward only takes
 * effect if levelToUnlock was set before the reward is applied.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Prime31;

public class ShopController : SingletonBehaviour<ShopController> {

	List<IAPProduct> shopProducts;
	/// <summary>
	/// -1 means no level is pending, and UnlockLevel resets it to -1 after unlocking.
	/// </summary>
	public int levelToUnlock = -1;
	#region Loading/Unloading

	void Awake()
	{
		IAP.init(PluginsConfiguration.googleIAPKey);
	}
	void Start()
	{
		IAP.requestProductData(
			PluginsConfiguration.shopProductsIOS.Values.ToArray(),
			PluginsConfiguration.shopProductsAndroid.Values.ToArray(),
			RequestProductDataCompleted);

	}
	#endregion
	#region Managing Products

	void RequestProductDataCompleted(List<IAPProduct> products)
	{
		shopProducts = products;

		// Android purchases already in the Purchased state are applied again once product data
		// arrives, so owned items take effect after a restart.
		if (IAP.androidPurchasedItems.Count > 0) {
			foreach (GooglePurchase purchase in IAP.androidPurchasedItems) {
				if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased) {
						ConsumeProduct (purchase.productId);
				}
			}
		}

	}

	public void RestorePurchases()
	{
		IAP.restoreCompletedTransactions(RestorePurchasesCompleted);
	}

	void RestorePurchasesCompleted(string productId)
	{
		ConsumeProduct(productId);
	}

	public void Buy(PluginsConfiguration.ShopItems item)
	{
		// The product id comes from the Android table, and the reward is applied only when paid is
		// true.
		IAP.purchaseConsumableProduct(PluginsConfiguration.shopProductsAndroid[item], (paid, error) => {
			if (paid)
				ConsumeProduct(item);
		});
	}

	public void ConsumeProduct(string productId)
	{
		// This is a reverse lookup of the key whose value equals productId. If nothing matches,
		// FirstOrDefault returns the enum's default value, which still goes through the switch.
		ConsumeProduct( (from item in PluginsConfiguration.shopProductsAndroid
		               where item.Value == productId 
		               select item.Key).FirstOrDefault());
	}
	public void ConsumeProduct(PluginsConfiguration.ShopItems shopItem)
	{
		// Every mode purchase also turns ads off and destroys the banner, and modeAll additionally
		// unlocks all levels.
		switch (shopItem) {
			case PluginsConfiguration.ShopItems.modeBaby:
					GameManager.instance.removeAds =true;
					AdMob.destroyBanner();
					GameManager.instance.UnlockMode(GameManager.GameModes.baby);
			break;
			case PluginsConfiguration.ShopItems.modeFun:
					GameManager.instance.removeAds =true;
					AdMob.destroyBanner();	
					GameManager.instance.UnlockMode(GameManager.GameModes.fun);
			break;
			case PluginsConfiguration.ShopItems.modeKids:
					GameManager.instance.removeAds =true;
					AdMob.destroyBanner();	
					GameManager.instance.UnlockMode(GameManager.GameModes.kids);
			break;
			case PluginsConfiguration.ShopItems.modeAll:
					GameManager.instance.removeAds =true;
					AdMob.destroyBanner();	
					GameManager.instance.UnlockMode(GameManager.GameModes.baby);
					GameManager.instance.UnlockMode(GameManager.GameModes.kids);
					GameManager.instance.UnlockMode(GameManager.GameModes.fun);
					GameManager.instance.UnlockAllLevels();
			break;
			case PluginsConfiguration.ShopItems.removeAds:
					GameManager.instance.removeAds =true;
					AdMob.destroyBanner();
			break;
			case PluginsConfiguration.ShopItems.protection:
					GameManager.instance.crashProtectionBought = true;
					// Outside a game only the flag is set. During a game, the protection dialog
					// closes and the continue prompt appears.
					if (GameManager.instance.inGame){
						GUIController.instance.CloseBuyProtections();
						GUIController.instance.ShowContinue();
					}
			break;
			case PluginsConfiguration.ShopItems.unlockLevel:
					UnlockLevel();
			break;
					
		}
	}

	void UnlockLevel() {
		if (levelToUnlock!=-1) {
			GameManager.instance.UnlockLevel (levelToUnlock);
			GUIController.instance.CloseUnlockLevel();
			levelToUnlock =-1;
		}
	}

	#endregion
}
