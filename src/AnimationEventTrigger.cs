/*
 * Relays animation events to optional delegates and tracks whether a clip is playing. Play starts
 * a named clip on the Animation component and sets isPlaying; Done and Stop clear it, and Trigger
 * and Done invoke onTrigger and onDone when they are set.
 */
using UnityEngine;

public class AnimationEventTrigger : MonoBehaviour
{
    public delegate void AnimationEvent();
    public bool isPlaying = false;
    private Animation animation;
    public AnimationEvent onTrigger;
    public AnimationEvent onDone;

    private Animation Animation
    {
        get
        {
            // Fetched from this object on first use, so Play or Stop can run before anything
            // assigns it.
            if(animation == null)
            {
                animation = GetComponent<Animation>();
            }
            return animation;
        }
        set
        {
            animation = value;
        }
    }

    public void Trigger()
    {
        if(onTrigger != null)
        {
            onTrigger();
        }
    }

    public void Done()
    {
        isPlaying = false;
        if (onDone != null)
        {
            onDone();
        }
    }

    internal void Stop()
    {
        isPlaying = false;
        Animation.Stop();
    }

    internal void Play(string v)
    {
        Animation.Play(v);
        isPlaying = true;
    }
}
