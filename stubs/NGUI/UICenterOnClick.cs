// Stand-in for the NGUI UI kit: UICenterOnClick, which scrolls a clicked list item to the centre of its panel.
using UnityEngine;

/// <summary>On click, springs the nearest UIPanel above it so that this item sits at the panel's view centre.</summary>
public class UICenterOnClick : MonoBehaviour
{
    public void OnClick()
    {
        UIPanel panel = UIPanel.Find(transform.parent);
        if (panel == null)
        {
            return;
        }
        Transform pt = panel.transform;
        Vector3 local = pt.InverseTransformPoint(transform.position);
        Vector3 offset = new Vector3(local.x - panel.clipOffset.x, local.y - panel.clipOffset.y, 0);
        SpringPanel.Begin(panel.gameObject, pt.localPosition - offset, 6f);
    }
}
