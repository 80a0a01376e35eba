// Stand-in for NGUI's UITweener: moves a factor from 0 to 1 (or back) over duration seconds of game time, then stops and fires onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    [NonSerialized]
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float factor;

    private bool forward = true;

    public float tweenFactor
    {
        get
        {
            return factor;
        }
        set
        {
            factor = Mathf.Clamp01(value);
        }
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        Sample(factor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(factor, isFinished);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// Game time drives the tween, so a time scale of 0 holds it.
    /// </summary>
    private void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        tweenFactor = factor + (forward ? step : -step);
        if (forward ? factor < 1f : factor > 0f)
        {
            Sample(factor, false);
            return;
        }
        Sample(factor, true);
        enabled = false;
        EventDelegate.Execute(onFinished);
    }
}
