using UnityEngine;

public class GoBackFromCashShop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown () {
		GoBack();
	}

	public void GoBack(){
		AdManager.instance.LeftShop();
		// The single-object lookup gives null when no SceneFade exists, so the fallback runs.
		SceneFade sc = FindObjectOfType(typeof(SceneFade)) as SceneFade;
		if (sc) sc.FadeOutAndLoad("MainMenu");
		else Application.LoadLevel("MainMenu");
		// Cleared after the load is started; the load itself happens later.
		Global.jumpedToShopFromScene = -1;
	}
}
