// Stand-in for Unity's UI module (UnityEngine.UI): Graphic, Image and Text hold the values the game sets
// and LeanTween fades (color, raycastTarget, sprite, text); nothing is drawn.

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private Color m_color = Color.white;
        private bool m_raycastTarget = true;

        public Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public bool raycastTarget
        {
            get { return m_raycastTarget; }
            set { m_raycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return gameObject.GetComponent<RectTransform>(); }
        }
    }

    public class Image : Graphic
    {
        private Sprite m_sprite;

        public Sprite sprite
        {
            get { return m_sprite; }
            set { m_sprite = value; }
        }
    }

    public class Text : Graphic
    {
        private string m_text = "";

        public string text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }
}
