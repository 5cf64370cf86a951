using UnityEngine;

/// <summary>
/// This class is used to create a single instance of a MonoBehavior class, singletons are also allowed to communicate with each other
/// </summary>
/// <typeparam name="T">This is the type associated with the class looking to become a singleton</typeparam>
public class SingletonForScripts<T> : MonoBehaviour where T : Component
{
	/// <summary>
	/// A separate type from SingeltonBase, so SingeltonBase&lt;X&gt; and
	/// SingletonForScripts&lt;X&gt; hold separate statics, though both find the same existing
	/// object.
	/// </summary>
	private static T _instance;

	/// <summary>
	/// This property is the shared instance of this object
	/// </summary>
	public static T Instance
	{
		// Same lookup as SingeltonBase: find an existing T, else create a hidden unsaved one.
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

	public virtual void Awake()
	{
		// if the instance is null then we need to get instance of the object
		if (_instance == null)
		{
			_instance = this as T;
		}
	}
}
