using UnityEngine;

/// <summary>
/// On the player. Hiding switches its collider off, so the neighbour's line of sight finds
/// nothing; a second press brings it out.
/// </summary>
public class HidePlayer : MonoBehaviour
{
    bool isHidden;

    public void Hide()
    {
        isHidden = !isHidden;
        GetComponent<Collider>().enabled = !isHidden;
    }
}
