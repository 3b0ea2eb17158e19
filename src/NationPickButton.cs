/*
 * A button that calls a named method on the first NationPickController found when clicked,
 * skipping the call if there is none.
 */
using UnityEngine;

public class NationPickButton : MonoBehaviour
{
	public string methodName;

	private NationPickController control;
	
	private float initialX;
	
	// Use this for initialization
	void Start ()
	{
		control = FindObjectsOfType(typeof(NationPickController))[0] as NationPickController;
		initialX = transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Puts the button back at the x it had in Start.
	/// </summary>
	private void Reset()
	{
		transform.localPosition = new Vector3(initialX, transform.localPosition.y, transform.localPosition.z);
	}
	
	void OnMouseDown()
	{
		if (control)
		{
			control.Invoke(methodName, 0f);
		}
	}
}
