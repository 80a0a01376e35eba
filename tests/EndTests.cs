/*
 * Checks how a game ends: pausing, the revive offer after a loss, the return to the lobby, the
 * rating dialog, banner and interstitial ads, and online parameters. Start builds each run: it
 * puts the parameters in a p.txt file, one per line, and can add PlayerPrefs saves before the host
 * starts. PlayOut shoots straight up until the result panel shows or the game screen closes. Fill,
 * Balls and RestartFromPause then read the countdown, snapshot the table, or end a game from the
 * pause panel. Each case asserts on the text of single screens and on Log or Quit output.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

public class EndTests
{
    /// <summary>
    /// Parameters use ";" for new lines, e.g. "banner=1;Interstitial=1" becomes two lines in p.txt;
    /// null gives no --params option. Saves are written verbatim to PlayerPrefs.txt before the
    /// process starts.
    /// </summary>
    static HostSession Start(string parameters, string saves = null, string lang = "English")
    {
        string data = HostSession.NewData();
        string options = "--seed 3 --lang " + lang + " --data " + data;
        if (parameters != null)
        {
            File.WriteAllText(Path.Combine(data, "p.txt"), parameters.Replace(";", "\n"));
            options += " --params " + Path.Combine(data, "p.txt");
        }
        if (saves != null)
        {
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), saves);
        }
        return new HostSession(options);
    }

    // Shoots every ball and waits until the revive screen shows or the game screen closes.
    static string PlayOut(HostSession game, params string[] first)
    {
        string screen = game.Show(first);
        // At most 150 shots. The loop runs while the game screen is up and no result panel shows,
        // and it stops when either changes. Each straight shot waits 0.6 s, enough for the next
        // ball to load.
        for (int i = 0; i < 150 && screen.Contains("ui UIGame/Score") && !screen.Contains("UIGameResult/"); i++)
        {
            screen = game.Show("drag 0 -150", "wait 0.6");
        }
        return screen;
    }

    static float Fill(string screen)
    {
        // First throws if no countdown line is on the screen. The text after "fill " is parsed
        // with the invariant culture, e.g. "Countdown fill 0.35" gives 0.35.
        string line = screen.Split('\n').First(l => l.Contains("Countdown fill "));
        return float.Parse(line.Substring(line.IndexOf("fill ") + 5).Trim(), CultureInfo.InvariantCulture);
    }

    static string Balls(string screen)
    {
        // Keeps the ball lines and the queue count, so two equal results mean nothing moved and
        // nothing was loaded.
        return string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("ball ") || l.Contains("Remain")));
    }

    // A game over through the pause panel; an interstitial shown by the pause is closed first.
    static string RestartFromPause(HostSession game)
    {
        // "ad 0" closes the interstitial the pause may open, so the restart tap reaches the pause
        // panel.
        game.Show("tap Start", "wait 1", "tap ButtonPause", "ad 0");
        return game.Show("tap ButtonRestart", "wait 3");
    }

    [Fact]
    public void PauseFreezesPlayCloseResumesRestartEndsTheGame()
    {
        using (HostSession game = Start(null))
        {
            game.Show("tap Start", "wait 1", "drag 0 -150", "wait 0.1");
            string paused = game.Show("tap ButtonPause");
            Assert.Contains("ui UIGame/UI_Pause/Title \"Paused\"", paused);
            // While paused the time scale is 0. The loaded ball is gone from the table, and a
            // second of waiting leaves the balls and queue as they were.
            Assert.Contains("timeScale 0", paused);
            Assert.DoesNotContain("WaitShoot", paused);
            Assert.Equal(Balls(paused), Balls(game.Show("wait 1")));
            // With no Interstitial parameter no ad appears, although the log shows the request was
            // still made.
            Assert.DoesNotContain("device interstitial ad", paused);
            Assert.Contains("ShowInterstitial", game.Log);
            string resumed = game.Show("tap ButtonClose", "wait 0.6");
            Assert.DoesNotContain("UI_Pause", resumed);
            Assert.Contains("timeScale 1", resumed);
            Assert.Contains("WaitShoot", resumed);
            // After resuming, the shot fired before the pause moves on, so the snapshot changes.
            Assert.NotEqual(Balls(paused), Balls(resumed));
            // Restart from the pause panel ends the game in the lobby with no balls left and
            // normal time.
            string lobby = game.Show("tap ButtonPause", "tap ButtonRestart", "wait 3");
            Assert.Contains("ui UILobby/Start", lobby);
            Assert.DoesNotContain("ball ", lobby);
            Assert.Contains("timeScale 1", lobby);
        }
    }

    [Fact]
    public void LoseOffersOneReviveByAdElseGameOver()
    {
        using (HostSession game = Start("Interstitial=1"))
        {
            string result = PlayOut(game, "tap Start", "wait 1");
            Assert.Contains("ui UIGameResult/Score/Num", result);
            Assert.Contains("ui UIGameResult/Best/Num", result);
            // A rise of 0.2–0.3 over 1.5 s fits a fill of about 0.25 per 1.5 s, which reaches 1 in
            // six seconds, the wait used below to let the offer run out.
            float fill = Fill(game.Show("wait 1.5"));
            Assert.InRange(fill - Fill(result), 0.2f, 0.3f);
            // Without an ad, Again only shows a toast and opens the interstitial. The time scale
            // drops to 0, so the countdown stays put.
            string again = game.Show("tap Again", "wait 1");
            Assert.Contains("device toast \"点击广告方可复活！\"", again);
            Assert.Contains("device interstitial ad", again);
            Assert.Contains("timeScale 0", again);
            Assert.Equal(Fill(again), Fill(game.Show("wait 1")));
            // "ad 1" completes the ad, and the game resumes with one revive recorded.
            string revived = game.Show("ad 1", "wait 1");
            Assert.DoesNotContain("UIGameResult", revived);
            Assert.Contains("reborn 1 ", revived);
            Assert.Contains("WaitShoot", revived);
            Assert.Contains("timeScale 1", revived);
            // A second loss brings no revive panel, so only one revive is offered per game.
            Assert.DoesNotContain("UIGameResult", PlayOut(game));
            Assert.Contains("ui UILobby/", game.Show("wait 4"));
        }
        // The three ways to decline are Skip, letting the countdown run out, and closing the ad
        // without watching. Each ends in the lobby with no revive recorded.
        foreach (string[] end in new[] { new[] { "tap Skip" }, new[] { "wait 6" }, new[] { "tap Again", "ad 0" } })
        {
            using (HostSession game = Start("Interstitial=1"))
            {
                PlayOut(game, "tap Start", "wait 1");
                string over = game.Show(end);
                Assert.DoesNotContain("UIGameResult", over);
                Assert.Contains("ui UILobby/", game.Show("wait 4"));
                Assert.Contains("reborn 0 ", over);
            }
        }
    }

    [Fact]
    public void GameOverBlowsBallsThenLobbyThenRatingEverySecondEligibleTime()
    {
        using (HostSession game = Start(null))
        {
            // Without Interstitial=1 a loss shows no revive panel and goes straight to game over.
            string over = PlayOut(game, "tap Start", "wait 1");
            Assert.DoesNotContain("UIGameResult", over);
            int before = Balls(over).Split('\n').Count(l => l.StartsWith("ball "));
            int after = Balls(game.Show("wait 0.25")).Split('\n').Count(l => l.StartsWith("ball "));
            // Balls are removed a few at a time: one to three go in a quarter second, each with an
            // explosion effect.
            Assert.InRange(before - after, 1, 3);
            Assert.Contains("effect Explosion_", game.Show());
            string lobby = game.Show("wait 4");
            // The fifth word of the saves line must appear as both the lobby score and best.
            string best = lobby.Split('\n').First(l => l.StartsWith("saves")).Split(' ')[4];
            Assert.Contains("ui UILobby/Score/Num \"" + best + "\"", lobby);
            Assert.Contains("ui UILobby/Best/Num \"" + best + "\"", lobby);
            Assert.DoesNotContain("ball ", lobby);
        }
        // 70 minutes: past the 30-minute interval, though its minutes part (10) is not.
        string first = DateTime.Now.AddMinutes(-70).ToString(CultureInfo.InvariantCulture);
        // Holds the second run's log, which is checked after that session has ended.
        string data;
        using (HostSession game = Start("Interstitial=1", "FirstStartTime\t" + first + "\n"))
        {
            // The first eligible restart shows the interstitial but no rating dialog.
            string one = RestartFromPause(game);
            Assert.Contains("device interstitial ad", one);
            Assert.DoesNotContain("rating dialog", one);
            // The second shows the rating dialog instead of the ad.
            string two = RestartFromPause(game);
            Assert.Contains("device rating dialog \"RATE US！\"", two);
            Assert.DoesNotContain("device interstitial ad", two);
            Assert.DoesNotContain("Exception", game.Quit());
        }
        // A saved IsRated of True stops the dialog on the second restart too.
        using (HostSession game = Start("Interstitial=1", "FirstStartTime\t" + first + "\nIsRated\tTrue\n"))
        {
            RestartFromPause(game);
            Assert.DoesNotContain("rating dialog", RestartFromPause(game));
            data = game.Log;
        }
        // The first-start time read from the saves is logged in the same text it was saved in.
        Assert.Contains("第一次运行时间：" + first, data);
    }

    [Fact]
    public void OnlineParametersReplaceDefaultsAndEmptyKeepsThem()
    {
        // The empty RateTextCN keeps the default body text, while the title takes the online
        // value. With timeinterval=0 and RateNumber=1 the dialog shows on the second restart.
        using (HostSession game = Start("RateTitleCN=Rate us now;RateTextCN=;timeinterval=0;RateNumber=1", null, "Chinese"))
        {
            Assert.DoesNotContain("rating dialog", RestartFromPause(game));
            string two = RestartFromPause(game);
            Assert.Contains("device rating dialog \"Rate us now\" \"给我们一个评价吧，祝你好运！\"", two);
            // After rating, later restarts show no dialog.
            game.Show("rate");
            Assert.DoesNotContain("rating dialog", RestartFromPause(game));
            Assert.DoesNotContain("rating dialog", RestartFromPause(game));
        }
        // A missing parameters file is logged, and neither ad shows.
        using (HostSession game = new HostSession("--seed 3 --params /nonexistent/p.txt --data " + HostSession.NewData()))
        {
            string paused = game.Show("tap Start", "wait 1", "tap ButtonPause");
            Assert.DoesNotContain("device banner ad", paused);
            Assert.DoesNotContain("device interstitial ad", paused);
            Assert.Contains("params file missing", game.Log);
        }
    }

    [Fact]
    public void BannerInGameOnlyAndInterstitialOnPause()
    {
        using (HostSession game = Start("banner=1;Interstitial=1"))
        {
            // The first screen, the lobby, has no banner; it appears only once a game starts.
            Assert.DoesNotContain("device banner ad", game.Show());
            Assert.Contains("device banner ad", game.Show("tap Start", "wait 1"));
            Assert.Contains("device interstitial ad", game.Show("tap ButtonPause"));
            string lobby = game.Show("ad 0", "tap ButtonRestart", "wait 3");
            Assert.Contains("ui UILobby/Start", lobby);
            Assert.DoesNotContain("device banner ad", lobby);
        }
    }

    [Fact]
    public void EvaluateOpensRatingDialogAndRateReachesTheSdk()
    {
        string data = HostSession.NewData();
        using (HostSession game = new HostSession("--seed 3 --data " + data))
        {
            // With no --lang option the dialog uses the Chinese default texts and buttons.
            string dialog = game.Show("tap evaluate");
            Assert.Contains("device rating dialog \"玩的开心吗？\" \"良心游戏不容易，给个好评暖暖心？\" [好嘞！] [不去！]", dialog);
            string rated = game.Show("rate");
            Assert.DoesNotContain("rating dialog", rated);
            Assert.Contains("device toast \"评论成功！\"", rated);
            string log = game.Quit();
            Assert.Contains("rating confirmed", log);
            Assert.DoesNotContain("Exception", log);
            Assert.DoesNotContain("SendMessage: no object", log);
        }
        // Rating here writes no IsRated key to the saves file.
        Assert.DoesNotContain("IsRated", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
    }
}
