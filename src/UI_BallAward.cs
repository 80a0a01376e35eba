using UnityEngine;
using System.Collections.Generic;

public class UI_BallAward : MonoBehaviour {
    private static UI_BallAward instance;

    [SerializeField]
    private UILabel label;
    private List<UILabel> unUse = new List<UILabel>();
    private List<UILabel> inUse = new List<UILabel>();


    public static UI_BallAward Instance {
        get {
            return instance;
        }
    }

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
    }

    public void Creat(string text, Vector3 worldPosition) {
        UILabel temp;
        if (unUse.Count > 0) {
            temp = unUse[0];
            unUse.RemoveAt(0);
        } else {
            temp = Instantiate(label.gameObject, transform).GetComponent<UILabel>();
        }
        inUse.Add(temp);
        temp.gameObject.SetActive(true);
        // Pooled labels come back faded, so alpha is reset before reuse.
        temp.alpha = 1f;
        temp.text = text;
        // Offset two world units up before converting, so the text sits above the ball.
        temp.transform.position = UIMgr.Instance().WorldToUIPoint(worldPosition + Vector3.up * 2);
        temp.GetComponent<TweenAlpha>().ResetToBeginning();
        temp.GetComponent<TweenAlpha>().PlayForward();
        temp.GetComponent<TweenAlpha>().SetOnFinished(() => {
            temp.gameObject.SetActive(false);
            // The Contains checks keep each label in just one list, once, even if the finish
            // callback runs again.
            if (inUse.Contains(temp)) {
                inUse.Remove(temp);
            }
            if (!unUse.Contains(temp)) {
                unUse.Add(temp);
            }
        });
    }

    internal void Init() {
    }
}
