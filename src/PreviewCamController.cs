/*
 * Turns the assigned preview camera on or off; LevelManager disables it when a level ends.
 */
using UnityEngine;

public class PreviewCamController : MonoBehaviour {

    public Camera preview_cam;

    public void EnableCamera()
    {
        preview_cam.enabled = true;
    }

    public void DisableCamera()
    {
        preview_cam.enabled = false;
    }

}
