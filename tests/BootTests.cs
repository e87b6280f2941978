/*
 * Boots the game through the test host to the main menu. It checks that the settings layer opens
 * and closes, and that a confirmed exit ends the run.
 */
using Xunit;

public class BootTests
{
    [Fact]
    public void TheGameBootsPastTheLogoToTheMainMenuAndItsLayersOpenAndClose()
    {
        Host host = TestHost.Boot();
        string screen = host.Show();
        Assert.Contains("scene: MainScene", screen);
        // The version string shows on the main menu.
        Assert.Contains("1.0.2", screen);

        host.Run("click MainScene set");
        Assert.Contains("layers: SetLayer", host.Show());
        host.Run("click SetLayer close");
        Assert.Contains("layers: none", host.Show());

        host.Run("click MainScene exit");
        // Confirming the exit is expected to make Run return false.
        Assert.True(host.Run("click SureLayer sure") == false);
    }
}
