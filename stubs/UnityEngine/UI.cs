// Stand-in for UnityEngine.UI: the button, image and text components that the menus and HUD use.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
