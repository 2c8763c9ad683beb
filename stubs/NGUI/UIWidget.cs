// Stand-in for the NGUI UI kit: UIWidget, the base of drawn UI elements (colour, alpha, size).
using UnityEngine;

/// <summary>A drawn UI element: colour with alpha, and a size in pixels.</summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}
