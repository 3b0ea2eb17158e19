using UnityEngine;

/// <summary>
/// Calls methodName on the first GameController when tapped.
/// </summary>
public class GameUIButton : MonoBehaviour {

	public string methodName;

	private GameController control;

	void Start () {
		control = FindObjectsOfType(typeof(GameController))[0] as GameController;
	}

	void OnMouseDown () {
		control.Invoke(methodName, 0f);
	}
}
