using UnityEngine;

/// <summary>
/// The shed door: the player at its trigger gets the Activity button, which opens it.
/// </summary>
public class LockedDoorController : MonoBehaviour
{
    HudView view;

    void Start()
    {
        view = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudView>();
    }

    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            view.ShowActivityBtn();
        }
    }

    public void OpenDoor()
    {
        transform.rotation = Quaternion.Euler(0f, 90f, 0f) * transform.rotation;
        view.HideActivityBtn();
    }
}
