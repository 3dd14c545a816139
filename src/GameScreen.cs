using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The General Purpose GameScreen class
/// </summary>
public class GameScreen : MonoBehaviour
{
    /// <summary>
    /// Game Rounds
    /// </summary>
    [SerializeField]
    private int m_round;
    /// <summary>
    /// Game type [0, 1, 2]
    /// </summary>
    [SerializeField]
    private int m_gameType;
    /// <summary>
    /// Game type chosen by the randomizer
    /// </summary>
    [SerializeField]
    private int m_randomType;
    /// <summary>
    /// Next Game Button
    /// </summary>
    [SerializeField]
    private Button m_nextGame;
    /// <summary>
    /// Game Selection Prompt
    /// </summary>
    [SerializeField]
    private GameObject m_selectGamePanel;
    /// <summary>
    /// Rank screen window
    /// </summary>
    [SerializeField]
    private GameObject m_rankWindow;
    /// <summary>
    /// Pause Button
    /// </summary>
    [SerializeField]
    private GameObject m_pauseButton;
    /// <summary>
    /// No Contest Triggers the end of game early.
    /// </summary>
    [SerializeField]
    private GameObject m_noContest;
    
    /// <summary>
    /// Array of top 3 icons
    /// </summary>
    [SerializeField]
    private GameObject[] m_icons;
    /// <summary>
    /// Background Music game Object
    /// </summary>
    [SerializeField]
    private GameObject m_bgm;
    /// <summary>
    /// List of games to be chosen by the game instances
    /// </summary>
    [SerializeField]
    private List<GameArbiter> m_games = new List<GameArbiter>();
    /// <summary>
    /// A list of player objects
    /// </summary>
    [SerializeField]
    private List<PlayerController> m_players = new List<PlayerController>();
    /// <summary>
    /// A list of the player's scores
    /// </summary>
    [SerializeField]
    private List<int> m_scores = new List<int>();
    /// <summary>
    /// THe number of rounds played
    /// </summary>
    [SerializeField]
    private int m_roundCount = 5;
    /// <summary>
    /// a list of blockers -- these are usually the gameObjects that block the players from interacting.
    /// </summary>
    [SerializeField]
    public List<GameObject> m_blocks = new List<GameObject>();

    /// <summary>
    /// Reset all game states
    /// </summary>
    public void Reset()
    {
        m_round = 0;
        for (int i = 0; i < m_games.Count; ++i)
        {
            m_games[i].Reset();
        }
        for (int i = 0; i < m_players.Count; ++i)
        {
            m_players[i].Reset();
        }
    }

    /// <summary>
    /// The select Game Type [0, 1, 2]
    /// </summary>
    public int GameType
    {
        get { return m_gameType; }
        private set
        {
            m_gameType = value;
        }
    }

