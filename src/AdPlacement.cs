using UnityEngine;

/// <summary>
/// Counts the player's deaths for the ad placement; the ad service is not part of this project, so
/// no ad is shown.
/// </summary>
public class AdPlacement : MonoBehaviour
{
    public static int dieTime;

    /// <summary>
    /// Called once per death by the player managers.
    /// </summary>
    public static void AddDieTime()
    {
        dieTime++;
    }
}
