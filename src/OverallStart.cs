/*
 * Ties the overall cross-promotion panel to this object's lifetime: it is shown on enable and
 * hidden on disable.
 */
using UnityEngine;

public class OverallStart : MonoBehaviour
{
    public void OnEnable()
    {
        // Showing only when the flag says the panel is hidden avoids redrawing it.
        if ( SingletonForScripts<AdsManager>.Instance.HiddenOverallMainMenu)
        {
            SingletonForScripts<AdsManager>.Instance.ShowOverAllMainMenu();
        }
    }
    public void OnDisable()
    {
        if ( !SingletonForScripts<AdsManager>.Instance.HiddenOverallMainMenu)
        {
            SingletonForScripts<AdsManager>.Instance.HideOverAllMainMenu();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
