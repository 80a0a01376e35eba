using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Share;
using UnityEngine;
using Xunit;

// Components nothing in the game calls, created and called in-process; one class, as they share the engine's state.
[Collection("In-process game state")]
public class ComponentTests
{
    public ComponentTests()
    {
        Player.DataPath = Path.Combine(Path.GetTempPath(), "pool-comp-" + Guid.NewGuid().ToString("N"));
        UnityEngine.Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        Time.timeScale = 1;
    }

    static string Device()
    {
        return string.Join("\n", Android.Device.ShowLines());
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Player.Frame(1 / 60f);
        }
    }

    [Fact]
    public void SdkBridgeCallsReachTheDevice()
    {
        GameObject sdk = new GameObject("SDK");
        sdk.SetActive(false);
        ZYSDKExample example = sdk.AddComponent<ZYSDKExample>();
        example.zyTools = sdk.AddComponent<ZYTools>();
        sdk.SetActive(true);

        example.OnZYSDKShowBigPicButtonClicked();
        example.OnZYSDKShowTriangleAdButtonClicked();
        example.OnZYSDKShowCircleAdButtonClicked();
        example.OnZYSDKRateButtonClicked();
        example.OnZYSDKReviewPortButtonClicked();
        example.OnZYSDKCheckSecondReviewButtonClicked();
        string shown = Device();
        Assert.Contains("big-picture ad", shown);
        Assert.Contains("triangle ad size 1", shown);
        Assert.Contains("circle ad at 0.8, 0.85 size 1", shown);
        Assert.Contains("rating dialog \"玩的开心吗？\"", shown);
        bool? review = null;
        example.zyTools.CheckSecondReviewStatus(isReview => review = isReview);
        Assert.False(review);

        example.OnZYSDKHideTriangleAdButtonClicked();
        example.OnZYSDKHideCircleAdButtonClicked();
        shown = Device();
        Assert.DoesNotContain("triangle ad", shown);
        Assert.DoesNotContain("circle ad", shown);
        UnityEngine.Object.Destroy(sdk);
    }

    [Fact]
    public void AnalyticsEventsCarryNameMapAndDuration()
    {
        AndroidSDK sdk = new GameObject("Analytics").AddComponent<AndroidSDK>();
        var map = new Dictionary<string, string> { { "level", "3" }, { "mode", "classic" } };
        sdk.GA_Event("game_end", map, 42);
        sdk.GA_Event("game_start", map);
        sdk.GA_Event("no_map", null);
        string shown = Device();
        Assert.Contains("GA event game_end {level=3, mode=classic} duration 42", shown);
        Assert.Contains("GA event game_start {level=3, mode=classic}\n", shown);
        Assert.Contains("GA event no_map null", shown);
    }

    [Fact]
    public void ShareWritesScreenshotAndCallsBack()
    {
        FKSDK share = new GameObject("Share").AddComponent<FKSDK>();
        string path = Path.Combine(Application.temporaryCachePath, "lastss.png");
        File.WriteAllText(path, "old");
        int ok = 0, fail = 0;
        share.ShareCallBack("Success");
        share.TakeScreenShotAndShare("title", "url", () => ok++, () => fail++, true);
        Frames(3);
        byte[] png = File.ReadAllBytes(path);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4).ToArray());
        share.ShareCallBack("Success");
        Assert.Equal((1, 0), (ok, fail));
        share.ShareCallBack("Cancel");
        Assert.Equal((1, 1), (ok, fail));

        // The default picture comes from the Main view, as the host loads it.
        GameObject main = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("Main"));
        Frames(2);
        FKSDK.Instance.TakeScreenShotAndShare("title", "url", () => ok++, () => fail++, false);
        Frames(3);
        UnityEngine.Object.Destroy(main);
        Assert.Equal(64, Texture2D.FromPng("lastss", File.ReadAllBytes(path)).width);
        FKSDK.Instance.ShareCallBack("Success");
        FKSDK.Instance.ShareCallBack("Cancel");
        Assert.Equal((2, 2), (ok, fail));
    }

    [Fact]
    public void LanguagePopupListsLanguagesAndSetsNguiLanguage()
    {
        GameObject go = new GameObject("Language");
        UIPopupList list = go.AddComponent<UIPopupList>();
        go.AddComponent<LanguageSelection>();
        Frames(1);
        Assert.Equal(new[] { "Chinese", "English" }, list.items);
        Assert.Equal(Localization.language, list.value);
        list.value = "Chinese";
        Assert.Equal("Chinese", Localization.language);
        list.value = "English";
        Assert.Equal("English", Localization.language);
    }

    [Fact]
    public void ButtonActivateSetsTargetState()
    {
        GameObject target = new GameObject("Target");
        GameObject button = new GameObject("Button");
        UIButtonActivate activate = button.AddComponent<UIButtonActivate>();
        activate.target = target;
        activate.state = false;
        button.SendMessage("OnClick");
        button.SendMessage("OnClick");
        Assert.False(target.activeSelf);
        activate.state = true;
        button.SendMessage("OnClick");
        Assert.True(target.activeSelf);
    }

    [Fact]
    public void AnimationEventsRelayAndTrackPlaying()
    {
        GameObject go = new GameObject("Animated");
        Animation animation = go.AddComponent<Animation>();
        AnimationEventTrigger trigger = go.AddComponent<AnimationEventTrigger>();
        trigger.Trigger();
        trigger.Done();
        var calls = new List<string>();
        trigger.onTrigger = () => calls.Add("trigger");
        trigger.onDone = () => calls.Add("done");
        MethodInfo play = typeof(AnimationEventTrigger).GetMethod("Play", BindingFlags.Instance | BindingFlags.NonPublic);
        MethodInfo stop = typeof(AnimationEventTrigger).GetMethod("Stop", BindingFlags.Instance | BindingFlags.NonPublic);

        play.Invoke(trigger, new object[] { "Flash" });
        Assert.True(trigger.isPlaying && animation.IsPlaying("Flash"));
        trigger.Trigger();
        trigger.Done();
        Assert.False(trigger.isPlaying);
        play.Invoke(trigger, new object[] { "Flash" });
        stop.Invoke(trigger, null);
        Assert.False(trigger.isPlaying || animation.isPlaying);
        Assert.Equal(new[] { "trigger", "done" }, calls);
    }

    [Fact]
    public void GameEndStepsLoggedInOrder()
    {
        var logged = new List<string>();
        Application.LogCallback record = (text, stack, type) => logged.Add(text);
        string[] steps = { "清红球", "清黄球", "清蓝球", "清绿球", "清紫球" };
        GameEndState state = new GameEndState();
        Application.logMessageReceived += record;
        try
        {
            for (int run = 0; run < 2; run++)
            {
                state.InitState();
                for (int frame = 0; frame < 180; frame++)
                {
                    Player.Frame(1 / 60f);
                    state.UpdateState();
                    if (frame == 10)
                    {
                        Assert.Equal(run * steps.Length, logged.Count(steps.Contains));
                    }
                }
            }
        }
        finally
        {
            Application.logMessageReceived -= record;
        }
        Assert.Equal(steps.Concat(steps), logged.Where(steps.Contains));
    }
}
