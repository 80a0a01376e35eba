// Stand-in for NGUI's UIRoot: scales the UI so that a camera of orthographic size 1 shows activeHeight pixels.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 1920;

    public int activeHeight
    {
        get
        {
            return manualHeight;
        }
    }

    private void Awake()
    {
        UpdateScale();
    }

    private void Update()
    {
        UpdateScale();
    }

    private void UpdateScale()
    {
        transform.localScale = Vector3.one * (2f / activeHeight);
    }
}
