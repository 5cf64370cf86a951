using UnityEngine;

/// <summary>
/// Base of the managers. mInstance gives the live T, found again whenever it holds none, so it does
/// not depend on an Awake that a subclass may hide.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    protected static T mInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }
}
