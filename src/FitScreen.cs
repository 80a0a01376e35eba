/*
 * Fits the attached camera to a centred 9:16 portrait area, adding side or top and bottom bars as
 * needed, once in Start; AdaptCamera can be called again after the screen size changes.
 */
using UnityEngine;
[RequireComponent(typeof(Camera))]
public class FitScreen : MonoBehaviour
{
    public Camera camera;

    void Start()
    {
        AdaptCamera();
    }

    public void AdaptCamera()
    {
        if (camera == null)
        {
            camera = GetComponent<Camera>();
        }

        float native = 9 / 16f;

        float realNative = 1.0f * Screen.width / Screen.height;

        // A wider screen gets side bars. At 1440x1920 the ratio is 0.75, above 0.5625, so fitwidth
        // = 1080, portW = 0.75 and left = 0.125.
        if (native < realNative)
        {
            float fitwidth = Screen.height * native;
            float portW = fitwidth / Screen.width;
            float left = (1 - portW) / 2;
            camera.rect = new Rect(left, 0, portW, 1);

        }
        else if (native > realNative)
        {
            float fitheight = Screen.width / native;
            float portH = fitheight / Screen.height;
            float bottom = (1 - portH) / 2;
            camera.rect = new Rect(0, bottom, 1, portH);
        }
        else
        {
            camera.rect = new Rect(0, 0, 1, 1);
        }
    }
}
