// Stand-in for iTween, the tween script: MoveTo along a path, ScaleTo, Stop, with easing and an oncomplete message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One running tween on its object. Each frame (scaled time) it moves the object along its path or scales it;
/// when done it removes itself and sends oncomplete (with oncompleteparams) to oncompletetarget (default its object).
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutSine,
        easeInOutSine
    }

    private bool isScale;
    private Vector3[] path;
    private Vector3 scaleTo;
    private float time = 1f;
    private float speed;
    private float delay;
    /// <summary>
    /// The default ease is linear, while iTween's default is easeOutExpo, and only three ease types
    /// exist in this stub.
    /// </summary>
    private EaseType ease = EaseType.linear;
    private bool isLocal;
    private bool moveToPath = true;
    private string onComplete;
    private GameObject onCompleteTarget;
    private object onCompleteParams;
    private bool hasParams;

    private float elapsed;
    private bool running;
    private bool begun;
    private Vector3 scaleFrom;
    private float[] lengths;
    private float total;

    /// <summary>A table of tween arguments from name/value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>Moves the object along "path" (or to "position").</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, false);
        if (args.Contains("path"))
        {
            tween.path = (Vector3[])((Vector3[])args["path"]).Clone();
        }
        else if (args.Contains("position"))
        {
            tween.path = new[] { (Vector3)args["position"] };
        }
        else
        {
            tween.path = new Vector3[0];
        }
        if (args.Contains("movetopath"))
        {
            tween.moveToPath = Convert.ToBoolean(args["movetopath"]);
        }
        if (!args.Contains("path"))
        {
            tween.moveToPath = true;
        }
    }

    /// <summary>Scales the object (local scale) to "scale".</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, true);
        tween.scaleTo = (Vector3)args["scale"];
    }

    /// <summary>Stops every tween on the object, where it is, without oncomplete.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.running = false;
            Destroy(tween);
        }
    }

    private static iTween Launch(GameObject target, Hashtable args, bool scale)
    {
        // A new tween of a kind replaces the running one of the same kind.
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.isScale == scale)
            {
                old.running = false;
                Destroy(old);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.isScale = scale;
        if (args.Contains("time"))
        {
            tween.time = Convert.ToSingle(args["time"]);
        }
        if (args.Contains("speed"))
        {
            tween.speed = Convert.ToSingle(args["speed"]);
        }
        if (args.Contains("delay"))
        {
            tween.delay = Convert.ToSingle(args["delay"]);
        }
        if (args.Contains("easetype"))
        {
            tween.ease = (EaseType)args["easetype"];
        }
        if (args.Contains("islocal"))
        {
            tween.isLocal = Convert.ToBoolean(args["islocal"]);
        }
        // Only the keys read in this method and in MoveTo and ScaleTo are used. Others that iTween
        // honours, such as looptype or onstart, are ignored.
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        tween.hasParams = args.Contains("oncompleteparams");
        tween.onCompleteParams = args["oncompleteparams"];
        tween.elapsed = 0;
        tween.running = true;
        return tween;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        // Time.deltaTime is scaled, so a time scale of zero freezes every tween, and iTween's
        // ignoretimescale argument is not read.
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (!begun)
        {
            Begin();
        }
        float t = time <= 0 ? 1f : Mathf.Clamp01((elapsed - delay) / time);
        Apply(Ease(t));
        if (t >= 1f)
        {
            running = false;
            Destroy(this);
            if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
            {
                if (hasParams)
                {
                    onCompleteTarget.SendMessage(onComplete, onCompleteParams);
                }
                else
                {
                    onCompleteTarget.SendMessage(onComplete);
                }
            }
        }
    }

    /// <summary>Takes the start values when the delay is over; a speed gives the time from the path length.</summary>
    private void Begin()
    {
        begun = true;
        if (isScale)
        {
            scaleFrom = transform.localScale;
            if (speed > 0)
            {
                time = Vector3.Distance(scaleFrom, scaleTo) / speed;
            }
            return;
        }
        if (moveToPath)
        {
            List<Vector3> points = new List<Vector3>();
            points.Add(isLocal ? transform.localPosition : transform.position);
            points.AddRange(path);
            path = points.ToArray();
        }
        lengths = new float[Math.Max(path.Length - 1, 0)];
        total = 0;
        for (int i = 0; i < lengths.Length; i++)
        {
            lengths[i] = Vector3.Distance(path[i], path[i + 1]);
            total += lengths[i];
        }
        if (speed > 0)
        {
            time = total / speed;
        }
    }

    private void Apply(float t)
    {
        if (isScale)
        {
            transform.localScale = Vector3.Lerp(scaleFrom, scaleTo, t);
            return;
        }
        if (path.Length == 0)
        {
            return;
        }
        Vector3 p = path[path.Length - 1];
        float along = t * total;
        for (int i = 0; i < lengths.Length; i++)
        {
            if (along <= lengths[i] && lengths[i] > 0)
            {
                // Path points are joined by straight segments, covered at a constant rate along
                // the total length. iTween moves through a path on a curved spline.
                p = Vector3.Lerp(path[i], path[i + 1], along / lengths[i]);
                break;
            }
            along -= lengths[i];
        }
        if (t >= 1f)
        {
            p = path[path.Length - 1];
        }
        if (isLocal)
        {
            transform.localPosition = p;
        }
        else
        {
            transform.position = p;
        }
    }

    private float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeOutSine:
                return Mathf.Sin(t * Mathf.PI / 2);
            case EaseType.easeInOutSine:
                return (1 - Mathf.Cos(t * Mathf.PI)) / 2;
            default:
                return t;
        }
    }
}
