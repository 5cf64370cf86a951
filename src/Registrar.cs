/*
 * Registers chosen scene objects as state observers with the GameManager, once for the whole run.
 * A static flag stops later Registrar instances from registering again. Each entry pairs a
 * GameObject with the game states its observer should hear.
 */
using System.Linq;
using UnityEngine;
[System.Serializable]
public class RegistrationInfo {
    public GameObject observer;
    public GameState.State[] states;
}
public class Registrar : MonoBehaviour
{
    public RegistrationInfo[] registration_objects;
    IObserver[] observers;
    void Awake()
    {
        // The flag is static, so the first Registrar to wake registers everything, and later ones,
        // such as after a scene reload, skip it.
        if (!Variables.ObjectsRegistered) {
            Variables.ObjectsRegistered = true;
            var gos = new GameObject[registration_objects.Length];
            for (int i = 0; i < registration_objects.Length; i++) {
                gos[i] = registration_objects[i].observer;
            }
            // Gathers every component of each object and keeps only those that implement
            // IObserver.
            observers = gos.SelectMany(t => t.GetComponents(typeof(Component))).OfType<IObserver>().ToArray();
            RegisterObjects();
        }
    }

    void RegisterObjects() {
        for (int i = 0; i < observers.Length; i++) {
            // Observers are paired with state lists by position, which holds only when each listed
            // GameObject has exactly one IObserver component.
            GameManager.Instance.Register(observers[i], registration_objects[i].states);
        }
    }

}
