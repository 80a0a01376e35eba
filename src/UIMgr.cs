using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens screens by name: the view of that name is loaded once under the UI root and then shown or
/// hidden; also converts between the table's world space and the UI's.
/// </summary>
public class UIMgr
{
    static UIMgr instance;

    Dictionary<string, GameObject> screens = new Dictionary<string, GameObject>();

    public static UIMgr Instance()
    {
        if (instance == null)
        {
            instance = new UIMgr();
        }
        return instance;
    }

    public UIBase OpenUi(string name)
    {
        GameObject screen;
        if (!screens.TryGetValue(name, out screen) || screen == null)
        {
            UIRoot root = Object.FindObjectOfType<UIRoot>();
            screen = Object.Instantiate(Resources.Load<GameObject>(name), root.transform);
            screen.name = name;
            screens[name] = screen;
        }
        screen.SetActive(true);
        return screen.GetComponent<UIBase>();
    }

    public void CloseUi(string name)
    {
        GameObject screen;
        if (screens.TryGetValue(name, out screen) && screen != null)
        {
            screen.SetActive(false);
        }
    }

    /// <summary>
    /// The UI point over a table point: through the main camera's viewport into the UI camera's.
    /// </summary>
    public Vector3 WorldToUIPoint(Vector3 world)
    {
        Vector3 viewport = Camera.main.WorldToViewportPoint(world);
        Vector3 point = UICamera.mainCamera.ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, 0));
        point.z = 0;
        return point;
    }

    /// <summary>
    /// The pointer as a viewport point of the main camera.
    /// </summary>
    public Vector3 GetMousePoint()
    {
        return Camera.main.ScreenToViewportPoint(Input.mousePosition);
    }
}
