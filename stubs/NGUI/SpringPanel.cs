// Stand-in for the NGUI UI kit: SpringPanel, which glides a scrolled panel to a target position.
using UnityEngine;

/// <summary>While enabled, moves its panel (local position, and clip offset the other way) towards target, then disables itself.</summary>
public class SpringPanel : MonoBehaviour
{
    public float strength = 10f;
    private Vector3 mTarget;
    private bool hasTarget;

    public Vector3 target
    {
        get { return mTarget; }
        set
        {
            mTarget = value;
            hasTarget = true;
        }
    }

    /// <summary>Starts (or redirects) the spring of the object towards pos.</summary>
    internal static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = (SpringPanel)go.FindComponent(typeof(SpringPanel));
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        if (!hasTarget)
        {
            // Added blank, never given a target: nothing to do.
            enabled = false;
            return;
        }
        Transform t = transform;
        Vector3 before = t.localPosition;
        Vector3 after = Vector3.Lerp(before, mTarget, 1f - (float)System.Math.Exp(-strength * Time.unscaledDeltaTime));
        if ((mTarget - after).sqrMagnitude < 0.01f)
        {
            after = mTarget;
            enabled = false;
        }
        t.localPosition = after;
        UIPanel panel = (UIPanel)gameObject.FindComponent(typeof(UIPanel));
        if (panel != null)
        {
            panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
        }
    }
}
