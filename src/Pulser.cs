using UnityEngine;

/// <summary>
/// Marker that jumps to a place and pulses there, growing to 1.3 times its size and back.
/// </summary>
public class Pulser : MonoBehaviour
{
	public void MoveToAndPlay(Vector3 position)
	{
		transform.position = position;
		Vector3 big = transform.localScale * 1.3f;
		iTween.ScaleTo(gameObject, iTween.Hash("x", big.x, "y", big.y, "z", big.z, "time", 0.5f,
			"easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));
	}
}
