/*
 * A splash that keeps SplashController's show and timed hide unchanged.
 */
using UnityEngine;

public class DefSplashController : SplashController {
}
