// Stand-in for the Unity engine: Image. Nothing is drawn; it holds its sprite, colour and fill.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        Sprite m_Sprite;
        float m_FillAmount = 1f;
        bool m_FillClockwise = true;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public bool fillClockwise { get { return m_FillClockwise; } set { m_FillClockwise = value; } }
    }
}
