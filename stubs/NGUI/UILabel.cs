// Stand-in for the NGUI UI kit: UILabel, a text widget.
using UnityEngine;

/// <summary>A text widget; the text view shows its text.</summary>
public class UILabel : UIWidget
{
    public string text = "";

    protected internal override string ShowText()
    {
        return "label \"" + (text ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
    }
}
