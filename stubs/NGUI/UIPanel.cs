// Stand-in for the NGUI UI kit: UIPanel, a clipped area whose view is moved by its clip offset.
using UnityEngine;

/// <summary>A clipped area; clipOffset is where its view looks, in its own space.</summary>
public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;

    /// <summary>The nearest UIPanel on the transform or one of its parents, without adding any.</summary>
    internal static UIPanel Find(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            UIPanel panel = (UIPanel)t.gameObject.FindComponent(typeof(UIPanel));
            if (panel != null)
            {
                return panel;
            }
        }
        return null;
    }
}
