using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test reads only its own output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    // Boots the example's scenes, clicks Play and runs the court's first frame at the given scale.
    Ball Court(float timeScale = 1)
    {
        Console.SetOut(output);
        Engine.Boot(Program.Scenes());
        Object.FindObjectOfType<PlayGame>().Play();
        // This is set after Play and before the court's first frame, so a test can start the court
        // at any scale.
        Time.timeScale = timeScale;
        Engine.Step();
        return Object.FindObjectOfType<Ball>();
    }

    // Brings the ball, bound for PlayPoints[landing], onto the player for one frame.
    static void Touch(Ball ball, int landing)
    {
        ball.currentTarget = ball.PlayPoints[landing];
        ball.transform.position = Object.FindObjectOfType<Player>().transform.position;
        // Contacts are found at the end of a frame, so the touch registers in this one step.
        Engine.Step();
    }

    Ball Hit(int button, int landing, float hold)
    {
        Ball ball = Court();
        ball.currentTarget = null;
        // The press counts from the next frame; a hold of 0.2 s is Round(0.2 / 0.02) = 10 frames.
        Input.PressMouseButton(button);
        Engine.Run(hold);
        Touch(ball, landing);
        return ball;
    }

    string[] Played() => output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

    [Fact]
    public void PlayOpensTheCourt()
    {
        Court();
        Assert.Equal("Court", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MatchStartHidesTheImagesServesAndUnpauses()
    {
        Ball ball = Court(0);
        Assert.False(ball.win.gameObject.activeSelf || ball.lose.gameObject.activeSelf);
        Assert.Contains(ball.currentTarget, ball.PlayPoints);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "sound: music (loop)" }, Played());
    }

    [Fact]
    public void HorizontalAxisMovesThePlayer()
    {
        Court();
        Input.SetAxisRaw("Horizontal", -1);
        Engine.Run(0.5f);
        // 25 frames of 0.02 s at speed 4 cover 2 units to the left of x 0.
        Assert.Equal(-2, Object.FindObjectOfType<Player>().transform.position.x, 3);
    }

    [Fact]
    public void ButtonHeldThroughTheContactReturnsTheBall()
    {
        Ball ball = Court();
        ball.currentTarget = ball.PlayPoints[4];
        Input.SetAxisRaw("Horizontal", 1);
        Engine.Run(0.3f);
        // 0.3 + 0.7 s at speed 4 moves the player 4 units, from x 0 to x 4 under PlayPoints[4],
        // and the button stays held until the ball arrives.
        Input.PressMouseButton(0);
        Engine.Run(0.7f);
        Input.SetAxisRaw("Horizontal", 0);
        Engine.Run(0.6f);
        Assert.Same(ball.BotPoints[2], ball.currentTarget);
    }

    [Fact]
    public void BotReachesANearReturnAndSendsItBack()
    {
        Ball ball = Hit(0, 3, 0.2f);
        Engine.Run(3);
        Assert.Contains(ball.currentTarget, ball.PlayPoints);
        Assert.True(Object.FindObjectOfType<Bot>().transform.position.x > 1);
    }

    [Fact]
    public void BallNobodyReturnsLosesAndFreezes()
    {
        Ball ball = Court();
        Engine.Run(3);
        Assert.True(ball.lose.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void FarReturnTheBotMissesWinsAndFreezes()
    {
        Ball ball = Hit(0, 0, 0.2f);
        // BotPoints[0] is 4 units from the bot's start at x 0.
        Engine.Run(4);
        Assert.True(ball.win.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("sound: youwin", Played().Last());
    }

    [Fact]
    public void HitsAndTheEndPlayTheirSounds()
    {
        Hit(0, 2, 0.2f);
        Input.ReleaseMouseButton(0);
        Engine.Run(6);
        // The expected order is music at match start, a push for each of the two hits, and then
        // the losing sound.
        Assert.Equal(new[] { "sound: music (loop)", "sound: push", "sound: push", "sound: youlose" }, Played());
    }

    [Fact]
    public void ResetReloadsARunningCourt()
    {
        Ball lost = Court();
        Engine.Run(3);
        Object.FindObjectOfType<LoadScene>().ResetGame();
        // The reset only queues the load; this step builds the new court and runs its first frame.
        Engine.Step();
        Ball ball = Object.FindObjectOfType<Ball>();
        Assert.NotSame(lost, ball);
        Assert.False(ball.lose.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    // Digit k is the BotPoints index for a hold of 0.2 s + k half seconds: each half second shifts
    // the return one slot toward the button's side, until the far slot.
    [Theory]
    [InlineData(0, 4, "43210")]
    [InlineData(0, 3, "3210")]
    [InlineData(0, 2, "210")]
    [InlineData(0, 1, "10")]
    [InlineData(0, 0, "0")]
    [InlineData(1, 0, "01234")]
    [InlineData(1, 1, "1234")]
    [InlineData(1, 2, "234")]
    [InlineData(1, 3, "34")]
    [InlineData(1, 4, "4")]
    public void TargetShiftsTheReturnPerHalfSecondHeld(int button, int landing, string returns)
    {
        // Each k reboots through Hit, so the holds do not add up; for button 0 and landing 4, k =
        // 1 holds 0.7 s and expects BotPoints[3].
        for (int k = 0; k < returns.Length; k++)
        {
            Ball ball = Hit(button, landing, 0.2f + k * 0.5f);
            // Subtracting '0' turns the digit character into the index.
            Assert.Same(ball.BotPoints[returns[k] - '0'], ball.currentTarget);
        }
    }

    [Fact]
    public void WithoutAHeldButtonNothingChanges()
    {
        Ball ball = Court();
        Player player = Object.FindObjectOfType<Player>();
        // A release with no press before it leaves the held time at 0.
        Input.ReleaseMouseButton(0);
        Engine.Step();
        Assert.Equal(0, player.TotalHoldMouse);
        Input.PressMouseButton(1);
        Engine.Run(0.5f);
        Input.ReleaseMouseButton(1);
        Engine.Step();
        // Button 1 is already up by the time of the touch, so the ball keeps its PlayPoints[2]
        // target.
        Touch(ball, 2);
        Assert.Same(ball.PlayPoints[2], ball.currentTarget);
    }
}
