// Stand-in for the NGUI UI kit: UISprite, an image widget from an atlas.
using System.Globalization;
using UnityEngine;

/// <summary>An image widget; the text view shows its sprite name and fill.</summary>
public class UISprite : UIWidget
{
    public string spriteName = "";
    private float fill = 1f;

    public float fillAmount
    {
        get { return fill; }
        set { fill = Mathf.Clamp01(value); }
    }

    protected internal override string ShowText()
    {
        return "sprite " + spriteName + " fill " + fill.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
