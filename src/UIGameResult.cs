/*
 * Game-over screen that offers a revive. A fill on the Again button grows over about six seconds,
 * and when it is full, or the player skips, ADVideoFailed fires onGoNext. Tapping Again shows an
 * interstitial ad when AndroidSDK.interstitial is "1". Its callback sends success to onGoBack and
 * failure to onGoNext, and each callback is nulled after it runs.
 */
using UnityEngine;

public class UIGameResult : UIBase
{
	public void OnSkipReborn(GameObject go)
	{
        ADVideoFailed();
	}

	public void ADVideoFailed()
	{
		Debug.Log("ADVideoFailed");
		if (this.onGoNext != null)
		{
			this.onGoNext();
			// Update calls this every frame once the fill is full, so clearing the callback keeps
			// onGoNext from firing more than once.
			this.onGoNext = null;
		}
	}

    public void OnGame(GameObject go)
    {
        if (AndroidSDK.interstitial == "1")
        {
            AndroidSDK.Instance.ShowToast("点击广告方可复活！");
            // With the time scale at zero Time.deltaTime is zero, so the countdown in Update stops
            // while the ad is showing.
            Time.timeScale = 0f;
            AndroidSDK.Instance.CAll_ShowInterstitialAdByCallBack(this.ShowVideoCallBack);
        }
        else
        {
            AndroidSDK.Instance.ShowToast("复活失败，当前广告不可用！");
            ADVideoFailed();
        }
    }

	private void ShowVideoCallBack(bool success)
	{
		Debug.Log("ShowVideoCallBack()" + success);
		if (success)
		{
			this.ADVideoFinished();
		}
		else
		{
			this.ADVideoFailed();
		}
	}

	public void ADVideoFinished()
	{
		Debug.Log("ADVideoFinished");
		if (this.onGoBack != null)
		{
			this.onGoBack();
			this.onGoBack = null;
		}
	}

	private void Awake()
	{
		this.skip = base.transform.Find("Skip").gameObject;
		this.again = base.transform.Find("Again").gameObject;
		this.Score = base.transform.Find("Score/Num").gameObject;
		this.Best = base.transform.Find("Best/Num").gameObject;
		UIEventListener.Get(this.skip).onClick = OnSkipReborn;
		UIEventListener.Get(this.again).onClick = OnGame;
	}

	private void Update()
	{
		if (base.transform.Find("Again/FillAmount").GetComponent<UISprite>().fillAmount < 1f)
		{
			// Adding deltaTime / 6 each frame takes the fill from 0 to 1 in about six seconds of
			// scaled time.
			base.transform.Find("Again/FillAmount").GetComponent<UISprite>().fillAmount += Time.deltaTime / 6f;
		}
		else
		{
			this.again.SetActive(false);
			this.ADVideoFailed();
		}
	}

	public override void Init()
	{
		this.again.SetActive(true);
		this.again.transform.Find("FillAmount").GetComponent<UISprite>().fillAmount = 0f;
		this.Score.GetComponent<UILabel>().text = GameSave.Score.ToString();
		this.Best.GetComponent<UILabel>().text = GameSave.Best.ToString();
	}

	private GameObject Score;

	private GameObject Best;

	private GameObject again;

	private GameObject skip;
}
