using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void Job01_StartUpHudAndRadars()
    {
        Assert.Contains("ammo 120 hidden | weapon 0 | icons Hand,Car,Strike | stars 0", ExampleHost.Status());
        Assert.Contains("radar markers 2 | car radar markers 1", ExampleHost.Status());
        Assert.False(Find("HelpMessage").activeSelf);
        Assert.False(Find("Helicopter").activeSelf);
        Assert.Equal(new[] { "banner" }, AppodealAds.Unity.Api.Appodeal.shown);
    }
}
