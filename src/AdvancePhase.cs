/*
 * Clicking this object's collider moves the global championship on to its next phase.
 */
using UnityEngine;

public class AdvancePhase : MonoBehaviour {

	void OnMouseDown() {
		Global.championship.AdvancePhase();
	}
}