    /// <summary>
    /// current game generated value
    /// </summary>
    private GameArbiter CurrentGame
    {
        get
        {
            // A game type outside [0, Count) falls back to the randomly rolled game, so passing -1
            // or any out-of-range value means random play.
            if (0 <= m_gameType && m_gameType < m_games.Count)
            {
                return m_games[m_gameType];
            }
            else if (m_games.Count > 0)
            {
                // m_randomType must already be set by StartGame; before that it holds whatever the
                // inspector stored.
                return m_games[m_randomType];
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Begins a Game instance
    /// </summary>
    public void StartGame()
    {
        // Random.Range with int arguments excludes the upper bound, so the index stays below
        // m_games.Count; it is rolled every round, even when a fixed type is chosen.
        m_randomType = Random.Range(0, m_games.Count);
        if (m_selectGamePanel) m_selectGamePanel.SetActive(false);
        if (m_nextGame)
        {
            m_nextGame.gameObject.SetActive(false);
            m_pauseButton.gameObject.SetActive(true);
            m_noContest.gameObject.SetActive(false);
        }
        if (CurrentGame != null)
        {
            CurrentGame.WindowActive = true;
            // A listener is added each time StartGame runs, so repeated rounds on the same arbiter
            // stack listeners unless the arbiter's Reset clears them.
            CurrentGame.AddGameEndListener(() => 
            {
                Debug.Log("GetHighestScore: " + GetHighestScore() + " <  RequiredScore: " + RequiredScore());
                CurrentGame.EvaluateGame();
                m_nextGame.gameObject.SetActive(true);
                m_pauseButton.gameObject.SetActive(false);
            });
        }
        // Icons shown by InitGame stay visible for three seconds of play, then hide until the next
        // evaluation.
        Invoke("HideIcons", 3.0f);
    }

    /// <summary>
    /// triggers next game
    /// </summary>
    public void NextGame()
    {
        // This reads CurrentGame before the null check below, so an empty game list throws here.
        bool tally = CurrentGame.m_oneWinner;
        if (CurrentGame != null)
        {
            if ((m_round + 1) < m_roundCount)
            {
                CurrentGame.Reset();
            }
            // A round only counts in tournament mode and when the finished game had a single
            // winner; otherwise the same round is replayed.
            if (tally && GameManager.m_tournamentMode)
            {
                m_round++;
            }
            if (GameManager.m_tieBreaker)
            {
                // A tie breaker ends the match after this game whatever the round count.
                m_round = m_roundCount;
            }

            if (m_round < m_roundCount)
            {
                CurrentGame.Reset();
                StartGame();
            }
            else
            {
                EvaluateGame();
            }
        }
    }


    /// <summary>
    /// Hide the icons while there is no score.
    /// </summary>
    private void HideIcons()
    {
        for (int i = 0; i < m_icons.Length; ++i)
        {
            m_icons[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// shows the icons in game
    /// </summary>
    public void ShowIcons()
    {
        for (int i = 0; i < m_icons.Length; ++i)
        {
            m_icons[i].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The score to get in order to win
    /// </summary>
    /// <returns></returns>
    public float RequiredScore()
    {
        // With the default 5 rounds this gives 2.5, so a player needs 3 round wins to pass it.
        return m_roundCount / 2.0f;
    }
    /// <summary>
    /// Gets the highest score of all players
    /// </summary>
    /// <returns></returns>
    public int GetHighestScore()
    {
        if (m_players.Count > 0)
        {
            int maxScore = m_players[0].Tally;
            // Starting at index 0 repeats the first comparison; the result is the same.
            for (int i = 0; i < m_players.Count; ++i)
            {
                maxScore = Mathf.Max(maxScore, m_players[i].Tally);
            }
            return maxScore;
        }
        else
        {
            // -1 marks "no players", below any real tally.
            return -1;
        }
    }
    /// <summary>
    /// evaluates the game when it has ended and ranks the players.
    /// </summary>
    public void EvaluateGame()
    {
        m_scores.Clear();
        for (int i = 0; i < m_players.Count; ++i)
        {
            AddScore(m_players[i].Tally);
        }

        // Scores are distinct and ascending, so the highest tally gets rank 1: tallies 3, 1, 3
        // give list [1, 3], ranks 1 and 2, and tied players share a rank.
        m_scores.Sort();

        m_nextGame.gameObject.SetActive(true);
        m_pauseButton.gameObject.SetActive(false);

        for (int i = 0; i < m_players.Count; ++i)
        {
            for (int j = 0; j < m_scores.Count; ++j)
            {
                if (m_players[i].Tally == m_scores[j])
                {
                    m_players[i].Rank = m_scores.Count - j;
                }
            }
        }
        // MainMenu runs before ShowIcons and CheckIfNoContest; it may deactivate this object, so
        // those calls work on an inactive screen.
        MainMenu();
        ShowIcons();
        CheckIfNoContest();
    }

    /// <summary>
    /// Check if the game has any score up and if it's none in total it's a no contest
    /// </summary>
    private void CheckIfNoContest()
    {
        float noContestQualifier = 0.0f;
        for (int i = 0; i < m_scores.Count; ++i)
        {
            noContestQualifier += m_scores[i];
        }
        // Since m_scores holds distinct values, the sum is zero only when every tally is zero,
        // assuming tallies are never negative.
        if (noContestQualifier == 0)
        {
            m_noContest.gameObject.SetActive(true);
        }
        Debug.Log("Score Total " + noContestQualifier);
    }
    /// <summary>
    /// Takes the player out of the game and moves them in the main menu
    /// </summary>
    public void MainMenu()
    {
        CurrentGame.Reset();
        if (m_nextGame)
        {
            m_nextGame.gameObject.SetActive(false);
            m_pauseButton.gameObject.SetActive(true);
        }
        if (m_selectGamePanel)
        {
            m_selectGamePanel.SetActive(true);
            // Disabling this screen fires OnDisable, which turns the menu music back on.
            gameObject.SetActive(false);
            for (int i = 0; i < m_games.Count; ++i)
            {
                m_games[i].gameObject.SetActive(false);
            }

            if (GameManager.m_tournamentMode)
            {
                m_rankWindow.gameObject.SetActive(true);
            }
        }
        DeactivateBlockers();
    }

    /// <summary>
    /// add a score to the list of scores.
    /// </summary>
    /// <param name="p_score"></param>
    public void AddScore(int p_score)
    {
        // m_scores is kept free of duplicates so ranks in EvaluateGame count distinct scores, not
        // players.
        if (!m_scores.Contains(p_score))
        {
            for (int i = 0; i < m_scores.Count; ++i)
            {
                if (p_score == m_scores[i])
                {
                    return;
                }
            }
            m_scores.Add(p_score);           
        }
        ShowIcons();
    }

    void Start()
    {


    }

    /// <summary>
    /// Initializes the Game
    /// </summary>
    /// <param name="p_gameType"></param>
    public void InitGame(int p_gameType)
    {
        Debug.Log("InitGame");
        GameType = p_gameType;
        // GameType must be set before Reset and StartGame so CurrentGame picks the right arbiter.
        Reset();
        StartGame();
        ShowIcons();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// deactivate all blockers.
    /// </summary>
    private void DeactivateBlockers()
    {
        if (m_blocks.Count > 0)
        {
            for (int i = 0; i < m_blocks.Count; ++i)
            {
                // Every blocker must carry a BlockController or this throws.
                m_blocks[i].gameObject.GetComponent<BlockController>().DeactivateBlock();
            }
        }
        Debug.Log("Blockers" + m_blocks.Count);
    }

    /// <summary>
    /// Re-enables the background music.
    /// </summary>
    void OnDisable()
    {
        // Menu music plays only while the game screen is hidden; the two handlers must stay
        // paired.
        m_bgm.SetActive(true);
    }

    /// <summary>
    /// Disables the background music.
    /// </summary>
    void OnEnable()
    {
        m_bgm.SetActive(false);
    }
}
