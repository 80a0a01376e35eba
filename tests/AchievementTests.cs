using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[Collection("In-process game state")]
public class AchievementTests
{
    static string WaitForTips(HostSession game)
    {
        string screen = "";
        for (int i = 0; i < 60 && !screen.Contains("UI_Tips/BG/Tips"); i++)
        {
            screen = game.Show("wait 0.1");
        }
        return screen;
    }

    static readonly string[] PlayAndEnd = { "tap Start", "wait 1", "tap ButtonPause", "wait 1", "tap ButtonRestart" };

    [Fact]
    public void NewRewardsShowInTurnInTheLobby()
    {
        string data = HostSession.NewData();
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "allScore\t2500\nbeginGame\t14\n");
        using (var game = new HostSession("--data " + data + " --seed 3"))
        {
            game.Send(PlayAndEnd);
            string screen = WaitForTips(game);
            Assert.Contains("ui UI_Tips/BG/NewTips \"New Unlock\"", screen);
            Assert.Contains("ui UI_Tips/BG/Skin sprite trail_2", screen);
            Assert.Contains("ui UI_Tips/BG/Tips \"Play 15 games\"", screen);
            Assert.Contains("ui UI_Tips/BG/Button/Label \"Awesome\"", screen);
            Assert.Contains("ui UI_Tips/BG/Skin sprite trail_2", game.Show("tap Button", "wait 0.5"));
            // A double tap closes only the shown reward.
            Assert.Contains("ui UI_Tips/BG/Tips \"Score 500 points in total\"", game.Show("tap Button", "tap Button", "wait 0.7"));
            screen = game.Show("tap Button", "wait 0.7");
            Assert.Contains("ui UI_Tips/BG/Skin sprite ball_3", screen);
            Assert.Contains("ui UI_Tips/BG/Tips \"Score 2000 points in total\"", screen);
            Assert.DoesNotContain("UI_Tips", game.Show("tap Button", "wait 0.7"));
        }
        string saves = File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt"));
        Assert.Contains("skin\t|1|2\n", saves);
        Assert.Contains("trail\t|1\n", saves);
        File.AppendAllText(Path.Combine(data, "PlayerPrefs.txt"), "explodeTime\t80\n");
        using (var chinese = new HostSession("--lang Chinese --data " + data + " --seed 3"))
        {
            chinese.Send(PlayAndEnd);
            string screen = WaitForTips(chinese);
            Assert.Contains("ui UI_Tips/BG/NewTips \"新的解锁\"", screen);
            Assert.Contains("ui UI_Tips/BG/Skin sprite table_2", screen);
            Assert.Contains("ui UI_Tips/BG/Tips \"小球累计爆炸75次\"", screen);
            Assert.Contains("ui UI_Tips/BG/Button/Label \"太棒了\"", screen);
            Assert.DoesNotContain("UI_Tips", chinese.Show("wait 0.5", "tap Button", "wait 0.7"));
        }
    }

    [Fact]
    public void SelectionScreenSelectsUnlockedAndExplainsLockedSlots()
    {
        string data = HostSession.NewData();
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "skin\t|1|2\ntable\t|3\n");
        using (var game = new HostSession("--data " + data + " --seed 3"))
        {
            string screen = game.Show("tap SelectEffect", "wait 0.5", "tap ball/3", "wait 0.2");
            Assert.Contains("ui UI_SelectEffect/ball/Label \"Ball\"", screen);
            Assert.Contains("ui UI_SelectEffect/table/Label \"Table\"", screen);
            Assert.Contains("ui UI_SelectEffect/ball/ball/3 sprite Slot color(0.12,0.75,0.77,1.00)", screen);
            Assert.Contains("ui UI_SelectEffect/ball/ball/3/3 sprite ball_3\n", screen.Replace("\r", ""));
            Assert.Contains("ui UI_SelectEffect/ball/ball/4 sprite Slot color(0.51,0.51,0.51,1.00)", screen);
            Assert.Contains("ui UI_SelectEffect/ball/ball/3/BG", screen);
            Assert.DoesNotContain("ball/ball/1/BG", screen);
            Assert.Contains("skin 3 ", screen);
            screen = game.Show("tap ball/4", "wait 0.5");
            Assert.Contains("ui UI_Achievement/BG/Skin sprite ball_4", screen);
            Assert.Contains("ui UI_Achievement/BG/Tips \"Score 5000 points in total\"", screen);
            Assert.Contains("ui UI_Achievement/BG/Button/OK \"OK\"", screen);
            Assert.DoesNotContain("UI_Achievement", game.Show("tap OK", "wait 0.2"));
            screen = game.Show("tap table", "wait 0.2", "tap table/0", "wait 0.2");
            int table = int.Parse(Regex.Match(screen, "saves .* table (\\d)").Groups[1].Value);
            Assert.Contains(table, new[] { 1, 4 });
            Assert.Contains("ui UI_SelectEffect/table/table/" + table + "/BG", screen);
            Assert.Contains("ui UILobby/Start", game.Show("tap Return", "wait 0.2"));
        }
        Assert.Contains("nowSkin\t3\n", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
        using (var chinese = new HostSession("--lang Chinese --data " + data + " --seed 3"))
        {
            string screen = chinese.Show("tap SelectEffect", "wait 0.5", "tap trail", "tap trail/3", "wait 0.5");
            Assert.Contains("ui UI_SelectEffect/ball/Label \"皮肤\"", screen);
            Assert.Contains("ui UI_SelectEffect/trail/Label \"拖尾\"", screen);
            Assert.Contains("ui UI_SelectEffect/table/Label \"桌面\"", screen);
            Assert.Contains("ui UI_Achievement/BG/Skin sprite trail_3", screen);
            Assert.Contains("ui UI_Achievement/BG/Tips \"进行75次游戏\"", screen);
            Assert.Contains("ui UI_Achievement/BG/Button/OK \"确定\"", screen);
            Assert.DoesNotContain("UI_Achievement", chinese.Show("tap OK", "wait 0.2"));
        }
    }

    /// <summary>
    /// In-process (shares the stand-in's static PlayerPrefs and language): Config.txt's rows are
    /// filed by kind in order with the tips of the device language; granting queues each milestone
    /// at or below the counter once and adds its reward to the saved unlocks.
    /// </summary>
    [Fact]
    public void ConfigIsParsedAndMilestonesGrantedOnce()
    {
        SystemLanguage language = Player.Language;
        string dataPath = Player.DataPath;
        try
        {
            UnityEngine.Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            Player.DataPath = HostSession.NewData();
            foreach (string key in new[] { "achievement", "skin", "table", "trail" })
            {
                PlayerPrefs.DeleteKey(key);
            }
            Player.Language = SystemLanguage.ChineseSimplified;
            var manager = new AchievementManager();
            Assert.Equal(Config.ballList, manager.RewardTable[type.ball].Select(r => r.tips));
            Assert.Equal(Config.tableList, manager.RewardTable[type.table].Select(r => r.tips));
            Assert.Equal(Config.trailList, manager.RewardTable[type.trail].Select(r => r.tips));
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, manager.RewardTable[type.table].Select(r => r.RewardId));
            Assert.Equal("table_8", manager.RewardTable[type.table][6].value);
            Assert.Equal(4, manager.table[AchievementType.Reborn].Count);

            Player.Language = SystemLanguage.English;
            manager = new AchievementManager();
            Assert.Equal("Revive 2 times", manager.RewardTable[type.trail][3].tips);
            manager.SetAchievement(AchievementType.TotalScore, 2500);
            manager.SetAchievement(AchievementType.TotalScore, 2500);
            Assert.Equal(new[] { "ball_2", "ball_3" }, manager.Reward.Select(r => r.value));
            manager.SetAchievement(AchievementType.TotalScore, 5000);
            manager.SetAchievement(AchievementType.Best, 99);
            manager.SetAchievement(AchievementType.Best, 300);
            Assert.Equal(new[] { "ball_2", "ball_3", "ball_4", "table_6", "table_7" }, manager.Reward.Select(r => r.value));
            Assert.Equal(new[] { 1, 2, 3 }, GameSave.Skin);
            Assert.Equal(new[] { 5, 6 }, GameSave.Table);
            Assert.Empty(GameSave.Trail);
            Assert.Equal(new[] { 1, 2, 3, 12, 13 }, GameSave.Achievement);
        }
        finally
        {
            Player.Language = language;
            Player.DataPath = dataPath;
        }
    }
}
