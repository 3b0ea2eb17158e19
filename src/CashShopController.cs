using UnityEngine;

public class CashShopController : MonoBehaviour {

	private string[] ids = new string[] 	    // List of Product IDs. Must be the same as the ones setup in iTunesConnect or share a bundle identifier.
	{   	
		"com.zensazo_entertainment.football.disableadsgreat"
	};
	
	public static CashShopController instance;
	
	public PaneController pane;
	public GameObject restoreButton;
	
	public GameObject overlay;
	public TextMesh overlayTM;
	
	private static PurchasableItem disableAds;
	public GoBackFromCashShop goBack;
	
	public int pendingPurchase = -1;
	public bool productsLoaded = false;
	private bool purchaseDone;
	
	void Awake(){
		Global.startOver = false;
#if UNITY_ANDROID
		AnalyticsManager.SendView("Cash shop screen");
#endif
		instance = this;
		
		disableAds = Unibiller.GetPurchasableItemById(ids[0]);
	}
	
	// Use this for initialization
	void Start () {
		purchaseDone = Global.purchaseDone;
		UpdateOfferStatus();
	}
	
	public static void Init(){

		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled+=onCancelled;
		Unibiller.onPurchaseFailed+=onFailed;
		Unibiller.onPurchaseComplete+=onPurchased;
		Unibiller.onBillerReady+=onInitialised;
		Unibiller.Initialise();
	}
			

		
	public void RequestItemAppstore(int num){
#if UNITY_ANDROID
		AnalyticsManager.ReportEvent("Cash shop", "User request purchase", string.Empty);
#endif
		Debug.Log("Requesting item: "+num);
		if (Application.internetReachability==NetworkReachability.NotReachable){
#if UNITY_ANDROID
				ShowOverlayWithText("Connection is not available");
				instance.Invoke("HideOverlay", 4f);
#endif
			return;
		}
			
#if UNITY_ANDROID
		ShowOverlayWithText("Retrieving product info\nPlease wait");
#endif
		if (num == 0) {
			Unibiller.initiatePurchase(disableAds);
		}
	}
	
	private void TransactionSuccessful(string response) {
#if UNITY_ANDROID
		AnalyticsManager.ReportEvent("Cash shop", "Transaction successful", string.Empty);
#endif
		purchaseDone = true;
		Global.UpdateCashStatus( purchaseDone );
		UpdateOfferStatus();
		Debug.Log("Transaction succesful");
		HideOverlay();
	}

	private void TransactionCancelled(){
#if UNITY_ANDROID
		AnalyticsManager.ReportEvent("Cash shop", "Transaction cancelled", string.Empty);
#endif
		Debug.Log("Transaction cancelled");
		HideOverlay();
	}
	
	private void UserCantMakePayments(){
#if UNITY_ANDROID
		AnalyticsManager.ReportEvent("Cash shop", "User cant make payments", string.Empty);
#endif
		Debug.Log("User cant make payments in AppStore");
		HideOverlay();
	}
	
	private void CallBackMethod(string s){
		Debug.Log("RECEIVED CALLBACK FROM IOS: "+s);
	}
	
	
	public void UpdateOfferStatus(){
		if (Global.purchaseDone) {
			pane.Hide();
			restoreButton.SetActive(false);
		}
	}
	

	
	
	private void LoadingProducts(){
		ShowOverlayWithText("Contacting AppStore\nPlease wait");
	}
	
	private void LoadedProducts(){
		HideOverlay();
		Global.appstoreInit = true;
		productsLoaded = true;
		if (pendingPurchase != -1)  {
			pendingPurchase = -1;
		}
	}
	
	public void ShowOverlayWithText(string s){
		Vector3 p = overlay.transform.localPosition;
		p.z = Mathf.Abs(p.z);
		overlay.transform.localPosition = p;
		overlayTM.text = s;
	}
	
	private void HideOverlay(){
		Vector3 p = overlay.transform.localPosition;
		p.z = - Mathf.Abs(p.z);
		overlay.transform.localPosition = p;
	}
	
	private void RestoreAction(){
#if UNITY_ANDROID
		AnalyticsManager.ReportEvent("Cash shop", "Restore purchase", string.Empty);
#endif
		if (Global.appstoreInit) {
			ShowOverlayWithText("Retrieving product info\nPlease wait");
		} else {
			Invoke("RestoreAction", 1f);
		}
	}

	public static void onInitialised(UnibillState result) {
		UnityEngine.Debug.Log(result);
	}
	
	public static void onTransactionsRestored(bool success) {
		instance.HideOverlay();
		Debug.Log("Transactions restored.");
	}
	
	public static void onPurchased(PurchasableItem item) {
		Debug.Log("buy");
		if (item == disableAds) {
			instance.TransactionSuccessful("0");
		}
		
		Debug.Log("Purchase OK: " + item.Id);
		Debug.Log (string.Format("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));
	}
	
	public static void onCancelled(PurchasableItem item) {
		Debug.Log("Purchase cancelled: " + item.Id);
		instance.HideOverlay();
	}
	
	public static void onFailed(PurchasableItem item) {
		Debug.Log("Purchase failed: " + item.Id);
		instance.HideOverlay();
	}
	
	
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)) {
			goBack.GoBack();
		}
	}
}
