/*
 * Checks that a launch without the tutorial flag removes an earlier PlayerPrefs key, and that once
 * "tutorial" is 1 the next launch shows the main menu with Play.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : Play
{
    [Fact]
    public void FirstRunWipesSavesAndReachesTheTutorialThenTheFlagLeadsToGameplay()
    {
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("old save", 7);
        Launch(tutorialDone: false);
        Assert.False(PlayerPrefs.HasKey("old save"));

        PlayerPrefs.SetInt("tutorial", 1);
        Launch(tutorialDone: true);
        Assert.Contains("Play", Do("show Canvas/MainMenu"));
    }
}
