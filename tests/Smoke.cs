using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SmokeTests
{
    [Fact]
    public void Launch()
    {
        Player.Launch();
        Player.Wait(4f);
        Assert.Contains("[MainMenu]", Player.Show());
    }
}
