// Stand-in for NGUI's EventDelegate: a callback kept in a list, possibly called only once.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    public bool oneShot;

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

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    /// <summary>
    /// Adds the callback unless the list already holds it, in which case that entry is returned.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        foreach (EventDelegate existing in list)
        {
            if (existing.callback == callback)
            {
                return existing;
            }
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }

    /// <summary>
    /// Calls the delegates the list holds now; ones removed by an earlier callback are skipped,
    /// ones added during the run wait for the next. One-shot delegates are removed after their call.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (!list.Contains(del))
            {
                continue;
            }
            del.Execute();
            if (del.oneShot)
            {
                list.Remove(del);
            }
        }
    }
}
