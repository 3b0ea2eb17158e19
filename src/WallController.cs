/*
 * Activates the first n wall members and deactivates the rest; an n of 0 or less hides them all.
 */
using UnityEngine;

public class WallController : MonoBehaviour {

	public GameObject[] members;

	public void ChangeMemberNum(int n) {
		for(int i = 0; i < members.Length; i++) {
			members[i].SetActive(i < n);
		}
	}
}
