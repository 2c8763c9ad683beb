// Stand-in for the NGUI UI kit: UIInput, a text entry field.
using UnityEngine;

/// <summary>A text entry field: its value and whether it has the keyboard focus.</summary>
public class UIInput : MonoBehaviour
{
    public string value = "";
    public bool isSelected;

    protected internal override string ShowText()
    {
        return "input \"" + (value ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
    }
}
