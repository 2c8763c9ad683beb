// Stand-in for the NGUI UI kit: UIPlayTween, which plays a show/hide tween on its object.
using UnityEngine;

/// <summary>Play(true) shows its object (the tween forward), Play(false) hides it (the tween backward).</summary>
public class UIPlayTween : MonoBehaviour
{
    public void Play(bool forward)
    {
        gameObject.SetActive(forward);
    }
}
