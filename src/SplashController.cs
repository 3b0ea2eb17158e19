using UnityEngine;

/// <summary>
/// A splash in front of its camera: shown at positive local z, hidden again at negative z.
/// </summary>
public class SplashController : MonoBehaviour {

	public virtual void PlaySplash() {
		Helper.SetShown(transform, true);
		CancelInvoke("Hide");
		Invoke("Hide", 1.5f);
	}

	protected void Hide() {
		Helper.SetShown(transform, false);
	}
}
