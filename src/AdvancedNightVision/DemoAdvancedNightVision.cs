/*
 * Turns the AdvancedNightVision component on the same camera object on and off along with this
 * component's enable state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AdvancedNightVision {
    public sealed class DemoAdvancedNightVision : MonoBehaviour {
        private AdvancedNightVision advancedNightVision;

        private void OnEnable() {
            // Requires a Camera on this GameObject; the effect component is looked up through it
            // each time.
            Camera cam = GetComponent<Camera>();
            advancedNightVision         = cam.gameObject.GetComponent<AdvancedNightVision>();
            advancedNightVision.enabled = true;
        }

        private void OnDisable() {
            Camera cam = GetComponent<Camera>();
            advancedNightVision         = cam.gameObject.GetComponent<AdvancedNightVision>();
            advancedNightVision.enabled = false;
        }
    }
}
