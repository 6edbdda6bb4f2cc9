// Stand-in for the Unity engine: Text. Nothing is drawn; its preferred width comes from its text
// (half the font size per character of the longest line).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        static Font s_DefaultFont;
        string m_Text = "";
        Font m_Font;
        int m_FontSize = 14;
        TextAnchor m_Alignment = TextAnchor.UpperLeft;

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }

        public Font font
        {
            get { return m_Font ?? (m_Font = s_DefaultFont ?? (s_DefaultFont = new Font("Arial"))); }
            set { m_Font = value; }
        }

        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }

        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }

        public float preferredWidth
        {
            get
            {
                var longest = 0;
                foreach (var line in m_Text.Split('\n')) longest = Mathf.Max(longest, line.Length);
                return longest * m_FontSize * 0.5f;
            }
        }
    }
}
