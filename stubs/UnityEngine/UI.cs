// Stand-in for Unity's UI components: not Unity's UI, only what the game's scripts set and read.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public readonly RectTransform rectTransform = new RectTransform();
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
