// Stand-in for NGUI's UICamera: marks the camera that draws the UI; mainCamera is the first enabled one.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    private static readonly List<UICamera> enabledCameras = new List<UICamera>();

    public static Camera mainCamera
    {
        get
        {
            enabledCameras.RemoveAll(c => c == null);
            return enabledCameras.Count > 0 ? enabledCameras[0].GetComponent<Camera>() : null;
        }
    }

    private void OnEnable()
    {
        if (!enabledCameras.Contains(this))
        {
            enabledCameras.Add(this);
        }
    }

    private void OnDisable()
    {
        enabledCameras.Remove(this);
    }
}
