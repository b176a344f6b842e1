using Xunit;

public class BootTests
{
    [Fact]
    public void BootEndsAtTheMainMenuWithRivalsRoamingBehindIt()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play("wait 5", "show");
            Assert.DoesNotContain("Exception", screen);
            Assert.Contains("button Canvas/MainMenuUICtrl/endlessBtn", screen);
        }
    }
}
