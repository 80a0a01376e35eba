// Stand-in for NGUI's UIPopupList: a list of choices whose chosen value raises onChange.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();

    [NonSerialized]
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField]
    private string selection;

    /// <summary>
    /// Setting a different value runs onChange, with current set to this list meanwhile.
    /// </summary>
    public string value
    {
        get
        {
            return selection;
        }
        set
        {
            if (selection == value)
            {
                return;
            }
            selection = value;
            UIPopupList previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    public void Clear()
    {
        items.Clear();
    }
}
