// Stand-in for Unity's UI module (UnityEngine.UI): Graphic, Image and Text hold the values the game sets
// and LeanTween fades (color, raycastTarget, sprite, text); nothing is drawn.

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get { return gameObject.GetComponent<RectTransform>(); }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }
}
