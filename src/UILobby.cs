/*
 * Main menu screen. Awake caches the buttons, wires their clicks and shows the Chinese or English
 * logo and start art. Init refreshes the toggles and scores from GameSave, then resets the current
 * score and removes the banner ad. Start fires onGoNext, and the effects button swaps to
 * UI_SelectEffect through UIMgr. The shake and mute buttons flip their GameSave flag and mirror it
 * in their On and Off children.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class UILobby : UIBase
{
	private void Awake()
	{
		// Paths must match the hierarchy names exactly, including "Buttom"; a failed Find returns
		// null and the following .gameObject throws.
		this.SelectEffect = base.transform.Find("Buttom/SelectEffect").gameObject;
		this.rank = base.transform.Find("Buttom/rank").gameObject;
		this.Evaluate = base.transform.Find("Buttom/evaluate").gameObject;
		this.Share = base.transform.Find("Buttom/Share").gameObject;
		this.Shake = base.transform.Find("Top/Shake").gameObject;
		this.Mute = base.transform.Find("Top/Mute").gameObject;
		this.Btn_Start = base.transform.Find("Start").gameObject;
		this.Score = base.transform.Find("Score/Num").gameObject;
		this.Best = base.transform.Find("Best/Num").gameObject;
		UIEventListener.Get(this.Btn_Start).onClick = OnPlayGame;
		UIEventListener.Get(this.rank).onClick = OnRankList;
		UIEventListener.Get(this.Shake).onClick =OnOpenShake;
		UIEventListener.Get(this.Share).onClick =OnShare;
		UIEventListener.Get(this.SelectEffect).onClick =OnOpenEffect;
		UIEventListener.Get(this.Evaluate).onClick =OnEvaluate;
		UIEventListener.Get(this.Mute).onClick =OnMute;
		this.Localization();
	}

	private void OnEvaluate(GameObject go)
	{               
        ZYSDKExample.Instance.OnZYSDKRateButtonClicked();
    }

	private void OnOpenEffect(GameObject go)
	{
		UIMgr.Instance().OpenUi("UI_SelectEffect");
		UIMgr.Instance().CloseUi("UILobby");
	}

	private void Localization()
	{
		// Only the exact string "Chinese" selects the Chinese art; any other language gets
		// English.
		if (LocalizationManager.Language == "Chinese")
		{
			base.transform.Find("Logo/english").gameObject.SetActive(false);
			base.transform.Find("Logo/chinese").gameObject.SetActive(true);
			base.transform.Find("Start/english").gameObject.SetActive(false);
			base.transform.Find("Start/chinese").gameObject.SetActive(true);
		}
		else
		{
			base.transform.Find("Logo/english").gameObject.SetActive(true);
			base.transform.Find("Logo/chinese").gameObject.SetActive(false);
			base.transform.Find("Start/english").gameObject.SetActive(true);
			base.transform.Find("Start/chinese").gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
		// Runs on every enable, after Awake on the first one, so rank and share stay hidden
		// whenever the lobby is shown.
		this.rank.SetActive(false);
		this.Share.SetActive(false);
	}

	private void RateSuccessBack(bool success)
	{
		if (success)
		{
			Debug.Log("评价成功");
		}
		else
		{
			AndroidSDK.Instance.CAll_ShowInterstitialAd();
			Debug.Log("评价失败");
		}
	}

	public void InitPlayerData()
	{
		// Each toggle shows its On child when the saved flag is true and its Off child otherwise.
		this.Shake.transform.Find("On").gameObject.SetActive(GameSave.Shake);
		this.Shake.transform.Find("Off").gameObject.SetActive(!GameSave.Shake);
		this.Mute.transform.Find("On").gameObject.SetActive(GameSave.Mute);
		this.Mute.transform.Find("Off").gameObject.SetActive(!GameSave.Mute);
		this.Score.GetComponent<UILabel>().text = GameSave.Score.ToString();
		this.Best.GetComponent<UILabel>().text = GameSave.Best.ToString();
	}

	public void OnPlayGame(GameObject go)
	{
		// Begin grows on every tap, but onGoNext is nulled after one call, so later taps start
		// nothing until SetGoNext is called again.
		GameSave.Begin++;
		if (this.onGoNext != null)
		{
			this.onGoNext();
			this.onGoNext = null;
		}
	}

	public void OnRankList(GameObject go)
	{
		GameCenterManager.Instance.ShowLeaderboardUI();
	}

	public void OnOpenShake(GameObject Button)
	{
		if (GameSave.Shake)
		{
			GameSave.Shake = false;
		}
		else
		{
			GameSave.Shake = true;
		}
		// Button is the clicked Shake object itself, so its own On and Off children are updated
		// after the flag flips.
		Button.transform.Find("On").gameObject.SetActive(GameSave.Shake);
		Button.transform.Find("Off").gameObject.SetActive(!GameSave.Shake);
	}

	private void OnMute(GameObject Button)
	{
		if (GameSave.Mute)
		{
			GameSave.Mute = false;
		}
		else
		{
			GameSave.Mute = true;
		}
		Button.transform.Find("On").gameObject.SetActive(GameSave.Mute);
		Button.transform.Find("Off").gameObject.SetActive(!GameSave.Mute);
	}

	public void OnShare(GameObject Button)
	{
	}

	private void FailCallBack()
	{
	}

	private void OkCallBack()
	{
	}

	public override void Init()
	{
		// InitPlayerData runs before the reset, so the lobby still shows the last round's score
		// while GameSave.Score becomes 0 for the next game.
		this.InitPlayerData();
		GameSave.Score = 0;
        AndroidSDK.Instance.CAll_DestroyBannerAd();
    }

	private GameObject Btn_Start;

	private GameObject Score;

	private GameObject Best;

	private GameObject rank;

	private GameObject SelectEffect;

	private GameObject Shake;

	private GameObject Share;

	private GameObject Evaluate;

	private GameObject Mute;
}
