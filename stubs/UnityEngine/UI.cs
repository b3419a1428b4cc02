// Stand-in for Unity's UI components: the fields the game's scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
