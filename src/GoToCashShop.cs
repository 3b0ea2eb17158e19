using UnityEngine;

public class GoToCashShop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Click handler is empty, so this object does nothing when touched.
	/// </summary>
	void OnMouseDown () {
		
	}
}
