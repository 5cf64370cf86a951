/*
 * Offers the HUD's Open or Close button, chosen by isOpen, while the player is inside this door's
 * trigger, and hides both when the player leaves. DoorOpen and DoorClose set isOpen, turn the door
 * a quarter-turn and swap the shown button, handing this door to the HUD.
 */
using UnityEngine;

/// <summary>
/// A door with a trigger around it: the HUD offers Open or Close while the player stands there.
/// </summary>
public class DoorController : MonoBehaviour
{
    HudView view;
    bool isOpen;

    void Start()
    {
        view = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudView>();
    }

    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            if (isOpen)
            {
                view.DoorCloseButtonshow(this);
            }
            else
            {
                view.DoorOpenButtonShow(this);
            }
        }
    }

    void OnTriggerExit(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            view.DoorOpenButtonHide();
            view.DoorCloseButtonHide();
        }
    }

    public void DoorOpen()
    {
        isOpen = true;
        // Multiplying on the left turns the door about the world Y axis. isOpen is not checked
        // first, so two calls in a row turn the door 180 degrees.
        transform.rotation = Quaternion.Euler(0f, 90f, 0f) * transform.rotation;
        view.DoorOpenButtonHide();
        view.DoorCloseButtonshow(this);
    }

    public void DoorClose()
    {
        isOpen = false;
        transform.rotation = Quaternion.Euler(0f, -90f, 0f) * transform.rotation;
        view.DoorCloseButtonHide();
        view.DoorOpenButtonShow(this);
    }
}
