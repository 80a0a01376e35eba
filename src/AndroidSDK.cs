/*
 * Bridges the game to the current Android activity through UnityPlayer.currentActivity. It
 * forwards login, banner, interstitial, toast and analytics calls to the activity by method name,
 * and gets results back through public methods such as OnInterstitialAdClick and RateSuccess.
 * Static string settings hold defaults that GetParam can replace with remote values, and the ad
 * switches and rating limits are read from them each time they are used. The first-run date, play
 * minutes and rated flag persist in PlayerPrefs. The static properties all go through Instance, so
 * Awake must run before any of them is used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AndroidSDK:MonoBehaviour {

	/// <summary>
	/// Set in Awake by the last instance to wake; every static property below reads and writes
	/// through it.
	/// </summary>
	private static AndroidSDK _instance;
	/// <summary>
	/// 对应参数获取标识
	/// </summary>
	public static string RateTitleCN = "玩的开心吗？";//标题（中）
	public static string RateTextCN = "给我们一个评价吧，祝你好运！\n";//提示（中）
	public static string RateTitleEN = "RATE US！";//标题（英）
	public static string RateTextEN = "Please give us a review.And good luck！\n";//提示（英）
	/// <summary>
	/// Read with int.Parse in CommentWhether and compared against minutes since the first run, so
	/// "30" means 30 minutes; a non-numeric value set by GetParam would throw there.
	/// </summary>
	public static string TIME_INTERVAL = "30";//默认天隔
	/// <summary>
	/// Doubled into the cap on rateCountOnDay; with "3" the prompt can pass at most three times per
	/// launch, as traced in CommentWhether.
	/// </summary>
	public static string RateNumber = "3";//评价次数
	/// <summary>
	/// Only the exact string "1" lets CAll_ShowBannerAd reach Android; the interstitial switch
	/// below works the same way.
	/// </summary>
	public static string banner="0";//banner广告开关
	public static string interstitial="0";//插屏广告开关


	//回调
	public AndroidSDKGameEvent<bool> onAdByCallBack;
	public AndroidSDKGameEvent<bool> onRateSuccess;

	/// <summary>
	/// 游戏运行时间
	/// </summary>
	DateTime start;
	/// <summary>
	/// 第一次运行日期
	/// </summary>
	string firstStartTime;
    /// <summary>
    /// 游戏运行分钟数
    /// </summary>
    int runTime;
    /// <summary>
    /// 评价次数
    /// </summary>
    int rateCountOnDay;
    /// <summary>
    /// 是否评论过
    /// </summary>
    bool isRated;

	public static AndroidSDK Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
		// The setter stores this only on the very first run, so later launches keep the saved
		// date. It is written in the invariant culture's format and parsed back with
		// Convert.ToDateTime in the same culture.
		FirstStartTime = System.DateTime.Now.ToString (CultureInfo.InvariantCulture);
    }

	// Use this for initialization
	void Start()
	{
		CAll_Login();

	}
	#region 广告

	// 调用Android 登录 方法
	void CAll_Login()
	{
		//初始化广告
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// Every native call in this class repeats this lookup, and the activity must define a
		// public method with the exact name passed to Call.
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("Login");
	}
	//调用显示横幅广告
	public void CAll_ShowBannerAd()
	{
		if(banner.Equals("1")){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("ShowBannerAd");
		}
	}

	//调用销毁横幅广告

	public void CAll_DestroyBannerAd()
	{
		// Unlike showing, destroying the banner is not gated by the banner switch.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("DestroyBannerAd");
	}

	//调用显示插屏广告

	public void CAll_ShowInterstitialAd()
	{
		if(interstitial.Equals("1")){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("ShowInterstitialAd");
		}
	}

	//调用显示插屏广告带回调

	public void CAll_ShowInterstitialAdByCallBack(AndroidSDKGameEvent<bool> interstitialAdByCallBack)
	{
		//调用显示插屏广告
		CAll_ShowInterstitialAd();

		// A null argument keeps any callback already stored, so an earlier caller still receives
		// the result.
		if (interstitialAdByCallBack != null)
			onAdByCallBack = interstitialAdByCallBack;
	}
	#endregion

	//调用显示插屏广告回调
	public void OnInterstitialAdClick( string click)
	{
		// Normal time scale is restored whatever the result is.
		Time.timeScale = 1;
		Debug.Log(click+"回调");
		if (onAdByCallBack != null)
		{
			
			// Only "1" counts as success; any other string reports false and also shows the
			// failure toast.
			if ("1".Equals(click))
				onAdByCallBack(true);
			else
			{
				onAdByCallBack(false);
				ShowToast("复活失败，当前广告不可用！");
			}
			// Cleared so each registered callback fires once; a later result with no new
			// registration only resets the time scale and logs.
			onAdByCallBack = null;
		}
	}

	#region 信息提示
	/// <summary>
	/// 底部提示
	/// </summary>
	/// <param name="text"></param>
	public void ShowToast(string text)
	{
		//调用弹出提示
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ShowToast", text);
	}
	#endregion

	#region 评价
	/// <summary>
	/// 一天弹出一次评价
	/// 现在判断为两天弹出一次
	/// </summary>
	/// <param name="callback"></param>
	public void Rate( AndroidSDKGameEvent<bool> callback)
	{
		// When prompting is not allowed, the call falls back to an interstitial and the callback
		// is not stored, so it never fires for this call.
		if (CommentWhether())
		{
			//安卓评论
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				// The three Chinese system-language values pick the Chinese texts; every other
				// language gets the English ones.
				ZYSDKExample.Instance.zyTools.RateWithTip(RateTitleCN, RateTextCN, "现在就去", "以后再说", "感谢您的评价");
			}
			else
			{
				ZYSDKExample.Instance.zyTools.RateWithTip(RateTitleEN, RateTextEN, "GO", "No", "Thank you for your comment.");
			}
			onRateSuccess = callback;
		}
		else
		{
			CAll_ShowInterstitialAd();
		}
	}

	public void RateSuccess()
	{
		// Acts only while a Rate callback is pending; setting IsRated persists the flag, after
		// which CommentWhether always returns false.
		if (onRateSuccess != null)
		{
			IsRated = true;

			onRateSuccess(true);
			onRateSuccess = null;
		}
	}  

	#endregion

    #region 游戏运行时

    /// <summary>
    /// 游戏运行时间（当游戏暂停时）
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Debug.Log("现在时间：" + DateTime.Now);
            Debug.Log("start：" + start);
            Debug.Log("(System.DateTime.Now-start).Minutes:" + (System.DateTime.Now - start).Minutes);
            // Adds the whole minutes of this foreground span to the persisted total; the cast
            // truncates, so a 90-second span adds 1.
            RunTime += (int)(System.DateTime.Now - start).TotalMinutes; //两次时间差
            Debug.Log("退出时计算时间差：" + RunTime);
        }
        else
        {
            // Marks when the app came to the foreground; the next pause measures from here.
            start = System.DateTime.Now;//游戏开始时间
			Debug.Log("第一次运行时间："+FirstStartTime);
        }
    }

	public enum _time
	{
		days,
		housrs,
		minutes
	}
    /// <summary>
    /// 时间差
    /// </summary>
    /// <param name="starttime"></param>
    /// <param name="endtime"></param>
    /// <param name="time"></param>
    /// <returns></returns>
	int TimeDifference(DateTime starttime, DateTime endtime, _time time)
    {
        TimeSpan t1 = new TimeSpan(starttime.Ticks);
        TimeSpan t2 = new TimeSpan(endtime.Ticks);
        // Duration makes the span non-negative, so the order of the two dates does not matter.
        TimeSpan dtF = t1.Subtract(t2).Duration();
		switch (time)
        {
			case _time.days:
                // Days and Hours return components, not totals: a span of 1 day 5 hours gives 1
                // for days and 5 for hours, while minutes gives the full 1740.
                return dtF.Days;
			case _time.housrs:
                return dtF.Hours;
			case _time.minutes:
                return (int)dtF.TotalMinutes;
            default:
                // Reached only for a value outside the three enum members; CommentWhether treats
                // -1 as no decision.
                return -1;
        }
    }

    /// <summary>
    /// 是否在评论
    /// </summary>
    /// <returns></returns>
    public bool CommentWhether()
    {
        int timedifference = 0;
        if (IsRated==false)
        {
			// Minutes since the saved first-run date, parsed back in the invariant culture it was
			// written in.
			timedifference = TimeDifference(Convert.ToDateTime(FirstStartTime, CultureInfo.InvariantCulture), System.DateTime.Now,_time.minutes);//时间差
            int timeinterval = int.Parse(TIME_INTERVAL);
            if (timedifference != -1)
            {
                Debug.Log("评价获取到timedifference：---" + timedifference);
                Debug.Log("评价获取到：GameDefine.rate_number < int.Parse( GameDefine.RateNumber)---" + rateCountOnDay + "<" + RateNumber);
                Debug.Log("评价获取到：timedifference>=int.Parse(timeinterval)---" + timedifference + ">=" + timeinterval);
                // rateCountOnDay lives only in memory and starts at zero each launch. With
                // RateNumber "3" the cap is 6: eligible calls raise it through 1 to 6, and only
                // even values return true, so calls 2, 4 and 6 allow a prompt and later calls do
                // not.
                if ((rateCountOnDay < int.Parse( RateNumber)*2) && timedifference >= timeinterval)
                {
                    rateCountOnDay++;
                    if (rateCountOnDay%2==0)
                    {
                        return true;
                    }
                }
            }
        }
        Debug.Log("评价不能展示");
        return false;
    }
    #endregion

	#region
	/// <summary>
	/// 获取后台参数
	/// </summary>
	public static void GetParam()
	{
		// Each key is looked up twice and applied only when non-empty, so a missing parameter
		// keeps the current value. Two lookup names differ from the field names: "timeinterval"
		// feeds TIME_INTERVAL and "Interstitial" feeds interstitial.
		if(ZYSDKExample.Instance.zyTools.GetParamOf("RateTitleCN")!=string.Empty){
			RateTitleCN=ZYSDKExample.Instance.zyTools.GetParamOf("RateTitleCN");
		}
		if(ZYSDKExample.Instance.zyTools.GetParamOf("RateTextCN")!=string.Empty){
			RateTextCN=ZYSDKExample.Instance.zyTools.GetParamOf("RateTextCN");
		}
		if(ZYSDKExample.Instance.zyTools.GetParamOf("RateTitleEN")!=string.Empty){
			RateTitleEN=ZYSDKExample.Instance.zyTools.GetParamOf("RateTitleEN");
		}
		if(ZYSDKExample.Instance.zyTools.GetParamOf("RateTextEN")!=string.Empty){
			RateTextEN=ZYSDKExample.Instance.zyTools.GetParamOf("RateTextEN");
		}
		if(ZYSDKExample.Instance.zyTools.GetParamOf("timeinterval")!=string.Empty){
			TIME_INTERVAL=ZYSDKExample.Instance.zyTools.GetParamOf("timeinterval");
		}
		if(ZYSDKExample.Instance.zyTools.GetParamOf("RateNumber")!=string.Empty){
			RateNumber=ZYSDKExample.Instance.zyTools.GetParamOf("RateNumber");
		}
		if(ZYSDKExample.Instance.zyTools.GetParamOf("banner")!=string.Empty){
			banner=ZYSDKExample.Instance.zyTools.GetParamOf("banner");
		}
		if(ZYSDKExample.Instance.zyTools.GetParamOf("Interstitial")!=string.Empty){
			interstitial=ZYSDKExample.Instance.zyTools.GetParamOf("Interstitial");
		}
	}

	/// <summary>
	/// 第一次运行时间
	/// </summary>
	public static string FirstStartTime
	{
		get
		{
			// A saved value always overrides the in-memory field.
			if (PlayerPrefs.HasKey("FirstStartTime"))
				Instance.firstStartTime = PlayerPrefs.GetString("FirstStartTime");

			return Instance.firstStartTime;
		}
		set
		{
			// 首次运行
			if (!PlayerPrefs.HasKey("FirstStartTime"))
			{
				// Written only when the key is absent, so the first launch's date is kept on later
				// launches.
				Instance.firstStartTime = value;
				PlayerPrefs.SetString("FirstStartTime", Instance.firstStartTime);
				PlayerPrefs.Save();
			}
		}
	}

	/// <summary>
	/// 游戏运行时间
	/// </summary>
	public static int RunTime
	{
		get
		{
			if (PlayerPrefs.HasKey("RunTime"))
				Instance.runTime = PlayerPrefs.GetInt("RunTime");

			return Instance.runTime;
		}
		set
		{
			Instance.runTime = value;
			PlayerPrefs.SetInt("RunTime", Instance.runTime);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// 是否评论过
	/// </summary>
	public static bool IsRated
	{
		get 
		{
			// Stored as bool.ToString text and parsed back with bool.Parse.
			if (PlayerPrefs.HasKey("IsRated"))
				Instance.isRated = bool.Parse(PlayerPrefs.GetString("IsRated"));
			
			return Instance.isRated;
		}
		set
		{
			if (Instance.isRated != value)
			{
				Instance.isRated = value;
			}
			PlayerPrefs.SetString("IsRated", Instance.isRated.ToString());
			Debug.Log(Instance.isRated.ToString());
			PlayerPrefs.Save();
		}
	}
	#endregion

	#region GA事件
	public void GA_Event(string name,Dictionary<string,string> dic,int du)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject val=DicToMap(dic);

		// Sends the duration as a third argument; the overload below calls the same Java method
		// name without it, so the activity needs both signatures.
		jo.Call("GA_Event",name,val,du);
	}

	public void GA_Event(string name,Dictionary<string,string> dic)
	{
		Debug.Log("1---------------------------");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject val=DicToMap(dic);

		jo.Call("GA_Event",name,val);
	}

	AndroidJavaObject DicToMap(Dictionary<string, string> dictionary)  
	{  
		// A null dictionary sends a null map to Java rather than an empty one.
		if (dictionary == null)
			return null;

		AndroidJavaObject javaObject = new AndroidJavaObject("java.util.HashMap",new object[0]);
		foreach (KeyValuePair<string, string> keyValuePair in dictionary)  
		{  
			// put returns the key's previous value, read here as a string and dropped.
			javaObject.Call<string>("put", new object[] { keyValuePair.Key, keyValuePair.Value });  
		}  
		return javaObject;  
	}  
	#endregion
}
