/*
 * Pools floating award labels: Creat reuses an idle label or clones the serialized template under
 * this transform, places it two units above a world point in UI space, and plays its alpha tween.
 * When the tween finishes, the label is hidden and moved from the in-use list back to the idle
 * list. Only the first instance to wake becomes Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_BallAward : MonoBehaviour {
    private static UI_BallAward instance;

    [SerializeField]
    private UILabel label;
    /// <summary>
    /// Idle labels; Creat takes from the front.
    /// </summary>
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
        UILabel award;
        if (unUse.Count > 0) {
            award = unUse[0];
            unUse.RemoveAt(0);
        } else {
            award = Instantiate(label.gameObject, transform).GetComponent<UILabel>();
        }
        inUse.Add(award);
        award.gameObject.SetActive(true);
        award.alpha = 1f;
        award.text = text;
        award.transform.position = UIMgr.Instance().WorldToUIPoint(worldPosition + Vector3.up * 2);
        award.GetComponent<TweenAlpha>().ResetToBeginning();
        award.GetComponent<TweenAlpha>().PlayForward();
        // The Contains checks keep each label at most once in each list.
        award.GetComponent<TweenAlpha>().SetOnFinished(() => {
            award.gameObject.SetActive(false);
            if (inUse.Contains(award)) {
                inUse.Remove(award);
            }
            if (!unUse.Contains(award)) {
                unUse.Add(award);
            }
        });
    }

    internal void Init() {
    }
}
