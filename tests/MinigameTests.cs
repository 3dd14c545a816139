/*
 * Plays the Coin Catch, Gong and Shuriken minigames through Play's text commands and direct
 * touches, stepping a Host's clock and reading the scene by object path. Helpers parse the shown
 * reaction times, fetch each player's score and wait frame by frame for a condition. The tests
 * cover early taps putting a player out, timed scores counted from ten, ties, a no-contest ending,
 * when ranks appear, target respawns and a wall bounce.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Coin Catch, Gong and Shuriken, played through the example's commands.</summary>
public class MinigameTests
{
    const string Coin = "GameManager/GameScreen2/ReactionTimeCanvas/";
    const string Gong = "GameManager/GameScreen2/AnalysisCanvas/";
    const string Shuriken = "GameManager/GameScreen2/AccuracyCanvas/";

    /// <summary>
    /// Strips the " sec" suffix and parses with the invariant culture, so "0.45 sec" gives 0.45
    /// whatever the machine's locale.
    /// </summary>
    static float Seconds(string text) { return float.Parse(text.Replace(" sec", ""), CultureInfo.InvariantCulture); }

    static float Score(string canvas, int p) { return Play.Get<Game>(canvas + "P" + p).Score; }

    static void WaitFor(Host host, Func<bool> condition)
    {
        // Steps one frame at a time for at most 600 frames, then asserts, so a condition that
        // never holds fails the test instead of looping forever.
        for (int i = 0; i < 600 && !condition(); i++) host.Wait(Host.Frame);
        Assert.True(condition());
    }

    [Fact]
    public void CoinCatchEarlyTapIsOutAndACatchScoresTheRoundLessTheReaction()
    {
        // The P1 key as the countdown ends comes too early and puts player 1 out.
        Host host = Play.Start("play 1", "wait 3.2", "key P1");
        Assert.Equal("OUT", Play.Text(Coin + "P1/ReactionTime"));
        WaitFor(host, () => Play.Get<Image>(Coin + "Sensei/Hand").sprite.name == "SenseiOpen");
        Assert.True(Play.Get<CanvasGroup>(Coin + "P2/Signal").alpha > 0);
        Assert.True(Play.Get<Image>(Coin + "Sensei/Coin").enabled);
        // Player 2 taps 0.4 s after the hand opens, so the reaction shown should be just over 0.4
        // s.
        Play.Run(host, "wait 0.4", "tap 2", "wait 0.3");
        float reaction = Seconds(Play.Text(Coin + "P2/ReactionTime"));
        Assert.InRange(reaction, 0.4f, 0.6f);
        // A catch scores ten less the reaction: 0.45 s gives 9.55.
        Assert.Equal(10 - reaction, Score(Coin, 2), 2);
        Assert.Equal("HandWithCoin", Play.Get<Image>(Coin + "P2/Hand").sprite.name);
        Assert.False(Play.Get<Image>(Coin + "Sensei/Coin").enabled);
        float tapped = Play.Get<ReactionTimeGame>(Coin + "P2").TapTime, elapsed = Play.Get<Timer>(Coin + "RoundTimer").TimeElapsed;
        // Ranks appear three seconds after the catch, capped at ten: a tap at 5.2 s shows them at
        // 8.2 s, one at 7.5 s at 10 s; the test stops 0.1 s short, then steps past.
        host.Wait(Math.Min(tapped + 3, 10) - elapsed - 0.1f);
        Assert.False(Play.Shown(Coin + "P2/Rank"));
        host.Wait(0.2f);
        Assert.Equal("Win", Play.Text(Coin + "P2/Rank"));
        Assert.Equal("Lose", Play.Text(Coin + "P1/Rank"));
        Assert.Equal(0, Score(Coin, 1));
    }

    [Fact]
    public void CoinCatchEndsAtOnceWithNoContestWhenEveryoneIsOut()
    {
        // All three players tap before the signal; two outs leave the round running, and the third
        // ends it at once with No Contest.
        Host host = Play.Start("players 3", "play 1", "wait 3.2", "tap 1", "tap 2");
        Assert.False(Play.Shown("GameManager/GameScreen3/NoContest"));
        Play.Run(host, "tap 3");
        Assert.True(Play.Shown("GameManager/GameScreen3/NoContest"));
        Assert.True(Play.Shown("GameManager/GameScreen3/NextButton"));
        Assert.Equal(0, Engine.FindAll<RankIconController>()[0].m_score);
    }

    [Fact]
    public void CoinCatchTwoCatchesInOneFrameTieTheSensei()
    {
        Host host = Play.Start("play 1", "wait 3.2");
        WaitFor(host, () => Play.Get<Image>(Coin + "Sensei/Hand").sprite.name == "SenseiOpen");
        // Both pads are pressed in the same frame and released in the next, so the two catches
        // arrive together.
        foreach (int p in new[] { 1, 2 }) Engine.Touch(p, Host.Find(Coin + "P" + p + "/Pad").transform.position, TouchPhase.Began);
        host.Wait(Host.Frame);
        foreach (int p in new[] { 1, 2 }) Engine.Touch(p, Host.Find(Coin + "P" + p + "/Pad").transform.position, TouchPhase.Ended);
        host.Wait(0.5f);
        Assert.True(Play.Get<SenseiHandController>(Coin + "Sensei").m_tie);
        Assert.Equal(Score(Coin, 1), Score(Coin, 2));
        Assert.Equal("HandNoCoin", Play.Get<Image>(Coin + "P1/Hand").sprite.name);
        Assert.True(Play.Get<Image>(Coin + "Sensei/Coin").enabled);
    }

    [Fact]
    public void GongHitScoresTheTimeLeftAndAMissIsOut()
    {
        Host host = Play.Start("play 2", "wait 3.2", "tap 2");
        Assert.Equal("OUT", Play.Text(Gong + "P2/ReactionTime"));
        SymbolController symbols = Play.Get<SymbolController>(Gong + "Symbols");
        Assert.True(Play.Shown(Gong + "Symbols/Anchor"));
        // Waits past the symbol sequence until the shown symbol is the selected one, then player 1
        // taps.
        host.Wait(4.2f);
        WaitFor(host, () => symbols.ShownSymbol == symbols.SelectedSymbol);
        Play.Run(host, "tap 1");
        Timer round = Play.Get<Timer>(Gong + "RoundTimer");
        float reaction = Seconds(Play.Text(Gong + "P1/ReactionTime"));
        Assert.InRange(reaction, 0, 1);
        // The expected tap time is 4 plus the selected symbol's start plus the reaction, and the
        // score is ten less the tap time: a tap at 6.3 gives 3.7.
        Assert.Equal(4 + symbols.TimeStart(symbols.SelectedSymbol) + reaction, Play.Get<AnalysisGame>(Gong + "P1").TapTime, 2);
        Assert.Equal(10 - Play.Get<AnalysisGame>(Gong + "P1").TapTime, Score(Gong, 1), 3);
        Assert.Equal("GongHit", Play.Get<Image>(Gong + "P1/Gong").sprite.name);
        Assert.Equal(new Vector2(0.5f, 0.5f), Play.Get<RectTransform>(Gong + "P1/Stick").anchorMax);
        // Within 0.6 s the gong sprite goes back from GongHit to Gong.
        host.Wait(0.6f);
        Assert.Equal("Gong", Play.Get<Image>(Gong + "P1/Gong").sprite.name);
        host.Wait(2.6f);
        Assert.Equal("Win", Play.Text(Gong + "P1/Rank"));
        Assert.Equal("Lose", Play.Text(Gong + "P2/Rank"));
    }

    [Fact]
    public void GongOnlyTheFirstTapCounts()
    {
        Host host = Play.Start("play 2", "wait 3.2", "key P1");
        SymbolController symbols = Play.Get<SymbolController>(Gong + "Symbols");
        WaitFor(host, () => symbols.ShownSymbol == symbols.SelectedSymbol);
        Play.Run(host, "tap 1", "key Jump");
        // Player 1's early key press already put them out, so the later tap changes nothing and
        // the score stays 0.
        Assert.Equal("OUT", Play.Text(Gong + "P1/ReactionTime"));
        Assert.Equal(0, Score(Gong, 1));
        Assert.Equal("ButtonUsed", Play.Get<Image>(Gong + "P2/Pad").sprite.name);
    }

    static Transform Target(int p)
    {
        return Host.PlayerObject(p).transform.GetComponentsInChildren<AccuracyObject>()[0].transform;
    }

    [Fact]
    public void ShurikenTapsScoreAndSendTheTargetToAFreeSpot()
    {
        // Player 1 taps before the countdown ends, and that tap does not score.
        Host host = Play.Start("play 3", "tap 1", "wait 3.2");
        Assert.Equal(0, Score(Shuriken, 1));
        Assert.Equal(Play.Get<Image>(Shuriken + "ChosenTarget").sprite.name, Play.Get<TargetDisplayController>(Shuriken + "PreGameTimer/TargetDisplay").m_button.name);
        Transform target = Target(1);
        Vector3 before = target.position;
        Play.Run(host, "tap 1");
        float tapped = Time.time;
        // A hit scores 2 and hides the target; it returns overlapping no other collider, a Clone
        // mark stays where it was hit, and Smoke follows 0.4 to 0.55 s after.
        Assert.Equal(2, Score(Shuriken, 1));
        Assert.False(Play.Shown(Shuriken + "P1/Marks/Smoke"));
        WaitFor(host, () => target.gameObject.activeSelf);
        Assert.NotEqual(before, target.position);
        Assert.Single(Physics2D.OverlapCircleAll(target.position, target.GetComponent<CircleCollider2D>().radius));
        Assert.True(Play.Shown(Shuriken + "P1/Marks/Clone"));
        Assert.Equal(before, Host.Find(Shuriken + "P1/Marks/Clone").transform.position);
        Assert.Equal("StarHit", Play.Get<Image>(Shuriken + "P1/Toss/Star").sprite.name);
        WaitFor(host, () => Play.Shown(Shuriken + "P1/Marks/Smoke"));
        Assert.InRange(Time.time - tapped, 0.4f, 0.55f);
        Play.Run(host, "miss 1");
        Assert.Equal(2, Score(Shuriken, 1));
        host.Wait(10);
        Assert.False(target.gameObject.activeSelf);
        Assert.Equal("Win", Play.Text(Shuriken + "P1/Rank"));
        Assert.Equal(2, PlayerPrefs.GetInt("shurikenHI"));
    }

    [Fact]
    public void ShurikenTargetMovesAfterFiveHitsAndBouncesOffAWall()
    {
        Host host = Play.Start("play 3", "wait 3.2");
        Rigidbody2D body = Target(1).GetComponent<Rigidbody2D>();
        // The target stays still through the first five hits; each pass waits for it to reappear
        // before tapping.
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(Vector2.zero, body.velocity);
            WaitFor(host, () => body.gameObject.activeSelf);
            Play.Run(host, "tap 1");
        }
        WaitFor(host, () => body.gameObject.activeSelf);
        Vector2 v = body.velocity;
        Assert.Equal(60, v.magnitude, 2);
        // Other targets are hidden so only the wall can turn the moving one.
        foreach (AccuracyObject other in Host.PlayerObject(1).transform.GetComponentsInChildren<AccuracyObject>())
            if (other.transform != body.transform) other.gameObject.SetActive(false);
        Rect bounds = Play.Get<RectTransform>(Shuriken + "P1/Bounds").rect;
        // The target goes on its faster axis, half the bounds less radius plus one from the
        // centre: with bounds 400 wide and radius 20, moving right it starts at x = 200 - 21 =
        // 179.
        float gap = body.GetComponent<CircleCollider2D>().radius + 1;
        bool sideways = Math.Abs(v.x) >= Math.Abs(v.y);
        body.transform.localPosition = sideways ? new Vector3(Math.Sign(v.x) * (bounds.width / 2 - gap), 0, 0) : new Vector3(0, Math.Sign(v.y) * (bounds.height / 2 - gap), 0);
        host.Wait(0.2f);
        Vector2 after = body.velocity;
        // After 0.2 s the component along the wall's axis is reversed and the other is kept.
        Assert.Equal(sideways ? -v.x : -v.y, sideways ? after.x : after.y, 2);
        Assert.Equal(sideways ? v.y : v.x, sideways ? after.y : after.x, 2);
    }
}
