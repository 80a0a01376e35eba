/*
 * Tours every localised screen once in English and once in Chinese and checks the texts shown for
 * the run's language. Tour seeds saves and parameters so the tips and revive screens appear,
 * visits lobby, game, pause, new-unlock tips, the selection screens and a locked notice, then
 * plays until the revive panel. It returns every screen it printed, joined. The test looks up
 * label paths with their quoted texts in that text and checks that labels of the other language
 * are absent.
 */
using System.IO;
using System.Text;
using Xunit;

public class LocalisationTests
{
    // Lobby, game and pause, new-unlock tips (20 saved games), selection and locked notice, revive result.
    static string Tour(string language)
    {
        string data = HostSession.NewData();
        // Twenty saved games make the restart show a new-unlock tip.
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "beginGame\t20\n");
        string parameters = Path.Combine(data, "params.txt");
        // Interstitial=1 lets the final loss show the revive panel.
        File.WriteAllText(parameters, "Interstitial=1\n");
        var screens = new StringBuilder();
        using (var game = new HostSession("--lang " + language + " --seed 3 --params " + parameters + " --data " + data))
        {
            screens.Append(game.Show());
            screens.Append(game.Show("tap Start", "wait 1", "tap ButtonPause", "wait 1"));
            // Five seconds after the restart the lobby and its unlock tip are on screen.
            screens.Append(game.Show("tap ButtonRestart", "wait 5"));
            // Tapping a locked ball skin, ball/ball/5, shows the locked notice.
            screens.Append(game.Show("tap Button", "wait 1", "tap SelectEffect", "wait 1", "tap ball/ball/5", "wait 1"));
            // These commands are only sent, not shown; the first Show in the loop runs them before
            // printing.
            game.Send("tap BG/Button", "tap Return", "wait 1", "tap Start", "wait 1");
            // Up to 60 straight shots, stopping once any collected screen has the revive title.
            for (int shot = 0; shot < 60 && !screens.ToString().Contains("UIGameResult/Title"); shot++)
            {
                screens.Append(game.Show("drag 0 -150", "wait 1"));
            }
        }
        return screens.ToString();
    }

    [Fact]
    public void EveryScreenShowsTheRunsLanguage()
    {
        string english = Tour("English");
        foreach (string text in new[]
        {
            "UILobby/Score/Title \"Score\"", "UILobby/Best/Title \"Best\"", "UILobby/Start/english \"Start\"",
            "UIGame/Best/Title \"Best\"", "UIGame/Tips/LabelEN \"Combine 4 balls",
            "UI_Pause/Title \"Paused\"", "ButtonClose/Label \"Continue\"", "ButtonRestart/Label \"Restart\"",
            "UI_Tips/BG/NewTips \"New Unlock\"", "UI_Tips/BG/Tips \"Play 15 games\"", "UI_Tips/BG/Button/Label \"Awesome\"",
            "ball/Label \"Ball\"", "table/Label \"Table\"", "trail/Label \"Trail\"",
            "UI_Achievement/BG/Title \"Locked\"", "UI_Achievement/BG/Tips \"Score 10000 points in total\"", "BG/Button/OK \"OK\"",
            "UIGameResult/Title \"Continue?\"", "UIGameResult/Score/Title \"Score\"", "UIGameResult/Best/Title \"Best\"",
            "Again/Label \"Revive\"", "Skip/Label \"Skip\"",
        })
        {
            Assert.Contains(text, english);
        }
        // The English run shows none of the Chinese labels.
        Assert.DoesNotContain("LabelCN", english);

        string chinese = Tour("Chinese");
        foreach (string text in new[]
        {
            "UILobby/Score/Title \"得分\"", "UILobby/Best/Title \"最高分\"", "UILobby/Start/chinese \"开始\"",
            "UIGame/Best/Title \"最高分\"", "UIGame/Tips/LabelCN \"融合4个同色球得分!\"",
            "UI_Pause/Title \"暂停\"", "ButtonClose/Label \"继续\"", "ButtonRestart/Label \"重新开始\"",
            "UI_Tips/BG/NewTips \"新的解锁\"", "UI_Tips/BG/Tips \"进行15次游戏\"", "UI_Tips/BG/Button/Label \"太棒了\"",
            "ball/Label \"皮肤\"", "table/Label \"桌面\"", "trail/Label \"拖尾\"",
            "UI_Achievement/BG/Title \"未解锁\"", "UI_Achievement/BG/Tips \"总分累计达到10000分\"", "BG/Button/OK \"确定\"",
            "UIGameResult/Title \"是否复活？\"", "UIGameResult/Score/Title \"得分\"", "UIGameResult/Best/Title \"最高分\"",
            "Again/Label \"复活\"", "Skip/Label \"跳过\"",
        })
        {
            Assert.Contains(text, chinese);
        }
        // The Chinese run shows no English-only labels, including the English Start label.
        Assert.DoesNotContain("LabelEN", chinese);
        Assert.DoesNotContain("english", chinese);
    }
}
