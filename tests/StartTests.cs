/*
 * End-to-end tests that drive the game through HostSession. Each test starts a session with
 * command-line options, feeds it text commands such as tap, drag and wait, and checks the screen
 * text returned by Show or the Log. Persistence is tested by opening a second session on the same
 * data path from HostSession.NewData after the first one is disposed. Show returns the screen
 * after running its commands, while Send runs commands without returning anything.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LobbyShowsSavesSettingsAndLanguage()
    {
        using (var game = new HostSession("--data " + HostSession.NewData()))
        {
            string screen = game.Show();
            Assert.Contains("ui UILobby/Logo/english", screen);
            Assert.Contains("ui UILobby/Top/Shake/On", screen);
            Assert.Contains("ui UILobby/Top/Mute/Off", screen);
            Assert.Contains("ui UILobby/Best/Num \"0\"", screen);
            // The rank and Share buttons stay hidden, which matches the sign-in refusal checked in
            // GameCenterRefusedSoNoLeaderboardAndReportFails.
            Assert.DoesNotContain("Buttom/rank", screen);
            Assert.DoesNotContain("Buttom/Share", screen);
            // Log collects the device and SDK calls made during startup, separately from the
            // screen text.
            string log = game.Log;
            Assert.Contains("device: Login", log);
            Assert.Contains("device: Init SDK", log);
            Assert.Contains("device: GetParamOf Interstitial", log);
            Assert.Contains("device: DestroyBannerAd", log);
            Assert.Contains("sign-in tried", log);
        }
        using (var chinese = new HostSession("--lang Chinese --data " + HostSession.NewData()))
        {
            string screen = chinese.Show();
            Assert.Contains("ui UILobby/Logo/chinese", screen);
            Assert.Contains("ui UILobby/Start/chinese", screen);
        }
    }

    /// <summary>
    /// Returns the first screen line that begins with start, trimmed so a trailing carriage return
    /// does not break equality checks. First throws if no line matches, which fails the test.
    /// </summary>
    static string Line(string screen, string start)
    {
        return screen.Split('\n').First(l => l.StartsWith(start)).Trim();
    }

    // Shake and Mute flip in the lobby and in the pause panel, drive the mixer and stay after a restart.
    [Fact]
    public void SettingsFlipInLobbyAndPauseAndStayAfterRestart()
    {
        string data = HostSession.NewData();
        using (var game = new HostSession("--data " + data + " --seed 3"))
        {
            string screen = game.Show("tap Shake", "tap Mute");
            Assert.Contains("ui UILobby/Top/Shake/Off", screen);
            Assert.DoesNotContain("ui UILobby/Top/Shake/On", screen);
            Assert.Contains("ui UILobby/Top/Mute/On", screen);
            // When muted, the mixer's MasterVolume is -80; when unmuted, it goes back to 0.
            Assert.Contains("mixer Master MasterVolume -80", screen);
            screen = game.Show("tap Mute");
            Assert.Contains("ui UILobby/Top/Mute/Off", screen);
            Assert.Contains("mixer Master MasterVolume 0", screen);
            // The pause panel shows the state already set in the lobby, with Shake off and Mute
            // off again, so both screens share one setting.
            screen = game.Show("tap Start", "wait 1", "tap ButtonPause");
            Assert.Contains("ui UIGame/UI_Pause/Top/Shake/Off", screen);
            Assert.Contains("ui UIGame/UI_Pause/Top/Mute/Off", screen);
            screen = game.Show("tap Mute");
            Assert.Contains("ui UIGame/UI_Pause/Top/Mute/On", screen);
            Assert.DoesNotContain("ui UIGame/UI_Pause/Top/Mute/Off", screen);
            Assert.Contains("mixer Master MasterVolume -80", screen);
        }
        // A new session on the same data path with the same seed must come up with the last values
        // set in the pause panel.
        using (var again = new HostSession("--data " + data + " --seed 3"))
        {
            string screen = again.Show();
            Assert.Contains("ui UILobby/Top/Shake/Off", screen);
            Assert.Contains("ui UILobby/Top/Mute/On", screen);
            Assert.Contains("mixer Master MasterVolume -80", screen);
        }
    }

    // Best, counters, unlocks and the chosen trail outlive the process.
    [Fact]
    public void SavesKeptAfterRestart()
    {
        string data = HostSession.NewData();
        string saves;
        using (var game = new HostSession("--data " + data + " --seed 3"))
        {
            var play = new List<string> { "tap Start", "wait 1" };
            // Twelve upward drags, each followed by a 2.5 wait, give the game a chance to score
            // before the saves line is read.
            for (int i = 0; i < 12; i++)
            {
                play.AddRange(new[] { "drag 0 -150", "wait 2.5" });
            }
            string played = Line(game.Show(play.ToArray()), "saves");
            // The best value must begin with a nonzero digit, so the score is greater than zero.
            Assert.Matches("best [1-9]", played);
            // Seven more games ended from the pause panel: Begin (counted by the lobby and the new game) reaches 16.
            game.Send("tap ButtonPause", "tap ButtonRestart", "wait 3");
            for (int i = 0; i < 7; i++)
            {
                game.Send("tap Start", "wait 0.5", "tap ButtonPause", "tap ButtonRestart", "wait 3");
            }
            // After those restarts, the tips panel offers trail_2.
            Assert.Contains("ui UI_Tips/BG/Skin sprite trail_2", game.Show());
            // This selects trail slot 2 through SelectEffect, then goes back to the lobby before
            // the saves line is read.
            saves = Line(game.Show("tap Button", "wait 1", "tap SelectEffect", "tap trail", "tap trail/trail/2", "tap Return", "wait 1"), "saves");
            Assert.Contains("begin 16", saves);
            Assert.EndsWith("trail 2", saves);
            // Games abandoned from the pause panel leave best unchanged.
            Assert.Equal(Regex.Match(played, "best \\d+").Value, Regex.Match(saves, "best \\d+").Value);
        }
        using (var again = new HostSession("--data " + data + " --seed 3"))
        {
            string screen = again.Show();
            // After a restart, the saves line is read back exactly the same, including begin, best
            // and the chosen trail.
            Assert.Equal(saves, Line(screen, "saves"));
            Assert.Contains("ui UILobby/Best/Num \"" + Regex.Match(saves, "best (\\d+)").Groups[1].Value + "\"", screen);
            screen = again.Show("tap SelectEffect", "tap trail");
            // The chosen slot 2 keeps its colour and selection frame, while slot 3 stays grey.
            Assert.Contains("ui UI_SelectEffect/trail/trail/2 sprite Slot color(0.93,0.14,0.36,1.00)", screen);
            Assert.Contains("ui UI_SelectEffect/trail/trail/2/BG sprite Slot_Select", screen);
            Assert.Contains("ui UI_SelectEffect/trail/trail/3 sprite Slot color(0.51,0.51,0.51,1.00)", screen);
        }
    }

    // Sign-in is tried and refused; unsigned, the leaderboard is not shown and a score report answers false.
    [Fact]
    public void GameCenterRefusedSoNoLeaderboardAndReportFails()
    {
        using (var game = new HostSession("--data " + HostSession.NewData()))
        {
            Assert.DoesNotContain("Buttom/rank", game.Show());
            string log = game.Log;
            Assert.Contains("Social: sign-in tried, refused", log);
            Assert.Contains("HandleAuthenticated: success = False", log);
        }
        var logged = new List<string>();
        // The listener is removed in finally, so it cannot outlive this test even if a call
        // throws.
        Application.LogCallback listen = (text, trace, type) => { lock (logged) { logged.Add(text); } };
        Application.logMessageReceived += listen;
        // Starting as null means Assert.False fails if the callback never ran before the try block
        // ended.
        bool? reported = null;
        try
        {
            // These calls go straight to the singleton, outside any HostSession.
            GameCenterManager.Instance.ShowLeaderboardUI();
            GameCenterManager.Instance.ReportScore(120, ok => reported = ok);
        }
        finally
        {
            Application.logMessageReceived -= listen;
        }
        Assert.DoesNotContain(logged, text => text.Contains("ShowLeaderboardUI"));
        Assert.False(reported);
    }

    // FitScreen letterboxes a wide screen in x and a tall one in y; the launcher still shoots.
    [Fact]
    public void ScreenFitLetterboxesTheCamera()
    {
        using (var wide = new HostSession("--data " + HostSession.NewData() + " --seed 3 --screen 1080x1440"))
        {
            string screen = wide.Show("tap Start", "wait 1", "drag 0 -150", "wait 1");
            // The expected values follow from a 720x1280 target, which fills the whole rect below.
            // At 1080x1440 the ratio is 0.75, and 0.5625 / 0.75 gives a width of 0.75 and an x of
            // 0.125.
            Assert.Contains("camera rect x 0.125 y 0.000 w 0.750 h 1.000", screen);
            Assert.Contains("ui UIGame/UI_Launcher/Remain \"+16\"", screen);
        }
        using (var tall = new HostSession("--data " + HostSession.NewData() + " --screen 1080x2400"))
        {
            // At 1080x2400 the ratio is 0.45, and 0.45 / 0.5625 gives a height of 0.8 and a y of
            // 0.1.
            Assert.Contains("camera rect x 0.000 y 0.100 w 1.000 h 0.800", tall.Show());
        }
        using (var exact = new HostSession("--data " + HostSession.NewData() + " --screen 720x1280"))
        {
            Assert.Contains("camera rect x 0.000 y 0.000 w 1.000 h 1.000", exact.Show());
        }
    }
}
