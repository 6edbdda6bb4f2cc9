// Stand-in for the Unity engine: Font and CharacterInfo. No glyphs are drawn: every character advances
// half the font size, as Text.preferredWidth counts.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font() { }

        public Font(string name) { this.name = name; }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo { index = ch, size = size, advance = Mathf.RoundToInt(size * 0.5f) };
            return true;
        }
    }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public int advance { get; set; }
    }
}
