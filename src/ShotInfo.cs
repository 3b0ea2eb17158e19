using UnityEngine;

/// <summary>
/// Type of GameController's unused shotInfo field.
/// </summary>
public class ShotInfo {
}
