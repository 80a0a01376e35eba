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
            Assert.DoesNotContain("Buttom/rank", screen);
            Assert.DoesNotContain("Buttom/Share", screen);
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
}
