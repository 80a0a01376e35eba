/*
 * Plays games through HostSession and checks shooting, aiming, merging, explosions with their
 * scoring, wall bounces and skins. Balls parses each ball line of a screen into a tuple, and Saved
 * reads counters from the saves line. Shot builds a drag command from the current screen: it aims
 * at the best matching ball and picks the drag length from the distance. Most tests loop shot by
 * shot, comparing each screen with the one before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using Ball = (string colour, int level, string state, float x, float z, bool fast);

public class PlayTests
{
    static List<Ball> Balls(string screen)
    {
        // A line ending "(shown)" sets the last tuple field; x and z use the invariant culture.
        return Regex.Matches(screen, @"ball (\w+) level (\d+) (\w+) x (\S+) z (\S+) .*").Select(m => (m.Groups[1].Value,
            int.Parse(m.Groups[2].Value), m.Groups[3].Value, float.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture),
            float.Parse(m.Groups[5].Value, CultureInfo.InvariantCulture), m.Value.EndsWith("(shown)"))).ToList();
    }

    static int Saved(string screen, string name)
    {
        // \b makes the name start a word, e.g. "... merge 1 ..." gives 1 for "merge".
        return int.Parse(Regex.Match(screen, "saves .*\\b" + name + " (\\d+)").Groups[1].Value);
    }

    // A player's shot at the highest ball of the loaded colour (any for colour, any but black for black),
    // just reaching it (black: resting blackOffset past it), else parked. From (0, -16) a ball runs about
    // 200 × power units; power runs 0.05..1 over 192 px of drag.
    static string Shot(string screen, float blackOffset)
    {
        var balls = Balls(screen);
        string loaded = balls.Single(b => b.state == "WaitShoot").colour;
        // Only free balls well inside the table are candidates, highest level first. The colour
        // rule then picks the first that may take the shot.
        var target = balls.Where(b => b.state == "Free" && b.z > -15 && b.z < 19 && Math.Abs(b.x) < 14).OrderByDescending(b => b.level)
            .FirstOrDefault(b => loaded == "black" ? b.colour != "black" : b.colour == loaded || (loaded == "colour" && b.colour != "black"));
        // With no match the default tuple has a null colour and the shot parks toward (12, 15).
        // Adding 16 turns z into a distance from the launcher at z -16.
        float x = target.colour == null ? 12 : target.x, z = (target.colour == null ? 15 : target.z) + 16;
        float length = (float)Math.Sqrt(x * x + z * z);
        // Parked shots travel 30 units. Others go 3 past the target, or blackOffset past it for
        // black.
        float distance = target.colour == null ? 30 : length + (loaded == "black" ? blackOffset : 3);
        // Inverts the power curve, e.g. 30 units: 30/200 = 0.15, minus 0.05 is 0.1, /0.95 is about
        // 0.105, times 192 is about 20.2 px. At least 1 px is always dragged.
        float pixels = Math.Max(1f, (distance / 200f - 0.05f) / 0.95f * 192f);
        // The drag points away from the target, like pulling back, with a length of pixels.
        return string.Format(CultureInfo.InvariantCulture, "drag {0:0.00} {1:0.00}", -x / length * pixels, -z / length * pixels);
    }

    static HostSession Start(string options = "")
    {
        return new HostSession("--data " + HostSession.NewData() + " --seed 3 " + options);
    }

    /// <summary>
    /// Prefix of the launcher's queue count line.
    /// </summary>
    const string Remain = "ui UIGame/UI_Launcher/Remain ";

    [Fact]
    public void NewGameShowsScoreTipTableAndQueue()
    {
        using (var game = Start())
        {
            string screen = game.Show("tap Start", "wait 1");
            Assert.Contains("ui UIGame/Score \"0\"", screen);
            Assert.Contains("ui UIGame/Best/Num \"0\"", screen);
            Assert.Contains("ui UIGame/Tips/LabelEN \"Combine 4 balls of the same color to score!!\"", screen);
            Assert.DoesNotContain("LabelCN", screen);
            // A new game sets five level-1 balls on the table, and the loaded ball sits at the
            // launcher.
            Assert.Equal(5, Balls(screen).Count(b => b.state == "Free" && b.level == 1));
            Assert.Single(Balls(screen), b => b.state == "WaitShoot" && b.x == 0 && b.z == -16);
            // 15 balls, a colour ball after the 8th, black balls after the 6th and 12th; one loaded.
            Assert.Contains(Remain + "\"+17\"", screen);
        }
        using (var game = Start("--lang Chinese"))
        {
            string screen = game.Show("tap Start", "wait 1");
            Assert.Contains("ui UIGame/Tips/LabelCN \"融合4个同色球得分!\"", screen);
            Assert.DoesNotContain("LabelEN", screen);
        }
    }

    [Fact]
    public void ShotFliesUpAndNextBallLoadsHalfASecondLater()
    {
        using (var game = Start())
        {
            // Dragged up, the dots turn red and the release does not shoot.
            string up = game.Show("tap Start", "wait 1", "drag 0 150 hold");
            // An upward drag tints the aim dots red.
            Assert.Contains("Aim/Dot0 sprite Aim_Dot color(1.00,0.32,0.32,1.00)", up);
            up = game.Show("release", "wait 1");
            Assert.Single(Balls(up), b => b.state == "WaitShoot" && b.z == -16);
            Assert.Contains(Remain + "\"+17\"", up);
            string held = game.Show("drag 0 -150 hold");
            // Dragging down shows five plain aim dots and the finger hint.
            Assert.Equal(5, Regex.Matches(held, @"ui UIGame/UI_Launcher/Aim/Dot\d sprite Aim_Dot\r?\n").Count);
            Assert.Contains("UI_Launcher/Help/Finger", held);
            string flying = game.Show("release", "wait 0.1");
            Assert.DoesNotContain("Aim/Dot", flying);
            // A tenth of a second after release one fast ball is already past z -5.
            Assert.Single(Balls(flying), b => b.fast && b.z > -5);
            // Nothing is loaded 0.4 s after the shot; by 0.5 s the next ball is loaded and the
            // queue has dropped by one.
            Assert.DoesNotContain(Balls(game.Show("wait 0.3")), b => b.state == "WaitShoot");
            string loaded = game.Show("wait 0.1");
            Assert.Single(Balls(loaded), b => b.state == "WaitShoot");
            Assert.Contains(Remain + "\"+16\"", loaded);
            Assert.Contains("UI_Launcher/Help/Finger", loaded);
            // Nine tiny shots, each followed by 0.6 s to reload, make ten shots in all.
            for (int i = 0; i < 9; i++)
            {
                loaded = game.Show("drag 0 -5", "wait 0.6");
            }
            Assert.Single(Balls(loaded), b => b.state == "WaitShoot");
            // By then the finger hint is gone.
            Assert.DoesNotContain("Help/Finger", loaded);
        }
    }

    [Fact]
    public void SameColourMergesColourBallTakesColourBlackNever()
    {
        using (var game = Start())
        {
            string screen = game.Show("tap Start", "wait 1");
            // With seed 3 the first shot merges into a blue ball, which becomes level 2 at scale
            // 1.5 and counts one merge.
            screen = game.Show(Shot(screen, 3), "wait 3");
            Assert.Matches("ball blue level 2 Free .* scale 1\\.5", screen);
            Assert.Equal(1, Saved(screen, "merge"));
            bool black = false, colour = false;
            // Shoots until both a black and a colour ball have been fired.
            while (!black || !colour)
            {
                var before = Balls(screen);
                string loaded = before.Single(b => b.state == "WaitShoot").colour;
                int merges = Saved(screen, "merge");
                screen = game.Show(Shot(screen, 3), "wait 3");
                if (loaded == "black")
                {
                    // Shot through a ball: had it merged, it would have grown or gone.
                    black = true;
                    Assert.Single(Balls(screen), b => b.colour == "black" && b.level == 1);
                }
                if (loaded == "colour")
                {
                    colour = true;
                    Assert.Equal(merges + 1, Saved(screen, "merge"));
                    Assert.DoesNotContain(Balls(screen), b => b.colour == "colour");
                    // The level total before, the shot ball included, equals the total left on the
                    // table, so the colour ball's level goes into the ball it merged with.
                    Assert.Equal(before.Sum(b => b.level), Balls(screen).Where(b => b.state != "WaitShoot").Sum(b => b.level));
                }
            }
        }
    }

    [Fact]
    public void LevelFourBallFlashesExplodesAndScores()
    {
        using (var game = Start())
        {
            string screen = game.Show("tap Start", "wait 1");
            bool blowing = false, blackRemoved = false, reused = false;
            var seenEffects = new HashSet<string>();
            for (int shot = 0; shot < 40 && !(blackRemoved && reused); shot++)
            {
                // Black shots stop 2 units short of their target.
                screen = game.Show(Shot(screen, -2));
                // Eight polls of 0.5 s give each shot four seconds to settle.
                for (int poll = 0; poll < 8; poll++)
                {
                    string last = screen;
                    screen = game.Show("wait 0.5");
                    blowing |= Balls(screen).Any(b => b.state == "Blowing" && b.level == 4);
                    // Explosions counted since the previous poll.
                    int exploded = Saved(screen, "explode") - Saved(last, "explode");
                    if (exploded == 0)
                    {
                        continue;
                    }
                    // A level-4 ball must have been seen blowing before any explosion.
                    Assert.True(blowing);
                    var effects = Regex.Matches(screen, "effect Explosion_\\w+\\(Clone\\) #\\d+").Select(m => m.Value).Where(e => !last.Contains(e)).ToList();
                    // An effect instance seen in an earlier explosion turns up again.
                    reused |= effects.Any(seenEffects.Contains);
                    seenEffects.UnionWith(effects);
                    Assert.Contains("flash Pooltable_light0", screen);
                    Assert.Contains("device vibration x1", screen);
                    // The first explosion is worth 4 at a ×1 combo and has one effect.
                    if (Saved(last, "explode") == 0)
                    {
                        Assert.Contains("ui UIGame/Score \"4\"", screen);
                        Assert.Contains("ui UIGame/Best/Num \"4\"", screen);
                        Assert.Contains("UI_BallAward/Label(Clone) \"×1 +4\"", screen);
                        Assert.Single(effects);
                        // One ball gone, two left over; the queue gets two (and the colour ball after the 16th).
                        Assert.Equal(Balls(last).Count + 1, Balls(screen).Count);
                        Assert.Contains(Remain + "\"+15\"", screen);
                    }
                    // More than one explosion at once means the extra ones were black balls.
                    if (exploded > 1)
                    {
                        blackRemoved = true;
                        Assert.Equal(exploded - 1, Balls(last).Count(b => b.colour == "black") - Balls(screen).Count(b => b.colour == "black"));
                        Assert.Contains("\"×2 +2\"", screen);
                        // Level 4 × 1, then each black 1 × the rising combo (2, 3, ...).
                        Assert.Equal(Saved(last, "score") + 4 + Enumerable.Range(2, exploded - 1).Sum(), Saved(screen, "score"));
                    }
                    // Resets the flag so each explosion needs its own blowing ball.
                    blowing = false;
                }
            }
            Assert.True(blackRemoved);
            Assert.True(reused);
        }
    }

    [Fact]
    public void FastBallIsTurnedBackAtTheEdges()
    {
        using (var game = Start())
        {
            game.Show("tap Start", "wait 1");
            float minX = 0, maxX = 0, maxZ = -16, lastZ = -16;
            bool down = false;
            // One shot aims right and one aims straight up; each starts after 5 s, so the previous
            // ball has stopped and a new one is loaded.
            foreach (string drag in new[] { "drag 150 -10", "drag 0 -150" })
            {
                game.Send("wait 5", drag);
                for (int i = 0; i < 30; i++)
                {
                    // Thirty samples 0.05 s apart cover 1.5 s of flight.
                    foreach (var ball in Balls(game.Show("wait 0.05")).Where(b => b.fast))
                    {
                        Assert.InRange(ball.x, -14.5f, 14.5f);
                        Assert.InRange(ball.z, -19.5f, 19.5f);
                        minX = Math.Min(minX, ball.x);
                        maxX = Math.Max(maxX, ball.x);
                        // Counts as turned back once z falls after the ball has passed 17.
                        down |= ball.z < lastZ && maxZ > 17;
                        maxZ = Math.Max(maxZ, ball.z);
                        lastZ = ball.z;
                    }
                }
            }
            // The first shot must have reached both side walls.
            Assert.True(minX < -13 && maxX > 13, minX + " " + maxX);
            Assert.True(down);
        }
    }

    [Fact]
    public void ChosenSkinsShowOnBallsAndTable()
    {
        string data = HostSession.NewData();
        // Saved skin, table and trail choices that the new run loads.
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "nowSkin\t3\nnowTable\t5\nnowTrail\t4\n");
        using (var game = new HostSession("--data " + data + " --seed 3"))
        {
            string screen = game.Show("tap Start", "wait 1", "drag 0 -150", "wait 0.1");
            Assert.Contains("table texture Texture_Pooltable05", screen);
            // Six balls use skin 3, and each ball's trail names its own colour through the \1
            // backreference.
            Assert.Equal(6, Regex.Matches(screen, @"ball (\w+) .* texture Texture_Ball03 trail Effect_Trail4,Effect_Trail4_\1\b").Count);
            // The blue ball's trail line ends "(shown)".
            Assert.Matches(@"ball blue .* trail Effect_Trail4,Effect_Trail4_blue \(shown\)", screen);
        }
    }
}
