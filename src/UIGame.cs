/*
 * In-game HUD screen. Awake caches the score labels, the launcher and ball-award children and a
 * hidden pause panel, and wires the pause button. Init sets up those children, subscribes to score
 * changes and fills the tips text. SetOnPause needs Awake to have run first, since it hands the
 * pause panel its restart and resume callbacks.
 */
using UnityEngine;

public class UIGame : UIBase
{
	private void UpdatePlayerData(int value)
	{
		// Receives the new score from GameRule.onScoreChange, and rereads the best score from
		// GameSave on every change.
		this.Score.GetComponent<UILabel>().text = value.ToString();
		this.BestScore.GetComponent<UILabel>().text = GameSave.Best.ToString();
	}

	private void Awake()
	{
		this.ui_launcher = base.GetComponentInChildren<UI_Launcher>();
		this.ui_BallAward = base.GetComponentInChildren<UI_BallAward>();
		// Passing true also searches inactive children, so the pause panel is found even if it
		// starts disabled.
		this.pause = base.GetComponentInChildren<UI_Pause>(true);
		this.Score = base.transform.Find("Score").gameObject;
		this.BestScore = base.transform.Find("Best/Num").gameObject;
		this.pause.gameObject.SetActive(false);
		UIEventListener.Get(base.transform.Find("ButtonPause").gameObject).onClick =OnPause;
	}

	private void OnPause(GameObject go)
	{
		this.pause.gameObject.SetActive(true);
		this.pause.Init();
		Debug.Log("ShowInterstitial");
        AndroidSDK.Instance.CAll_ShowInterstitialAd();
    }

	private void OffPause()
	{
		Debug.Log("ShowTriangleZYAds");
		this.pause.gameObject.SetActive(false);
	}

	private void OnRestart()
	{
		Debug.Log("ShowTriangleZYAds");
		this.pause.gameObject.SetActive(false);
	}

	internal void SetOnPause(GameEvent restart)
	{
		// Delegate combination runs the caller's restart first and then OnRestart, which hides the
		// panel; a null restart leaves just OnRestart.
		this.pause.SetGoNext(restart + this.OnRestart);
		this.pause.SetGoBack(this.OffPause);
	}

	internal void CleanOnPause()
	{
		this.pause.SetGoNext(null);
		this.pause.SetGoBack(null);
	}

	public override void Init()
	{
		this.ui_launcher.Init();
		this.ui_BallAward.Init();
		// Plain assignment replaces any handler set earlier rather than adding to it.
		GameRule.Instance.onScoreChange = this.UpdatePlayerData;
		this.Score.GetComponent<UILabel>().text = GameSave.Score.ToString();
		this.BestScore.GetComponent<UILabel>().text = GameSave.Best.ToString();
		base.transform.Find("Tips/LabelCN").GetComponent<UILabel>().text = "融合" + GameDefine.boom_Num.ToString() + "个同色球得分!";
		base.transform.Find("Tips/LabelEN").GetComponent<UILabel>().text = "Combine " + GameDefine.boom_Num.ToString() + " balls of the same color to score!!";
        AndroidSDK.Instance.CAll_ShowBannerAd();
    }

	private void Update()
	{
		if (this.spacing < 5f)
		{
			this.spacing += Time.deltaTime;
		}
		else
		{
			this.spacing = 0f;
		}
	}

	private GameObject Emite;

	private GameObject Pointer;

	private GameObject Score;

	private GameObject BestScore;

	private UI_BallAward ui_BallAward;

	private UI_Launcher ui_launcher;

	private UI_Pause pause;

	private float spacing;
}
