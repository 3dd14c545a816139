using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a fresh run would, and reads what is on screen.</summary>
static class Play
{
    /// <summary>A first run: cleared prefs, the game's statics as they start, the game scene up.</summary>
    public static Host Start(params string[] commands)
    {
        PlayerPrefs.DeleteAll();
        GameManager.m_playerCount = 2;
        GameManager.m_gameID = 0;
        GameManager.m_tournamentMode = false;
        GameManager.m_tieBreaker = false;
        RankIconManager.m_scores.Clear();
        Time.timeScale = 1;
        Host host = new Host();
        host.Wait(3.5f);
        Run(host, commands);
        return host;
    }

    public static void Run(Host host, params string[] commands)
    {
        foreach (string c in commands) host.Run(c);
    }

    public static string Text(string path) { return Host.Find(path).GetComponent<Text>().text; }

    public static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }

    public static bool Shown(string path) { return Host.Find(path) != null && Host.Find(path).activeInHierarchy; }
}
