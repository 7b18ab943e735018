using UnityEngine;

/// <summary>
/// Marks obstacles with a per-object flag.
/// </summary>
public class ObstacleObject : MonoBehaviour
{
    /// <summary>
    /// Renaming this public field drops values already set on prefabs and scenes.
    /// </summary>
    public bool canRollTrough;
} //end
