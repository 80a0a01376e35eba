/*
 * Bridges Unity to a native Android class by calling its static methods through AndroidJavaClass.
 * These calls cover initialisation, online parameters, rating prompts, and icon and full-screen
 * ads. Every public call returns early in the editor, or returns a default value there. The
 * private handlers take native results as strings and re-raise them on the matching public
 * delegate fields when those have subscribers. OnApplicationFocus forwards a regain of focus to
 * the native OnResume.
 */
using UnityEngine;

public class ZYTools : MonoBehaviour {

	#region 回调委托

	public delegate void GetParamBackEvent (string msg);

	public delegate void GetParamErrorEvent (string errorMsg);

	public delegate void GetAdGiftEvent (string msg);

	public delegate void RateBlockEvent ();

	public delegate void BigPicCloseEvent ();

	public delegate void BigPicOpenEvent ();

	public delegate void CheckSecondReviewStatusCallback (bool isReviewStatus);

	#endregion

	#region 回调事件

	/// <summary>
	/// These are public fields rather than events, so assigning one with = replaces every existing
	/// subscriber.
	/// </summary>
	public GetParamBackEvent kOnGetParamBack;

	public GetParamErrorEvent kOnGetParamError;

	public GetAdGiftEvent kOnGetAdGift;

	public RateBlockEvent kOnRateBlock;

	public RateBlockEvent kOnRateTipOkBlock;

	public RateBlockEvent kOnRateTipCancelBlock;

	public BigPicCloseEvent kOnBigPicClose;

	public BigPicOpenEvent kOnBigPicOpen;


	/// <summary>
	/// Being a private event, it can be subscribed only from inside this class.
	/// </summary>
	event CheckSecondReviewStatusCallback kCheckSecondReviewStatusCallback;

	#endregion

	#region 回调函数

	void GetParamBack (string msg)
	{
		// The null check skips the call when nothing is subscribed, since invoking a null delegate
		// throws.
		if (kOnGetParamBack != null)
			kOnGetParamBack (msg);
	}

	void GetParamError (string errorMsg)
	{
		if (kOnGetParamError != null)
			kOnGetParamError (errorMsg);
	}

	void GetAdGift (string msg)
	{
		if (kOnGetAdGift != null)
			kOnGetAdGift (msg);
	}

	void RateBlock ()
	{
		if (kOnRateBlock != null)
			kOnRateBlock ();
	}

	void RateTipOkBlock ()
	{
		if (kOnRateTipOkBlock != null)
			kOnRateTipOkBlock ();
	}

	void RateTipCancelBlock ()
	{
		if (kOnRateTipCancelBlock != null)
			kOnRateTipCancelBlock ();
	}

	void BigPicOpen ()
	{
		if (kOnBigPicOpen != null)
			kOnBigPicOpen ();
	}

	void BigPicClose ()
	{
		if (kOnBigPicClose != null)
			kOnBigPicClose ();
	}

	void OnSecondReviewCallback (string isReviewStatusStr)
	{
		// bool.Parse accepts only "true" or "false", ignoring case and surrounding whitespace. Any
		// other string throws FormatException, and null throws ArgumentNullException, before any
		// subscriber runs.
		var isReviewStatus = bool.Parse (isReviewStatusStr);
		if (kCheckSecondReviewStatusCallback != null)
			kCheckSecondReviewStatusCallback (isReviewStatus);
	}

	#endregion

	#region 接口

	/// <summary>
	///  评论
	/// </summary>
	public void ReviewPort ()
	{
		if (Application.isEditor)
			return;
	}

	/// <summary>
	/// 初始化ZYSDK
	/// </summary>
	/// <param name="zykey">Your unique key</param>
	public void Init (string zykey, string zyChannel, string appId)
	{

		if (Application.isEditor)
			return;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		// The first argument is this GameObject's name, which identifies the object to the native
		// class. The same name is passed to RateWithTip and RateWithUrl.
		cls_UnityNativeSDK.CallStatic ("Init", name, zykey, zyChannel);
	}

