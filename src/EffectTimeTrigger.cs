/*
 * Fires OnFinish and deactivates its object once timeLong seconds have passed since it was last
 * enabled; enabling it again restarts the timer.
 */
using UnityEngine;

public class EffectTimeTrigger : MonoBehaviour
{
    public delegate void Event();
    private float time;
    public Event OnFinish;
    public float timeLong = 1;
    private void OnEnable()
    {
        time = Time.time;
    }
    // Update is called once per frame
    void Update()
    {
        if(Time.time - time > timeLong)
        {
            if (OnFinish != null)
            {
                OnFinish();
            }
            gameObject.SetActive(false);
        }
    }
}
