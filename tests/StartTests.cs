/*
 * Checks that a tap on the car adds five research points, that pausing writes playerprefs.json to
 * the save folder, and that a restart from that folder shows five again.
 */
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void ATapOnTheCarGrowsTheResearchPointsAndASecondRunLoadsThem()
    {
        string save = Play.NewSaveFolder();
        Play.Start(save);
        Assert.Equal("0", Play.Shown("ResearchPointsText"));
        Play.Do("tap Car", "wait 1");
        Assert.Equal("5", Play.Shown("ResearchPointsText"));
        Play.Do("pause");
        Assert.True(File.Exists(Path.Combine(save, "playerprefs.json")));

        Play.Start(save);
        Assert.Equal("5", Play.Shown("ResearchPointsText"));
    }
}
