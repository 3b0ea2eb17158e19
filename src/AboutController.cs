/*
 * Reports an About screen view to analytics once, on Awake.
 */
using UnityEngine;

public class AboutController : MonoBehaviour {
    void Awake() {
        //send view
        AnalyticsManager.SendView("About screen");
    }
}
