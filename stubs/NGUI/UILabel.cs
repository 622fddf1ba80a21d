// Stand-in of NGUI's UILabel: a widget showing text. There is no font here: a character is
// fontSize wide (half that for ASCII), a line fontSize + spacingY high; NGUI's colour and style
// tags ([ff0000], [-], [b], [url=...] ...) take no room. A label is centred on its transform
// and its lines are centred, as with NGUI's default pivot.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
    enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] int mSpacingY = 0;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;

    /// <summary>Text shown. Null is kept as "". A label set to resize follows its text.</summary>
    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            if (mOverflow == Overflow.ResizeFreely) FitToText(false);
            else if (mOverflow == Overflow.ResizeHeight) FitToText(true);
        }
    }

    /// <summary>Sizes the label to its text (keeping the width when only the height follows it) and snaps its position.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        FitToText(mOverflow == Overflow.ResizeHeight);
    }

    /// <summary>The link ([url=...]) under a world position, or null when there is none.</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Vector3 local = cachedTransform.InverseTransformPoint(worldPos);
        List<Line> lines = Layout(WrapWidth());
        if (lines.Count == 0) return null;
        float lineHeight = LineHeight();
        float blockHeight = lines.Count * lineHeight - mSpacingY;
        float top = blockHeight * 0.5f;
        float fromTop = top - local.y;
        if (fromTop < 0f || fromTop > blockHeight) return null;
        int li = Mathf.FloorToInt(fromTop / lineHeight);
        if (li >= lines.Count) li = lines.Count - 1;
        Line line = lines[li];
        float x = -line.width * 0.5f;
        for (int i = 0; i < line.glyphs.Count; i++)
        {
            Glyph g = line.glyphs[i];
            if (local.x >= x && local.x < x + g.width) return g.url;
            x += g.width;
        }
        return null;
    }

    // ---- text layout ----

    struct Glyph
    {
        public char ch;
        public float width;
        public string url;
    }

    class Line
    {
        public readonly List<Glyph> glyphs = new List<Glyph>();
        public float width;
    }

    float LineHeight()
    {
        return mFontSize + mSpacingY;
    }

    float WrapWidth()
    {
        return mOverflow == Overflow.ResizeFreely ? 0f : mWidth;
    }

    void FitToText(bool keepWidth)
    {
        List<Line> lines = Layout(keepWidth ? mWidth : 0f);
        float w = 0f;
        for (int i = 0; i < lines.Count; i++)
            if (lines[i].width > w) w = lines[i].width;
        float h = lines.Count * LineHeight() - mSpacingY;
        if (!keepWidth) width = Mathf.CeilToInt(w);
        height = Mathf.CeilToInt(h);
    }

    float CharWidth(char c)
    {
        return c < 128 ? mFontSize * 0.5f : mFontSize;
    }

    /// <summary>Lines of printed characters; with a wrap width above 0, long lines are broken.</summary>
    List<Line> Layout(float wrapWidth)
    {
        List<Line> lines = new List<Line>();
        Line line = new Line();
        lines.Add(line);
        string url = null;
        string s = mText ?? "";
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i];
            if (c == '[')
            {
                int end = s.IndexOf(']', i + 1);
                if (end > i)
                {
                    string tag = s.Substring(i + 1, end - i - 1);
                    if (IsTag(tag))
                    {
                        if (tag.StartsWith("url=")) url = tag.Substring(4);
                        else if (tag == "/url") url = null;
                        i = end + 1;
                        continue;
                    }
                }
            }
            i++;
            if (c == '\r') continue;
            if (c == '\n')
            {
                line = new Line();
                lines.Add(line);
                continue;
            }
            Glyph g = new Glyph { ch = c, width = CharWidth(c), url = url };
            if (wrapWidth > 0f && line.glyphs.Count > 0 && line.width + g.width > wrapWidth)
            {
                line = new Line();
                lines.Add(line);
            }
            line.glyphs.Add(g);
            line.width += g.width;
        }
        return lines;
    }

    static bool IsTag(string tag)
    {
        if (tag == "-" || tag == "b" || tag == "/b" || tag == "i" || tag == "/i" || tag == "u" || tag == "/u" ||
            tag == "s" || tag == "/s" || tag == "sub" || tag == "/sub" || tag == "sup" || tag == "/sup" ||
            tag == "c" || tag == "/c" || tag == "/url")
            return true;
        if (tag.StartsWith("url=")) return true;
        if (tag.Length == 6 || tag.Length == 8)
        {
            foreach (char c in tag)
                if (!IsHex(c)) return false;
            return true;
        }
        return false;
    }

    static bool IsHex(char c)
    {
        return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
    }
}