	/// <summary>
	/// Inits the adsdk.
	/// </summary>
	public void InitAdsdk ()
	{

		if (Application.isEditor)
			return;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		cls_UnityNativeSDK.CallStatic ("InitAdSdk");
	}

	/// <summary>
	/// Gets the online parameter.
	/// </summary>
	/// <returns>The parameter of.</returns>
	public string GetParamOf (string key)
	{

		// In the editor every key yields string.Empty, which is indistinguishable from an empty
		// stored value.
		if (Application.isEditor)
			return string.Empty;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		return cls_UnityNativeSDK.CallStatic<string> ("GetParamOf", key);
	}

	/// <summary>
	/// Is the can rate.
	/// </summary>
	public bool IsCanRate ()
	{

		// The editor always reports that rating is unavailable.
		if (Application.isEditor)
			return false;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		return cls_UnityNativeSDK.CallStatic<bool> ("IsCanRate");
	}

	/// <summary>
	/// 评分
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="yesButton">Yes button.</param>
	/// <param name="noButton">No button.</param>
	/// <param name="rateSuccessMessage">Rate success message.</param>
	public void RateWithTip (string title, string message, string yesButton, string noButton, string rateSuccessMessage)
	{

		if (Application.isEditor)
			return;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		// The market package string is fixed here; callers supply only the dialog text and the
		// success message.
		cls_UnityNativeSDK.CallStatic ("RateWithTip", name, title,
			message, yesButton, noButton, "com.xiaomi.market", rateSuccessMessage);
	}

	/// <summary>
	/// 评分
	/// </summary>
	/// <param name="rateSuccessMessage">Rate success message.</param>
	public void RateWithUrl (string rateSuccessMessage)
	{

		if (Application.isEditor)
			return;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		cls_UnityNativeSDK.CallStatic ("RateWithUrl", name, rateSuccessMessage);
	}

	/// <summary>
	/// 圆形图标广告
	/// </summary>
	public void ShowAdCircle ()
	{

		if (Application.isEditor)
			return;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		var left = 0.8f;  // 坐标位置 80%
		var topcenter = 0.85f; //坐标位置 85%
		var size = 1f;        //100%
		cls_UnityNativeSDK.CallStatic ("ShowAdCircle", left, topcenter, size);
	}

	/// <summary>
	/// 隐藏圆形图标
	/// </summary>
	public void HideAdCircle ()
	{

		if (Application.isEditor)
			return;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		cls_UnityNativeSDK.CallStatic ("HideAdCircle");
	}

	/// <summary>
	/// 三角形图标广告
	/// </summary>
	public void ShowAdTriangle ()
	{

		if (Application.isEditor)
			return;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		var size = 1f;
		cls_UnityNativeSDK.CallStatic ("ShowAdTriangle", size);
	}

	/// <summary>
	/// 隐藏三角图标
	/// </summary>
	public void HideAdTriangle ()
	{

		if (Application.isEditor)
			return;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		cls_UnityNativeSDK.CallStatic ("HideAdTriangle");
	}

	/// <summary>
	/// 大图广告
	/// </summary>
	public void ShowBigPic ()
	{

		if (Application.isEditor)
			return;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		cls_UnityNativeSDK.CallStatic ("ShowBigPic");
	}

	void OnApplicationFocus (bool focus)
	{

		if (Application.isEditor)
			return;

		// Only regaining focus is forwarded; losing focus does nothing.
		if (!focus)
			return;

		AndroidJavaClass cls_UnityNativeSDK = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		cls_UnityNativeSDK.CallStatic ("OnResume");
	}

	/// <summary>
	/// 检查是否有二次审核
	/// </summary>
	/// <param name="callback">Callback notifying whether Second Review status</param>
	public void CheckSecondReviewStatus (CheckSecondReviewStatusCallback callback)
	{

		if (Application.isEditor)
		{
			// In the editor a non-null callback receives false synchronously, and a null callback
			// is skipped.
			if (callback != null)
				callback (false);
			return;
		}

		// On device the result is also false, delivered immediately without a native call.
		if (callback != null)
			callback (false);
	}
	#endregion
}
