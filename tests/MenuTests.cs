// One test a menu job (shared/JOBS.md 19 and 20).
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// Walks the main menu and the accelerometer screen through the command runner and checks texts and
/// slider values after timed waits.
/// </summary>
public class MenuTests
{
    [Fact]
    public void MainMenuPlaysCyclesTitlesHidesInfoAndOpensTheStore()
    {
        Lobby();
        Assert.Equal("FIGHT CLUB", Text("Title"));
        Run("wait 3.6");
        Assert.Equal("KNOCK OUT", Text("Title"));
        Assert.Equal("Oswald", Get<UnityEngine.UI.Text>("Title").font.name);
        StringWriter output = new StringWriter();
        TextWriter before = Console.Out;
        // Standard output is captured only around the store click and restored before the
        // assertion, so the check sees what that click writes and nothing after it.
        Console.SetOut(output);
        Run("click PlayStore goToAppPage");
        Console.SetOut(before);
        Assert.Contains("market://details?id=com.zenlarix.fightinggame", output.ToString());
        Run("click Menu onPlay", "wait 0.1");
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Run("click InfoScreen done");
        Assert.False(Shown("TiltInfo"));
    }

    [Fact]
    public void AccelerometerTestShowsRawSavedAndCalibratedReadings()
    {
        Lobby();
        Run("tilt 0.6 0 -0.8", "click AccelerometerTest Recalibrate", "tilt 0 0 -1", "wait 0.1");
        Assert.StartsWith("raw x= 0 y= 0 z= -1", Text("T2"));
        Assert.Equal(0f, Bar("X"), 3);
        // With the calibration taken at (0.6, 0, -0.8) and the current reading at (0, 0, -1), mode
        // 1 shows the saved X of 0.6.
        Run("click AccelerometerTest setSliderMode 1", "wait 0.1");
        Assert.Equal(0.6f, Bar("X"), 3);
        Run("click AccelerometerTest setSliderMode 3", "click AccelerometerTest Invert true", "wait 0.1");
        Assert.Equal(-0.6f, Bar("X"), 2);
        Assert.Equal(0.8f, Bar("Z"), 2);
    }
}
