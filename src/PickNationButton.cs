using UnityEngine;

/// <summary>
/// Keeps its parent offset to the right at start. Show slides the parent back over one second, once
/// only. A click loads the championship scene only after that.
/// </summary>
public class PickNationButton : MonoBehaviour {

	private bool hidden = true;
	private int offset = 10;
	
	void Start () {
		transform.parent.position = new Vector3(transform.parent.position.x + offset, transform.parent.position.y, transform.parent.position.z);
	}
	
	public void Show(){
		if (hidden) {
			iTween.MoveBy( transform.parent.gameObject, iTween.Hash("x", -offset, "time", 1));
			hidden = false;
		}
	}
	
	void OnMouseDown() {
		if (!hidden) {
			Application.LoadLevel ("ChampionshipScene");
		}
	}
}
