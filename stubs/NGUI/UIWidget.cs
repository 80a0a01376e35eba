// Stand-in for NGUI's UIWidget: the colour and alpha that every NGUI widget carries.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get
        {
            return color.a;
        }
        set
        {
            color.a = value;
        }
    }
}
