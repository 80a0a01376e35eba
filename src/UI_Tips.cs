/*
 * Pop-up announcing a new unlock, built from the first entry of AchievementManager's pending
 * Reward list. On each enable it localizes its texts, fills sprite and tips from Reward[0] and
 * replays the BG scale tween from the start. The button is wired only once that tween ends.
 * Closing removes the shown reward and plays the tween backwards, then hides the panel and asks
 * AchievementManager to open the next.
 */
using UnityEngine;

public class UI_Tips : UIBase
{
	private void OnEnable()
	{
		this.NewTips = base.transform.Find("BG/NewTips").gameObject;
		this.Yes = base.transform.Find("BG/Button").gameObject;
		if (LocalizationManager.Language == "Chinese")
		{
			this.Yes.GetComponentInChildren<UILabel>().text = "太棒了";
			this.NewTips.GetComponent<UILabel>().text = "新的解锁";
		}
		else
		{
			this.Yes.GetComponentInChildren<UILabel>().text = "Awesome";
			this.NewTips.GetComponent<UILabel>().text = "New Unlock";
		}
		// Reward must hold at least one entry when the panel is enabled, or indexing 0 throws.
		base.transform.Find("BG/Skin").GetComponent<UISprite>().spriteName = AchievementManager.Instance().Reward[0].value;
		Debug.Log(AchievementManager.Instance().Reward[0].value + AchievementManager.Instance().Reward[0].type);
		base.transform.Find("BG/Tips").GetComponent<UILabel>().text = AchievementManager.Instance().Reward[0].tips;
		Debug.Log(AchievementManager.Instance().Reward[0].value);
		// The final true makes the handler one-shot, so reopening does not stack extra calls.
		EventDelegate.Add(base.transform.Find("BG").GetComponent<TweenScale>().onFinished, this.OnOpenTweenFinished, true);
		// Resetting the factor and sampling at 0 snap the panel to its start scale before it
		// grows.
		base.transform.Find("BG").GetComponent<TweenScale>().tweenFactor = 0f;
		base.transform.Find("BG").GetComponent<TweenScale>().Sample(0f, false);
		base.transform.Find("BG").GetComponent<TweenScale>().PlayForward();
	}

	private void OnOpenTweenFinished()
	{
		UIEventListener.Get(this.Yes).onClick =  OnCloseME;
	}

	private void Update()
	{
	}

	private void OnCloseME(GameObject go)
	{
		// Unwired at once, so a second tap cannot remove another reward before the screen reopens.
		UIEventListener.Get(this.Yes).onClick = null;
		AchievementManager.Instance().Reward.RemoveAt(0);
		AchievementManager.Instance().openUi = true;
		EventDelegate.Add(base.transform.Find("BG").GetComponent<TweenScale>().onFinished, this.OnCloseTweenFinished, true);
		base.transform.Find("BG").GetComponent<TweenScale>().PlayReverse();
	}

	private void OnCloseTweenFinished()
	{
		base.transform.gameObject.SetActive(false);
		AchievementManager.Instance().OpenUiAchievement();
	}

	public override void Init()
	{
	}

	private GameObject Yes;

	private GameObject NewTips;
}
