/*
 * Plays whole runs of the game through Play and Host commands and checks round results: ranks,
 * points, win labels, tie marks, no contest, free-play retry, and the four-game tournament with
 * its tie-break round. Each test starts from Play.Start, which clears prefs and the GameManager
 * statics. It then issues waits and taps and reads the scene by path. Tournament tests chain
 * five-round matches with continue between games.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Round results, free play and the tournament, played through Forest Frenzy and the others.</summary>
public class ResultTests
{
    /// <summary>
    /// Takes the rank icons in the order Engine.FindAll returns them and assumes that order matches
    /// player numbers, so player 1 is index 0.
    /// </summary>
    static int Points(int player) { return Engine.FindAll<RankIconController>()[player - 1].m_score; }

    /// <summary>
    /// The screen number n is the player count: the four-player test reads GameScreen4, and the
    /// default two-player run reads GameScreen2.
    /// </summary>
    static string Rank(int n, int player) { return Play.Text("GameManager/GameScreen" + n + "/TapFasterCanvas/P" + player + "/Rank"); }

    static string Wins(int n, int player) { return Play.Text("GameManager/GameScreen" + n + "/Player" + player + "/Wins"); }

    static bool Tied(int n, int player) { return Play.Shown("GameManager/GameScreen" + n + "/TapFasterCanvas/P" + player + "/Tie"); }

    [Fact]
    public void FourPlayersRankFromTheHighestScoreDown()
    {
        Host host = Play.Start("players 4", "play 0", "wait 3.2", "tap 1", "tap 1", "tap 1", "tap 2", "tap 2", "tap 3", "wait 10");
        Assert.Equal(new[] { "1st", "2nd", "3rd", "4th" }, new[] { Rank(4, 1), Rank(4, 2), Rank(4, 3), Rank(4, 4) });
        // Points step down by 2 per rank from 6. Each win count equals the number of players that
        // player outscored, so player 1, ahead of three, shows 3 WINS.
        Assert.Equal(new[] { 6, 4, 2, 0 }, new[] { Points(1), Points(2), Points(3), Points(4) });
        Assert.Equal(new[] { "3 WINS", "2 WINS", "1 WINS", "0 WINS" }, new[] { Wins(4, 1), Wins(4, 2), Wins(4, 3), Wins(4, 4) });
        Assert.False(Tied(4, 1));
        Assert.False(Play.Shown("GameManager/GameScreen4/NoContest"));
    }

    [Fact]
    public void PlayersTiedAtTheTopShareTheRankAndTheNextGroupGetsWhatIsLeft()
    {
        // Players 1 and 2 tie on two taps and get 5 points each, the mean of the 6 and 4 for first
        // and second. Player 3 shows 2nd but gets third place's 2.
        Host host = Play.Start("players 3", "play 0", "wait 3.2", "tap 1", "tap 1", "tap 2", "tap 2", "tap 3", "wait 10");
        Assert.Equal(new[] { "1st", "1st", "2nd" }, new[] { Rank(3, 1), Rank(3, 2), Rank(3, 3) });
        Assert.Equal(new[] { 5, 5, 2 }, new[] { Points(1), Points(2), Points(3) });
        Assert.True(Tied(3, 1) && Tied(3, 2) && !Tied(3, 3));
        Assert.Equal(new[] { "1 WINS", "1 WINS", "0 WINS" }, new[] { Wins(3, 1), Wins(3, 2), Wins(3, 3) });
    }

    [Fact]
    public void NoScoreIsNoContestAndGivesNoPoints()
    {
        Host host = Play.Start("play 0", "wait 13.2");
        Assert.True(Play.Shown("GameManager/GameScreen2/NoContest"));
        Assert.Equal(new[] { 0, 0 }, new[] { Points(1), Points(2) });
        Assert.True(Play.Shown("GameManager/GameScreen2/NextButton"));
    }

    [Fact]
    public void FreePlayReplaysTheSameGameAndMenuGoesBack()
    {
        // In free play, next restarts the same game. The button shows Retry, the pre-game timer
        // returns, scores read 0, and the private m_round, read by reflection, is back to 0.
        Host host = Play.Start("play 0", "wait 3.2", "tap 1", "wait 10", "next");
        Assert.Equal("Retry", Play.Get<UnityEngine.UI.Image>("GameManager/GameScreen2/NextButton").sprite.name);
        Assert.True(Play.Shown("GameManager/GameScreen2/TapFasterCanvas/PreGameTimer"));
        Assert.Equal("0 points", Play.Text("GameManager/GameScreen2/TapFasterCanvas/P1/Score"));
        Assert.Equal(0, typeof(GameScreen).GetField("m_round", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Host.Screen()));
        Play.Run(host, "pause", "menu");
        Assert.True(Play.Shown("Menu"));
        Assert.True(Play.Shown("MenuMusic"));
        Assert.False(Play.Shown("GameManager/GameScreen2"));
        // Player 1 wins again after leaving through the menu but shows 1 WINS, not 2, so the
        // earlier visit's count is not carried over.
        Play.Run(host, "play 0", "wait 3.2", "tap 1", "wait 10");
        Assert.Equal("1 WINS", Wins(2, 1));
    }

    /// <summary>Plays a whole match of the game on screen: five rounds, each followed by next.</summary>
    static void Match(Host host, params string[] round)
    {
        // Each round's commands must bring their own 3.2 second pre-game wait. The loop adds the
        // 10 second wait and next, and the closing 1 second wait lets the match results appear.
        for (int r = 0; r < 5; r++)
        {
            Play.Run(host, round);
            Play.Run(host, "wait 10", "next");
        }
        host.Wait(1);
    }

    static readonly string[] Nobody = { "wait 3.2" };
    static readonly string[] AllOut = { "wait 3.2", "tap 1", "tap 2" };

    [Fact]
    public void TournamentRanksTheMatchesAndEndsWithTheFinalRanking()
    {
        Host host = Play.Start("players 3", "tournament on", "play 0");
        // Player 2 taps twice and player 3 once each round, so the players earn 2, 6 and 4 points
        // a round, which gives 10, 30 and 20 over five rounds.
        Match(host, "wait 3.2", "tap 2", "tap 2", "tap 3");
        Assert.True(Play.Shown("RankWindow"));
        Assert.True(Play.Shown("Menu"));
        Assert.Equal(new[] { "3rd", "1st", "2nd" }, new[] { Play.Text("RankWindow/Rank1"), Play.Text("RankWindow/Rank2"), Play.Text("RankWindow/Rank3") });
        Assert.Equal(new[] { 10, 30, 20 }, new[] { Points(1), Points(2), Points(3) });
        RankIconController[] icons = Engine.FindAll<RankIconController>().ToArray();
        Assert.True(icons[1].transform.position.y > icons[0].transform.position.y);
        Assert.Equal("Avatar2", Play.Get<UnityEngine.UI.Image>("FinalRanking").sprite.name);

        Play.Run(host, "continue");
        Assert.True(Play.Shown("GameManager/GameScreen3/ReactionTimeCanvas"));
        Match(host, AllOut);
        Play.Run(host, "continue");
        Assert.True(Play.Shown("GameManager/GameScreen3/AnalysisCanvas"));
        Match(host, AllOut);
        Play.Run(host, "continue");
        Assert.True(Play.Shown("GameManager/GameScreen3/AccuracyCanvas"));
        Match(host, Nobody);
        Assert.False(GameManager.m_tieBreaker);
        Play.Run(host, "continue");
        Assert.True(Play.Shown("FinalRanking"));
        Assert.Equal("Avatar2", Play.Get<UnityEngine.UI.Image>("FinalRanking").sprite.name);
        Assert.Equal(new[] { true, true, true, false }, FinalIcons());
    }

    static bool[] FinalIcons()
    {
        return new[] { Play.Shown("FinalRanking/Icon1"), Play.Shown("FinalRanking/Icon2"), Play.Shown("FinalRanking/Icon3"), Play.Shown("FinalRanking/Icon4") };
    }

    [Fact]
    public void TiedTotalsPlayOneMoreRandomRoundBeforeTheFinalRanking()
    {
        // Two players, the default from Play.Start, end all four matches level: nobody scores in
        // the first and last, and both tap once per round in the middle two.
        Host host = Play.Start("tournament on", "play 0");
        Match(host, Nobody);
        Play.Run(host, "continue");
        Match(host, AllOut);
        Play.Run(host, "continue");
        Match(host, AllOut);
        Play.Run(host, "continue");
        Match(host, Nobody);
        Assert.True(GameManager.m_tieBreaker);

        Play.Run(host, "continue", "wait 3.2");
        Assert.False(Play.Shown("FinalRanking"));
        GameArbiter game = Host.PlayerObject(1).transform.parent.GetComponent<GameArbiter>();
        // The extra round's game is read from the canvas above player 1's object. Reaction time is
        // given 9 seconds first, and analysis waits frame by frame until the shown symbol is the
        // selected one, so that player 1's single tap wins.
        if (game.name == "ReactionTimeCanvas") host.Wait(9);
        if (game.name == "AnalysisCanvas")
        {
            SymbolController symbols = game.transform.Find("Symbols").GetComponent<SymbolController>();
            while (symbols.ShownSymbol != symbols.SelectedSymbol) host.Wait(Host.Frame);
        }
        Play.Run(host, "tap 1", "wait 10", "next", "wait 1");
        Assert.False(GameManager.m_tieBreaker);
        Play.Run(host, "continue");
        Assert.True(Play.Shown("FinalRanking"));
        Assert.Equal("Avatar1", Play.Get<UnityEngine.UI.Image>("FinalRanking").sprite.name);
        Assert.Equal(new[] { true, true, false, false }, FinalIcons());
    }
}
