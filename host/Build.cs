using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers that make the scene and prefab objects; placeholders for art and sound are named
/// after the field they fill.
/// </summary>
public static class Build
{
    public static GameObject Node(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        Place(gameObject, parent, tag, active);
        return gameObject;
    }

    /// <summary>
    /// A UI object, placed by a RectTransform.
    /// </summary>
    public static GameObject Ui(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name, typeof(RectTransform));
        Place(gameObject, parent, tag, active);
        return gameObject;
    }

    static void Place(GameObject gameObject, GameObject parent, string tag, bool active)
    {
        gameObject.transform.SetParent(parent?.transform);
        gameObject.tag = tag ?? "Untagged";
        gameObject.SetActive(active);
    }

    public static GameObject At(this GameObject gameObject, float x, float y, float z)
    {
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    public static Text Label(string name, GameObject parent, string text)
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Button Button(string name, GameObject parent, string tag = null, bool active = true)
    {
        GameObject gameObject = Ui(name, parent, tag, active);
        gameObject.AddComponent<Text>().text = name;
        return gameObject.AddComponent<Button>();
    }

    /// <summary>
    /// Buttons that only forward their click to a script of their screen.
    /// </summary>
    public static void Buttons(GameObject parent, params string[] names)
    {
        foreach (string name in names)
        {
            Button(name, parent);
        }
    }

    public static Image Image(string name, GameObject parent, string sprite, bool active = true)
    {
        Image image = Ui(name, parent, null, active).AddComponent<Image>();
        image.sprite = new Sprite(sprite);
        return image;
    }

    public static Collider Trigger(GameObject gameObject, float radius)
    {
        Collider collider = gameObject.AddComponent<Collider>();
        collider.isTrigger = true;
        collider.radius = radius;
        return collider;
    }

    /// <summary>
    /// A placeholder clip in every AudioClip field of the component that has none.
    /// </summary>
    public static void Clips(Component component)
    {
        foreach (System.Reflection.FieldInfo field in component.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(component, new AudioClip(field.Name));
        }
    }
}
