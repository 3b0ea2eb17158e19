/*
 * A miss splash that uses SplashController's show and timed hide unchanged.
 */
using UnityEngine;

public class MissSplashController : SplashController {
}
