using UnityEngine;

/// <summary>
/// Callback delegates with zero to three typed arguments.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

/// <summary>
/// Helpers called on NGUI widgets.
/// </summary>
public static class UnityUIExtern
{
    /// <summary>
    /// Sets the state without sending it on; callers that need OnActivate call it themselves.
    /// </summary>
    public static void Set(this UICheckbox box, bool state)
    {
        box.startsChecked = state;
    }

    /// <summary>
    /// Finds the character under a world point (lines run down from the label's top-left corner,
    /// one label height each; glyph advances are scaled as in LBTool.GetTextWidth) and hands the
    /// link around it, [gxxxxx]name[-], [ixxxxx]item[-] or [pxxxxx]place[-], to TextClickSync.
    /// </summary>
    public static void ClickOnPos(this UILabel label, Vector3 pos)
    {
        Vector3 d = pos - label.transform.position;
        for (Transform t = label.transform.parent; t != null; t = t.parent)
        {
            d.x /= t.localScale.x;
            d.y /= t.localScale.y;
        }
        string[] lines = label.text.Split('\n');
        int row = (int)(-d.y / label.transform.localScale.y);
        if (d.x < 0 || d.y > 0 || row >= lines.Length)
        {
            return;
        }
        string line = lines[row];
        float v = label.transform.localScale.x / label.font.bmFont.charSize;
        float x = 0;
        string link = null;
        int start = 0;
        for (int i = 0; i < line.Length; i++)
        {
            int end = line[i] == '[' ? line.IndexOf(']', i) : -1;
            if (end > i)
            {
                string tag = line.Substring(i + 1, end - i - 1);
                if (tag == "-")
                {
                    link = null;
                }
                else if (tag.Length == 6 && "gip".IndexOf(tag[0]) >= 0)
                {
                    link = tag;
                    start = end + 1;
                }
                i = end;
                continue;
            }
            BMGlyph glyph = label.font.bmFont.GetGlyph((int)line[i]);
            if (glyph != null)
            {
                x += glyph.advance * v;
            }
            if (x > d.x)
            {
                if (link != null)
                {
                    int stop = line.IndexOf("[-]", start);
                    TextClickSync.SyncText(link, line.Substring(start, (stop < 0 ? line.Length : stop) - start));
                }
                return;
            }
        }
    }
}
