using UnityEngine;
using System.Collections;

/// <summary>
/// Routes screen touches to scene objects. A new touch is raycast from the camera, and the first
/// collider hit within distance on layerMask gets OnTouchDown and is tied to that finger. Moves
/// send OnTouchMove to the tied object, and an end or cancel sends OnTouchUp and drops the tie.
/// Purge only sets a flag, so the release of every held object happens on the next Update.
/// </summary>
public class MTouchSCamController : MonoBehaviour
{

#region Private Properties
private GameObject managedObject;
private Touch[] touches;
private Touch touch;
private RaycastHit hit;
private Ray ray;
private Hashtable managedTouches;
bool willPurge = false;
#endregion

#region Public Properties
public Camera mainCam;
public LayerMask layerMask;
public int distance = 100;
#endregion


void Start()
{
	Debug.Log("Mobile Multitouch Singlecam Controller - Enabled");
	
	// With no camera assigned, uses the main camera and its far clip plane as the ray length.
	if(!mainCam)
	{
		mainCam = Camera.main;
		distance = (int) mainCam.farClipPlane;
		Debug.LogError("MTSC Control - NO CAMERAS");
	}
	
	managedTouches = new Hashtable();
	Input.multiTouchEnabled = true;
}

void Update()
{
	hit = new RaycastHit();
	touches = Input.touches;
	if (willPurge) {
		foreach (GameObject g in managedTouches.Values) {
			if (g) {
				// Releases with "OnTouchUp" as a normal release does.
				g.SendMessage("OnTouchUp");
			}
		}
		// The purge frame returns before reading its touches, so touches that begin in that frame
		// are not routed.
		managedTouches.Clear();
		willPurge = false;
		return;
	}
	foreach(Touch touch in touches)
	{
		
		if(touch.phase.Equals(TouchPhase.Ended) || touch.phase.Equals(TouchPhase.Canceled))
		{
			if(managedTouches.ContainsKey(touch.fingerId))
			{
				managedObject = managedTouches[touch.fingerId] as GameObject;
				managedObject.SendMessage("OnTouchUp");
				managedTouches.Remove(touch.fingerId);
				
			}
		}
		else if(touch.phase.Equals(TouchPhase.Moved))
		{
			// The Hashtable indexer gives null for a finger that never hit anything, so such moves
			// are ignored.
			managedObject = managedTouches[touch.fingerId] as GameObject;
			if(managedObject)
			{
				managedObject.SendMessage("OnTouchMove", touch.position);
			}
		}
		else if(touch.phase.Equals(TouchPhase.Began))
		{
			ray = mainCam.ScreenPointToRay(touch.position);
			
			if(Physics.Raycast(ray, out hit, distance, layerMask))	
			{
				managedObject = hit.transform.gameObject;
				
				// An object already held by one finger is not given to a second finger.
				if(!managedTouches.ContainsValue(managedObject))
				{
					managedObject.SendMessage("OnTouchDown", touch.position);
					managedTouches.Add(touch.fingerId, managedObject);
				}
			}
		}
	}
}

public void Purge() {
	willPurge = true;
}

}
