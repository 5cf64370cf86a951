using UnityEngine;

/// <summary>
/// This class is used to create a single instance of a MonoBehavior class, singletons are also allowed to communicate with each other
/// </summary>
/// <typeparam name="T">This is the type associated with the class looking to become a singleton</typeparam>
public class SingeltonBase<T> : MonoBehaviour where T : Component
{
    /// <summary>
    /// Statics are per closed generic type, so each T keeps its own instance.
    /// </summary>
    private static T _instance;

    /// <summary>
    /// This property is the shared instance of this object
    /// </summary>
    public static T Instance
    {
        // Unity's == treats a destroyed object as null, so it is looked up again. If no T exists
        // in loaded scenes, a hidden, unsaved GameObject is created that survives scene loads.
        get
        {
            // if the instance is null then we need to get instance of the object
            if (_instance == null)
            {
                // instance is retrieved and variable is set from last known scene
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    // cannot find an instance so we make one ourselves
                    _instance = new GameObject
                    {
                        hideFlags = HideFlags.HideAndDontSave
                    }.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only the first instance is registered; later duplicates are not destroyed, but Instance
    /// never returns them.
    /// </summary>
    public virtual void Awake()
    {
        // if the instance is null then we need to get instance of the object
        if (_instance == null)
        {
            _instance = this as T;
        }
    }
}
