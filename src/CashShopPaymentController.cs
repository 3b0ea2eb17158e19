/*
 * Forwards a click on this object to the cash shop controller as a purchase request for itemNum.
 */
using UnityEngine;

public class CashShopPaymentController : MonoBehaviour {
	
	public int itemNum;
	private CashShopController control;
	
	void Awake(){
		// Indexing [0] throws if the scene holds no CashShopController.
		control = FindObjectsOfType (typeof(CashShopController))[0] as CashShopController;
	}
	
	
	void OnMouseDown () {
		control.RequestItemAppstore(itemNum);
	}
}
