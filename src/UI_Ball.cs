/*
 * UI ball marker that scales in through Born and shows the sprite named after its BallColor.
 */
using UnityEngine;

public class UI_Ball : MonoBehaviour
{

    public void Born()
    {
        GetComponent<TweenScale>().PlayForward();
    }
    public void ShowColor(BallColor color)
    {
        GetComponent<UISprite>().spriteName = color.ToString();
    }
}
