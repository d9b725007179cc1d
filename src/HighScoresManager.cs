using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The survival high score table: the best 10 "name/score" entries, kept in PlayerPrefs as
/// "highScore0" (the best) to "highScore9". It outlives scene loads.
/// </summary>
public class HighScoresManager : MonoBehaviour
{
    public static HighScoresManager instance;

    private const int places = 10;

    private void Awake()
    {
        if (HighScoresManager.instance == null)
        {
            HighScoresManager.instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// True when the table has a free place or the score beats its lowest entry.
    /// </summary>
    public bool IsNewHighScore(int score)
    {
        List<string> entries = ReadHighScores();
        return entries.Count < places || score > ScoreOf(entries[entries.Count - 1]);
    }

    public void WriteHighScore(string entry)
    {
        List<string> entries = ReadHighScores();
        entries.Add(entry);
        entries = entries.OrderByDescending(ScoreOf).Take(places).ToList();

        for (int i = 0; i < entries.Count; i++)
        {
            PlayerPrefs.SetString("highScore" + i, entries[i]);
        }
    }

    private List<string> ReadHighScores()
    {
        List<string> entries = new List<string>();
        for (int i = 0; i < places && PlayerPrefs.HasKey("highScore" + i); i++)
        {
            entries.Add(PlayerPrefs.GetString("highScore" + i));
        }
        return entries;
    }

    /// <summary>
    /// The score follows the last '/', since a name may hold one.
    /// </summary>
    private static int ScoreOf(string entry)
    {
        return int.Parse(entry.Substring(entry.LastIndexOf('/') + 1));
    }
}
