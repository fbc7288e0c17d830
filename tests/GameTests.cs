/*
 * Each test builds its own Host and drives it with the same command lines the console takes, then
 * reads the player's fields, texts and panels. Each Host constructor points the static
 * SceneManager.loader at itself.
 */
using UnityEngine;
using Xunit;

// One class: Input and SceneManager are static.
public class GameTests
{
    readonly Host host = new Host();
    /// <summary>
    /// Read through the host each time, so after a rebuild P is the new player.
    /// </summary>
    PlayerController P => host.player;
    string Velocity => P.GetComponent<Rigidbody>().velocity.ToString();

    void Run(params string[] lines)
    {
        foreach (string line in lines)
            host.Run(line);
    }

    [Fact]
    public void AimSetsForceAndAngleAndSwingsTheLine()
    {
        Run("aim 2 135");
        Assert.Equal((2f, 135f), (P.ShootForce, P.Angle));
        Assert.Equal("(0.00, 0.10, 0.00) (1.00, 0.10, 0.00) True", $"{P.LR.GetPosition(0)} {P.LR.GetPosition(1)} {P.LR.gameObject.activeSelf}");
        Run("shoot");
        Assert.False(P.LR.gameObject.activeSelf);
    }

    [Fact]
    public void ShootFiresTowardTheLineAndClearsTheAim()
    {
        Run("aim 2 135", "shoot");
        Assert.Equal("(2.00, 0.00, 0.00)", Velocity);
        Assert.Equal((0f, 0f, false), (P.ForceSlider.value, P.AngleSlider.value, P.ShootPanel.activeSelf));
        Run("rest");
        Assert.True(P.ShootPanel.activeSelf);
    }

    [Fact]
    public void TextsShowPointsAngleAndTime()
    {
        Run("aim 1 134.6");
        Assert.Equal(("0", "135°"), (P.BallAmount.text, P.Degree.text));
        Run("hit 0");
        Assert.Equal("1 Point", P.BallAmount.text);
        // With aim, hit 0 and hit 1 each adding a step, the run now has 466 steps, 9.32 s, shown
        // as 00:09. wait 51.88 then brings it to 3061 steps, 61.22 s.
        Run("hit 1", "wait 9.24");
        Assert.Equal(("2 Points", "00:09"), (P.BallAmount.text, P.TimeSpent.text));
        Run("wait 51.88");
        Assert.Equal("01:01", P.TimeSpent.text);
    }

    [Fact]
    public void TargetCountsOnceAndStruckTargetsCount()
    {
        Run("aim 1 0", "shoot", "hit 0", "hit 0");
        Assert.Equal((1, true), (P.CollidedBalls, P.ShootPanel.activeSelf));
        Run("knock 0 1");
        Assert.Equal(2, P.CollidedBalls);
    }

    [Fact]
    public void ThirdHitEndsTheLevelAndStopsTheTimer()
    {
        // wait 2 gives 101 steps, 2.02 s, before the hits, and the later 5 s must not move the
        // shown time.
        Run("wait 2", "hit 0", "hit 1", "hit 2");
        Assert.Equal((false, false, false, true), (P.ShootPanel.activeSelf, P.ScorePanel.activeSelf, P.LR.gameObject.activeSelf, P.CongratulationsPanel.activeSelf));
        Run("wait 5");
        Assert.Equal(("00:02", "00:02"), (P.TimeSpent.text, P.EndTime.text));
    }

    [Fact]
    public void KeyRBuildsTheLevelAnew()
    {
        Run("wait 3", "hit 0");
        PlayerController old = P;
        Run("key R", "wait 0");
        Assert.NotSame(old, P);
        Assert.Equal(("00:00", "0"), (P.TimeSpent.text, P.BallAmount.text));
    }

    [Fact]
    public void WallMirrorsTheVelocityAndTargetsDoNot()
    {
        // Mirroring (2, 0, 0) in the normal (-1, 0, 0) gives (-2, 0, 0), and the hit after it must
        // leave that velocity as it is.
        Run("aim 2 135", "shoot", "wall -1 0", "hit 0");
        Assert.Equal("(-2.00, 0.00, 0.00)", Velocity);
    }
}
