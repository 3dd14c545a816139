/*
 * Drives the Forest Frenzy tap race and the player-count menu through Play's text commands on a
 * Host, then reads the scene back by object path. The tests cover a full two-player round with its
 * scores, ranks, wins, rates and saved high score, a player count held between two and four, and
 * one-line refusals of early or malformed commands.
 */
using UnityEngine;
using Xunit;

public class ForestFrenzyTests
{
    const string Canvas = "GameManager/GameScreen2/TapFasterCanvas/";

    [Fact]
    public void TwoPlayerRoundRanksScoresAndFellsTheWinnersTree()
    {
        Host host = Play.Start("play 0", "wait 1", "tap 1");
        Assert.Equal("0 points", Play.Text(Canvas + "P1/Score"));
        host.Wait(2.1f);
        // Six taps for player 1 and three for player 2, a fifth of a second apart, give the 6 and
        // 3 points checked below.
        for (int i = 0; i < 6; i++) Play.Run(host, "tap 1", "wait 0.2");
        for (int i = 0; i < 2; i++) Play.Run(host, "tap 2", "wait 0.2");
        Play.Run(host, "tap 2");
        Assert.Single(Host.PlayerObject(2).transform.GetComponentsInChildren<Splinter>());
        Assert.True(Play.Shown(Canvas + "P2/Tree/Crack1"));
        Assert.Equal("6 points", Play.Text(Canvas + "P1/Score"));
        Assert.Equal("3 points", Play.Text(Canvas + "P2/Score"));
        Assert.Equal("Stand", Play.Get<UnityEngine.UI.RawImage>(Canvas + "P1/Ninja").texture.name);
        host.Wait(10);

        Assert.Equal("Win", Play.Text(Canvas + "P1/Rank"));
        Assert.Equal("Lose", Play.Text(Canvas + "P2/Rank"));
        Assert.Equal("1 WINS", Play.Text("GameManager/GameScreen2/Player1/Wins"));
        Assert.Equal("0 WINS", Play.Text("GameManager/GameScreen2/Player2/Wins"));
        // The rates checked are the scores divided by ten: 6 gives 0.60 and 3 gives 0.30.
        Assert.Equal("0.60", Play.Text(Canvas + "P1/Rate"));
        Assert.Equal("0.30", Play.Text(Canvas + "P2/Rate"));
        Assert.Equal("BrokenTree", Play.Get<UnityEngine.UI.RawImage>(Canvas + "P1/Tree").texture.name);
        Assert.True(Play.Shown(Canvas + "P1/Tree/FallingTree"));
        Assert.NotEqual(Quaternion.identity, Host.Find(Canvas + "P1/Tree/FallingTree").transform.rotation);
        Assert.Equal(new[] { 6, 4 }, new[] { RankIcon(0), RankIcon(1) });
        Assert.True(Play.Shown("GameManager/GameScreen2/NextButton"));
        Assert.Equal(6, PlayerPrefs.GetInt("forestfrenzyHI"));
    }

    /// <summary>
    /// Reads m_score from the i-th RankIconController, in the order Engine.FindAll returns them.
    /// </summary>
    static int RankIcon(int i) { return Engine.FindAll<RankIconController>()[i].m_score; }

    [Fact]
    public void PlayerCountStaysFromTwoToFour()
    {
        // Three steps up from two stop at four, three steps down stop at two, and a number sets
        // the count directly; the label and the Number sprite follow each change.
        Host host = Play.Start("players +", "players +", "players +");
        Assert.Equal("4", Play.Text("Menu/PlayerCount"));
        Assert.Equal("4", Play.Get<UnityEngine.UI.Image>("Menu/Number").sprite.name);
        Play.Run(host, "players -", "players -", "players -");
        Assert.Equal("2", Play.Text("Menu/PlayerCount"));
        Assert.Equal("2", Play.Get<UnityEngine.UI.Image>("Menu/Number").sprite.name);
        Play.Run(host, "players 3");
        Assert.Equal("3", Play.Text("Menu/PlayerCount"));
        Assert.Equal("3", Play.Get<UnityEngine.UI.Image>("Menu/Number").sprite.name);
    }

    [Fact]
    public void AMistypedCommandIsAnsweredInOneLineAndTheRoundGoesOn()
    {
        // Back on the loader, the menu's commands wait for the menu.
        Host host = Play.Start("main");
        // Run returns the lines a command produced; here the second one refuses play until the
        // menu is up.
        System.Collections.Generic.List<string> early = host.Run("play 0");
        Assert.Equal(2, early.Count);
        Assert.StartsWith("not yet: ", early[1]);
        Play.Run(host, "wait 3.5", "play 0", "wait 3.2");
        // A wait with no time, a tap for a third player in a two-player round and an out-of-range
        // count are each refused.
        foreach (string bad in new[] { "wait", "tap 3", "players 9" })
        {
            System.Collections.Generic.List<string> output = host.Run(bad);
            Assert.Equal(2, output.Count);
            Assert.StartsWith("wrong argument: ", output[1]);
        }
        Play.Run(host, "tap 1");
        Assert.Equal("1 points", Play.Text(Canvas + "P1/Score"));
        Assert.Equal(2, GameManager.m_playerCount);
    }
}
