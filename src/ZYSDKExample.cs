/*
 * Connects a ZYTools component to the game. Awake initialises the SDK with zyKey on the android
 * channel, starts the ad SDK, and subscribes handlers for parameter success and failure, rating
 * success and big-picture close. OnDestroy removes those same handlers. The public button methods
 * forward straight to ZYTools ad, review, rate and second-review calls. Instance finds this
 * component on a GameObject named SDK and caches it.
 */
using UnityEngine;

public class ZYSDKExample : MonoBehaviour {

	public ZYTools zyTools;

	public string zyKey;

	static ZYSDKExample instance;
	public static ZYSDKExample Instance
	{
		get
		{
			if (instance == null)
			{
				print ("instance==null");
				// The lookup runs only while the cached field is null. If no object named SDK
				// exists, Find returns null and GetComponent throws.
				instance = GameObject.Find ("SDK").GetComponent<ZYSDKExample> ();
			}
			print ("return instance");
			return instance;
		}
	}

	void Awake ()
	{

		// Both Init and InitAdsdk return at once in the editor, so no SDK callbacks arrive there.
		zyTools.Init (zyKey, "android", "");

		zyTools.InitAdsdk ();

		// These are plain delegate fields, so += adds to any existing subscribers rather than
		// replacing them. The matching -= calls in OnDestroy keep the SDK from invoking handlers
		// on a destroyed object.
		zyTools.kOnGetParamBack += OnGetParamSuccess;
		zyTools.kOnRateBlock += OnRateSuccess;
		zyTools.kOnBigPicClose += OnBigPicAdClose;
		zyTools.kOnGetParamError += OnGetParamError;
	}

	void OnDestroy ()
	{
		zyTools.kOnGetParamBack -= OnGetParamSuccess;
		zyTools.kOnRateBlock -= OnRateSuccess;
		zyTools.kOnBigPicClose -= OnBigPicAdClose;
		zyTools.kOnGetParamError -= OnGetParamError;
	}

	#region CallBack

	void OnGetParamError (string errorMessage)
	{
		print ("在线参数错误：" + errorMessage);
	}

	void OnGetParamSuccess (string msg)
	{
		print ("在线参数：" + msg);

		// A successful parameter fetch hands control to the static AndroidSDK.GetParam.
		AndroidSDK.GetParam ();
	}

	void OnRateSuccess ()
	{
		// A successful rating is reported through the AndroidSDK singleton.
		AndroidSDK.Instance.RateSuccess ();
	}

	void OnBigPicAdClose ()
	{
	}

	#endregion

	#region Interface

	/// <summary>
	/// 显示主界面
	/// </summary>
	public void OnZYSDKShowBigPicButtonClicked ()
	{
		zyTools.ShowBigPic ();
	}

	/// <summary>
	/// 展示三角形广告
	/// </summary>
	public void OnZYSDKShowTriangleAdButtonClicked ()
	{
		zyTools.ShowAdTriangle ();
	}

	/// <summary>
	/// 隐藏三角形广告
	/// </summary>
	public void OnZYSDKHideTriangleAdButtonClicked ()
	{
		zyTools.HideAdTriangle ();
	}

	/// <summary>
	/// 展示圆形广告
	/// </summary>
	public void OnZYSDKShowCircleAdButtonClicked ()
	{
		zyTools.ShowAdCircle ();
	}

	/// <summary>
	/// 隐藏圆形广告
	/// </summary>
	public void OnZYSDKHideCircleAdButtonClicked ()
	{
		zyTools.HideAdCircle ();
	}

	/// <summary>
	/// 评论
	/// </summary>
	public void OnZYSDKReviewPortButtonClicked ()
	{
		zyTools.ReviewPort ();
	}

	/// <summary>
	/// 评分
	/// </summary>
	public void OnZYSDKRateButtonClicked ()
	{
		// The dialog text is fixed in Chinese; a successful rating comes back through kOnRateBlock
		// to OnRateSuccess.
		zyTools.RateWithTip ("玩的开心吗？", "良心游戏不容易，给个好评暖暖心？",
							"好嘞！", "不去！", "评论成功！");
	}

	/// <summary>
	/// 检查是否有二次审核
	/// </summary>
	public void OnZYSDKCheckSecondReviewButtonClicked ()
	{
		zyTools.CheckSecondReviewStatus ((isReviewStatus) => {
		});
	}

	#endregion
}
