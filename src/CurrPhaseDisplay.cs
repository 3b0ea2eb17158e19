/*
 * A text label that starts fully transparent. PhaseAnnounce slides and fades it in, and HideParent
 * and HideOverlay fade out its parent or grandparent.
 */
using UnityEngine;

public class CurrPhaseDisplay : MonoBehaviour
{
	private Color baseColor;
	
	private void Start () 
	{
		// Color is a struct, so the copy is changed and assigned back to the material.
		baseColor = renderer.material.color;
		baseColor.a = 0;
		renderer.material.color = baseColor;
	}
	
	private void Update () 
	{
	}
	
	public void PhaseAnnounce(string text)
	{
		TextMesh tm = (TextMesh)GetComponent("TextMesh");
		tm.text = text;
		iTween.MoveFrom(gameObject, iTween.Hash("x", -2, "time", 2));
		iTween.ColorTo(gameObject, iTween.Hash("a", 1, "time", 2));
	}

	public void HideParent()
	{
		iTween.ColorTo(transform.parent.gameObject, iTween.Hash("a", 0, "time", 1));
	}

	public void HideOverlay()
	{
		// The completion message goes to the grandparent object, so that object's DisableCollider
		// runs, not this one's.
		iTween.ColorTo(transform.parent.parent.gameObject,
						iTween.Hash("a", 0, "time", 1,
									"oncomplete", "DisableCollider",
									"oncompletetarget", transform.parent.parent.gameObject));
	}
	
	public void DisableCollider()
	{
		collider.enabled = false;
	}
}
