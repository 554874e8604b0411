// Stand-in for the Unity engine's UI module (UnityEngine.UI): the widgets keep their values for a
// host to read; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public RectTransform rectTransform { get; } = new RectTransform();
    }

    /// <summary>A host presses it by calling the script's click method itself.</summary>
    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        public Image image => GetComponent<Image>();
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }
}
