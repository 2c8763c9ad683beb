// Stand-in for the NGUI UI kit: UIScrollBar, a bar with a value from 0 to 1.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>A bar with a value from 0 to 1; a change of value runs onChange.</summary>
public class UIScrollBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private float mValue;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v != mValue)
            {
                mValue = v;
                EventDelegate.Execute(onChange);
            }
        }
    }

    protected internal override string ShowText()
    {
        return "scrollbar " + mValue.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
