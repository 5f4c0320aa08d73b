// Stand-in for UnityEngine.UI: Image, Slider and Text hold their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        /// <summary>Held between 0 and 1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1f;
        /// <summary>Held between minValue and maxValue.</summary>
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }
}
