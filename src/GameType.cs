using UnityEngine;

/// <summary>
/// The menu's choices for the game being played. It outlives scene loads, so a retry keeps them.
/// The version is the build's: free unless the build is set to full.
/// </summary>
public class GameType : MonoBehaviour
{
    public enum GamePlayType { campaign, survival }

    public enum Dificulty { easy, medium, hard }

    public enum GameVersion { free, full }

    public static GameType instance;

    public int selectedLevel;
    public GamePlayType gameType = GamePlayType.campaign;
    public Dificulty gameDificulty = Dificulty.easy;
    public GameVersion currentGameVersion = GameVersion.free;

    private void Awake()
    {
        if (GameType.instance == null)
        {
            GameType.instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
