// Stand-in for Unity's UI module (UnityEngine.UI): Graphic, Image and Text hold the values the game sets
// and LeanTween fades (color, raycastTarget, sprite, text); nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    /// <summary>A UI element with a tint color; the base of Image and Text.</summary>
    public abstract class Graphic : MonoBehaviour
    {
        private Color m_color = Color.white;
        private bool m_raycastTarget = true;

        /// <summary>The tint (default white); LeanTween.alpha/textAlpha change its alpha.</summary>
        public Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        /// <summary>Whether the element would catch taps (default true).</summary>
        public bool raycastTarget
        {
            get { return m_raycastTarget; }
            set { m_raycastTarget = value; }
        }

        /// <summary>The RectTransform of this element's GameObject.</summary>
        public RectTransform rectTransform
        {
            get { return gameObject.GetComponent<RectTransform>(); }
        }
    }

    /// <summary>A UI image: a sprite shown with the Graphic's color.</summary>
    public class Image : Graphic
    {
        private Sprite m_sprite;

        public Sprite sprite
        {
            get { return m_sprite; }
            set { m_sprite = value; }
        }
    }

    /// <summary>A UI label.</summary>
    public class Text : Graphic
    {
        private string m_text = "";
        private Font m_font;
        private int m_fontSize = 14;

        public string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public Font font
        {
            get { return m_font; }
            set { m_font = value; }
        }

        public int fontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }
    }
}
