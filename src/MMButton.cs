/*
 * A main-menu button that calls a named MMController method on click, only while the controller
 * accepts input, and can go back to its starting x.
 */
using UnityEngine;

public class MMButton : MonoBehaviour
{
	public string methodName;
	
	private MMController control;

	private float initialX;
	
	// Use this for initialization
	void Start ()
	{
		control = FindObjectsOfType(typeof(MMController))[0] as MMController;
		initialX = transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Run by name as iTween's oncomplete after RollOut moves this button -15 in x, so it sits at
	/// its start for the next RollIn.
	/// </summary>
	private void Reset()
	{
		transform.localPosition = new Vector3(initialX, transform.localPosition.y, transform.localPosition.z);
	}

	void OnMouseDown()
	{
		if (control.readyForInput)
		{
			control.Invoke(methodName, 0f);
			control.clickSound.Play();
		}
	}
}
