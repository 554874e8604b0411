using UnityEngine;

/// <summary>
/// Holds whether the current run has failed: the player managers set it on death and clear it at
/// their start, as do the menu and retry buttons.
/// </summary>
public class AdPlacementBanner : MonoBehaviour
{
    public static bool fail;
}
