using UnityEngine;

public static class Helper
{
	/// <summary>
	/// Negates one local coordinate ("x", "y" or "z"); on z this shows or hides a camera overlay.
	/// </summary>
	public static void FlipLocalCoord(Transform t, string axis)
	{
		Vector3 p = t.localPosition;
		switch (axis)
		{
		case "x": p.x = -p.x; break;
		case "y": p.y = -p.y; break;
		case "z": p.z = -p.z; break;
		}
		t.localPosition = p;
	}
}
