// Stand-ins for two asset-store plug-ins: the joystick asset's player controller (moved here by the
// host's move command) and the night-vision image effect (a renderer; here only switched on and off).
using UnityEngine;

namespace JoyStickNew
{
    public class Controller3DExample : MonoBehaviour
    {
        public float movementSpeed = 5f;
        public Transform playerCenterTransform;
    }
}

namespace AdvancedNightVision
{
    public class AdvancedNightVision : MonoBehaviour
    {
    }
}
