using UnityEngine;

/// <summary>
/// Caches every transform under this object, itself included, in Awake. Hide disables each one's
/// renderer and collider, so the pane can't be seen or clicked.
/// </summary>
public class PaneController : MonoBehaviour {

	Transform[] transforms;
	
	void Awake(){
		transforms = GetComponentsInChildren<Transform>();
	}
	
	public void Hide () {
		foreach (Transform tf in transforms) {
			if (tf.renderer) tf.renderer.enabled = false;
			if (tf.collider) tf.collider.enabled = false;
		}
	}
}
