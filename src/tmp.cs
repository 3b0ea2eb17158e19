/*
 * At Start, collects the Rigidbodies on this object and its children, makes them all kinematic and
 * pushes the first one slightly upward.
 */
using UnityEngine;

public class tmp : MonoBehaviour {
	public Transform root;

	private Rigidbody[] rbs;
	
	void Start () {
        rbs = GetComponentsInChildren<Rigidbody>();
        Debug.Log("FOUND " + rbs.Length + " RBS");
        SetKinematic(true);
	}
	
	void Update () {
        
	}

    void SetKinematic(bool enabled) {
        foreach (Rigidbody rb in rbs) {
            rb.isKinematic = enabled;
        }
        rbs[0].AddForce(0, 1, 0);
    }



    /// <summary>
    /// Sets the active flag on trans and then on each descendant in turn, parents before children.
    /// </summary>
    void RecursiveDeepActivation(bool activate, Transform trans) {
        trans.gameObject.SetActive(activate);
        foreach (Transform child in trans) {
            RecursiveDeepActivation(activate, child);
        }
    }
}
