using UnityEngine;

/// <summary>
/// On the root of each level. LevelManager outlives the levels, so a starting level clears the
/// level-end flags and the inventory left by the one before.
/// </summary>
public class Level : MonoBehaviour
{
    public Transform enemyStartPosition;

    void Start()
    {
        LevelManager.Instance.ResetStatus();
        Inventory.Reset();
    }
}
