using UnityEngine;

public static class Helper
{
	/// <summary>
	/// Negates the local z coordinate (axis "z", the only one callers pass): shows or hides a camera overlay.
	/// </summary>
	public static void FlipLocalCoord(Transform t, string axis)
	{
		Vector3 p = t.localPosition;
		switch (axis)
		{
		case "z": p.z = -p.z; break;
		}
		t.localPosition = p;
	}

	/// <summary>
	/// Shows a camera overlay (positive local z) or hides it behind the camera (negative local z).
	/// </summary>
	public static void SetShown(Transform t, bool shown)
	{
		Vector3 p = t.localPosition;
		p.z = shown ? Mathf.Abs(p.z) : -Mathf.Abs(p.z);
		t.localPosition = p;
	}
}
