/*
 * One tutorial step from XML: its scene, text key, hand and button layout, an optional target
 * path, and a Next flag. Init binds the overlay button to this step. Click passes the tap on to
 * the target, or hides the overlay, and then advances the guide.
 */
using System.Xml.Serialization;
using UnityEngine;
public class Step
{
    [XmlAttribute("sc")]
    public string Scene;
    [XmlAttribute("de")]
    public string Desc;
    public Vector2 HandPos;
    public Vector2 ButtonPos;
    public Vector2 ButtonSize;
    [XmlAttribute("tp")]
    public string TargetPath;
    [XmlAttribute("sh")]
    public Shape ButtonShape;
    [XmlAttribute("nt")]
    public bool Next = true;
    [XmlAttribute("co")]
    public int Count;
    public enum Shape
    {
        Cover,
        Cube,
        Circle
    }
    private GameObject UI;
    public void Init(GameObject ui, GameObject button)
    {
        UI = ui;
        // Uses = rather than +=, so the previous step's handler is replaced.
        UIEventListener.Get(button).onClick = Click;
    }
    private void Click(GameObject button)
    {
        // An empty TargetPath just hides the overlay. Otherwise the target's own onClick runs with
        // that object passed in.
        if (TargetPath.Length > 0)
        {
            GameObject target = GameObject.Find(TargetPath);
            GameObject.Find(TargetPath).GetComponent<UIEventListener>().onClick(target);
        }
        else
        {
            UI.SetActive(false);
        }
        GuideManager.Instance.NextStep();
    }
}
