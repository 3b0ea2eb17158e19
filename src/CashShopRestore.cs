/*
 * On click, starts a restore of store transactions, or when offline shows a connection message on
 * the shop overlay and hides it three seconds later.
 */
using UnityEngine;

public class CashShopRestore : MonoBehaviour {
	
	private CashShopController control;
	
	void OnMouseDown () {
    	if (Application.internetReachability == NetworkReachability.NotReachable){
			CashShopController.instance.ShowOverlayWithText("Connection is not available");
			CashShopController.instance.Invoke("HideOverlay", 3f);
			return;
		}
			
		Unibiller.restoreTransactions();
	}
}
