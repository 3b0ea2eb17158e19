using UnityEngine;

/// <summary>
/// A splash in front of its camera: shown at positive local z, hidden again at negative z.
/// </summary>
public class SplashController : MonoBehaviour {

	public virtual void PlaySplash() {
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x, p.y, Mathf.Abs(p.z));
		CancelInvoke("Hide");
		Invoke("Hide", 1.5f);
	}

	protected void Hide() {
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x, p.y, -Mathf.Abs(p.z));
	}
}
