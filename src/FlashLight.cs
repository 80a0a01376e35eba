/*
 * Picks and plays a pool-table floor light animation for a ball color, using the Animation
 * component cached in Start.
 */
using UnityEngine;

/// <summary>
/// 展示ing  变色灯（台球桌地上的）
/// </summary>
public class FlashLight : MonoBehaviour
{
  //灯颜色
  private Color lightColor;
  private Material table;
  private Animation animation;
  private float time;
  private float h;
  private float s;
  private float v;
  private float H;
  private float S;
  private float V;
  private bool forward = true;
  private bool Switch;

  //基础颜色
  public void ChangeFlashLight(BallColor color)
  {
    time = 0;
    // The prefix increment shifts the clip index up by one, so a color with value 0 plays
    // "Pooltable_light01".
    animation.Play("Pooltable_light0" + (int)++color);
  }

  private void Change(GameObject go)
  {
  }

  private void Start()
  {
    animation = GetComponent<Animation>();
    table = GameObject.Find("Scene").GetComponent<MaterialsManage>().Table;
  }
}
