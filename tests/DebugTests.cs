/*
 * Plays the host through HostSession and checks the in-game debug console and its profiler by
 * matching the screen text it prints as "gui ..." lines. Each test starts a new run with a fresh
 * data directory and seed 3, taps Start and waits a second. The tests then read the FPS and memory
 * labels, the kept log messages and the profiler tabs, compare the console with the full Log, and
 * flip the Profile toggle.
 */
using System.Text.RegularExpressions;
using Xunit;

public class DebugTests
{
    static int Fps(string screen)
    {
        // Takes the digits after "gui Label: FPS: "; with no such label the group is empty and
        // int.Parse throws, failing the test.
        return int.Parse(Regex.Match(screen, @"gui Label: FPS: (\d+)").Groups[1].Value);
    }

    // During play the console draws FPS, the memory watches and the latest logged messages.
    [Fact]
    public void ConsoleShowsWatchesAndLoggedMessages()
    {
        using (var game = new HostSession("--data " + HostSession.NewData() + " --seed 3"))
        {
            // One second of play gives the console time to fill its labels before the screen is
            // read.
            string screen = game.Show("tap Start", "wait 1");
            // The profiler starts switched off; the toggle prints "[ ]" when off and "[x]" when
            // on.
            Assert.Contains("gui Toggle [ ] Profile", screen);
            foreach (string watch in new[] { "TotalMemory", "TotalReservedMemory", "TotalUnusedReservedMemory", "MonoHeapSize", "MonoUsedSize" })
            {
                // Each watch must show a number with optional thousands commas and exactly two
                // decimals, e.g. "TotalMemory: 1,234.56", then the line end; \r?\n accepts either
                // line ending.
                Assert.Matches("gui Label: " + watch + @": [\d,]+\.\d\d\r?\n", screen);
            }
            Assert.Contains("gui Label: device: Login", screen);
            Assert.Contains("gui Label: 进入游戏", screen);
            // The average moves only every 10th frame: after one second it is still far above 60.
            Assert.True(Fps(screen) > 90, screen);
            // Six more seconds let the average settle; the 58–66 range leaves room for drift
            // around 60.
            Assert.InRange(Fps(game.Show("wait 6")), 58, 66);
        }
    }

    // The console's Profile toggle opens the profiler; its four tabs list what is loaded, with sizes.
    [Fact]
    public void ProfileTabsListResourcesWithSizes()
    {
        using (var game = new HostSession("--data " + HostSession.NewData() + " --seed 3"))
        {
            string screen = game.Show("tap Start", "wait 1", "tap Profile", "wait 0.5");
            // The first tab, UIAtlas, is selected, which the toolbar marks with a star.
            Assert.Contains("gui Toggle [x] Profile", screen);
            Assert.Contains("gui Toolbar: UIAtlas* | UITexture | Mesh | Material", screen);
            // The atlas tab total equals the size of its one listed atlas.
            Assert.Contains("gui Label: TotalUseMemorySize:0.25M", screen);
            Assert.Matches(@"gui Grid: Atlas: 0.25M 256x256\*\r?\n", screen);
            Assert.Contains("gui Texture: Atlas_UI 256x256", screen);
            screen = game.Show("tap UITexture", "wait 0.1");
            Assert.Contains("gui Grid: UI_Background: 0.02M 64x64*", screen);
            screen = game.Show("tap Mesh", "wait 0.1");
            Assert.Matches(@"gui Grid: Pooltable vert: \d+ [\d.]+K\* \| Ball vert: \d+ [\d.]+K", screen);
            // The mesh tab gives its total in KB rather than M.
            Assert.Matches(@"TotalUseMemorySize:[\d.]+KB", screen);
            screen = game.Show("tap Material", "wait 0.1");
            Assert.Contains("gui Grid: Texture_Ball01 0.02M 64x64*", screen);
        }
    }

    // The console keeps only the last 10 messages; the toggle switches the profiler off again.
    [Fact]
    public void ConsoleKeepsTenMessagesAndProfileTogglesOff()
    {
        using (var game = new HostSession("--data " + HostSession.NewData() + " --seed 3"))
        {
            string screen = game.Show("tap Start", "wait 1");
            // The message reached the log, and the next assertion shows it has scrolled out of the
            // console's last ten.
            Assert.Contains("device: Init SDK", game.Log);
            Assert.DoesNotContain("gui Label: device: Init SDK", screen);
            // Seven of the labels on screen are not log messages, so what is left is the number of
            // messages kept.
            int messages = Regex.Matches(screen, "gui Label: ").Count - 7;
            Assert.Equal(10, messages);
            // Two taps, 0.2 s apart, turn the profiler on and then off, so its toolbar must be
            // gone.
            screen = game.Show("tap Profile", "wait 0.2", "tap Profile", "wait 0.2");
            Assert.Contains("gui Toggle [ ] Profile", screen);
            Assert.DoesNotContain("gui Toolbar", screen);
        }
    }
}
