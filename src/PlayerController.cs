/*
 * Keeps one player's win count and rank, and shows each in an optional UI text label. Setting Rank
 * stores the value and displays it with an English ordinal suffix, while AddTally adds to the
 * count and rewrites the wins label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{

    [SerializeField]
    protected Text m_tallyText;

    [SerializeField]
    protected Text rankText;

    [SerializeField]
    protected int m_tally = 0;

    [SerializeField]
    protected int m_rank = 0;

    /// <summary>
    /// Clears the count, then AddTally(0) rewrites the label to read 0 WINS without changing the
    /// count again.
    /// </summary>
    public void Reset()
    {
        m_tally = 0;
        AddTally(0);
    }

    public int Rank
    {
        get
        {
            return m_rank;
        }

        set
        {
            m_rank = value;
            ChangeRank(value);
        }
    }

    public int Tally
    {
        get
        {
            return m_tally;
        }
    }
      
    public void AddTally(int p_score)
    {
        Debug.Log(name + ".AddTally: " + p_score);
        m_tally += p_score;
        if (m_tallyText)
        {
            m_tallyText.text = m_tally + " WINS";
        }
    }

    private void ChangeRank(int p_rank)
    {
        if(rankText)
        {
            rankText.text = AddOrdinal(p_rank);
        }
    }

    public static string AddOrdinal(int num)
    {
        // Zero and negative values get no suffix. The teens are checked first on the last two
        // digits, so 112 gives 112th. Other numbers such as 22 fall through to the last digit and
        // give 22nd.
        if (num <= 0) return num.ToString();

        switch (num % 100)
        {
            case 11:
            case 12:
            case 13:
                return num + "th";
        }

        switch (num % 10)
        {
            case 1:
                return num + "st";
            case 2:
                return num + "nd";
            case 3:
                return num + "rd";
            default:
                return num + "th";
        }
    }
}
