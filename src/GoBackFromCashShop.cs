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
		// Indexing [0] throws when no SceneFade exists, before the fallback can run.
		SceneFade sc = FindObjectsOfType(typeof(SceneFade))[0] as SceneFade;
		if (sc) sc.FadeOutAndLoad("MainMenu");
		else Application.LoadLevel("MainMenu");
		// Cleared after the load is started; the load itself happens later.
		Global.jumpedToShopFromScene = -1;
	}
}
