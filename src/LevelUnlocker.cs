using UnityEngine;

/// <summary>
/// Keeps, per difficulty, the highest level reached and the stars of each level in PlayerPrefs.
/// </summary>
public class LevelUnlocker : MonoBehaviour
{
    public static LevelUnlocker instance;

    private void Awake()
    {
        if (LevelUnlocker.instance == null)
        {
            LevelUnlocker.instance = this;
        }
    }

    /// <summary>
    /// The highest level reached is kept; it never goes down.
    /// </summary>
    public void LevelFinished(int level, GameType.Dificulty dificulty)
    {
        string key = "level_" + dificulty;
        if (PlayerPrefs.GetInt(key) < level)
        {
            PlayerPrefs.SetInt(key, level);
        }
    }

    public int GetLevelStars(int level, GameType.Dificulty dificulty)
    {
        return PlayerPrefs.GetInt("stars_" + dificulty + "_" + level);
    }

    public void SetLevelStars(int level, int stars, GameType.Dificulty dificulty)
    {
        PlayerPrefs.SetInt("stars_" + dificulty + "_" + level, stars);
    }
}
