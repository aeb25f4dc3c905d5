// Stand-in for the Unity engine's UI components (UnityEngine.UI): Image, Slider, Text as plain
// data, drawn by nothing. Not the engine; see README.

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }
}
