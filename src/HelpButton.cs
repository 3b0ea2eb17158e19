using UnityEngine;

public class HelpButton : MonoBehaviour
{
	public string methodName;
	
	private HelpController control;
	
	// Use this for initialization
	void Start ()
	{
		// Throws if no HelpController exists in the scene.
		control = FindObjectsOfType(typeof(HelpController))[0] as HelpController;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}


	void OnMouseDown()
	{
		// methodName must exactly match a HelpController method name.
		control.Invoke(methodName, 0f);
	}
}
