/*
 * Starts with "ready" and then queues "idle". DefendAt cross-fades to "throw" and, after 0.2 s,
 * eases the object to pos over 1 s.
 */
using UnityEngine;

public class AnimTmp : MonoBehaviour {
    void Start() {
        animation.Play("ready");
        animation.PlayQueued("idle");
    }

    void Update() {
        
    }

    public void DefendAt(Vector3 pos) {
        animation.CrossFade("throw", 0.1f);
        iTween.MoveTo(gameObject, iTween.Hash("position", pos, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeInOutSine));
    }
}
