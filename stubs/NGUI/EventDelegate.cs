// Stand-in for the NGUI UI kit: EventDelegate, a stored callback that NGUI lists run on an event.
using System.Collections.Generic;

/// <summary>A stored parameterless callback.</summary>
public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public void Execute()
    {
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>Runs every callback of the list (a copy, so a callback may change the list).</summary>
    internal static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate d in list.ToArray())
        {
            if (d != null)
            {
                d.Execute();
            }
        }
    }
}
