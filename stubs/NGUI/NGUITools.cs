// Stand-in for NGUI's NGUITools: the helper the game uses to show or hide an object.
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
