using UnityEngine;

public class GoToCashShop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Opens the cash shop as MMController.PremiumAction does.
	/// </summary>
	void OnMouseDown () {
		AdManager.instance.EnteredShop();
		SceneFade fader = GetComponent<SceneFade>();
		if (fader) fader.FadeOutAndLoad("CashShopScene");
		else Application.LoadLevel("CashShopScene");
	}
}
