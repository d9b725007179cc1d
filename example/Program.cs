// The start: it does the engine's part for the game scene and no more. It builds the scene as the
// scene file would, runs Awake, Start and Update, and presses LevelManager's buttons.
//   dotnet run --project example -- campaign|survival easy|medium|hard LEVEL free|full
// Then each input line is a LevelManager method to press, or "wait N" to run N frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Holds every panel made by the current BuildScene, in creation order. The list is cleared on
    /// each rebuild, because the scene load destroys the old scene's panels.
    /// </summary>
    private static readonly List<GameObject> panels = new List<GameObject>();

    public static void Main(string[] args)
    {
        // The arguments are the play type, difficulty, level number and version, in that order.
        // For example, "campaign easy 3 free" starts campaign level 3 on easy. An unknown name or
        // a missing argument throws before any scene exists.
        StartGame(Enum.Parse<GameType.GamePlayType>(args[0]), Enum.Parse<GameType.Dificulty>(args[1]), int.Parse(args[2]), Enum.Parse<GameType.GameVersion>(args[3]));
        PrintStatus();

        // Reads until the end of input; a blank line is skipped without printing a status.
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }

            if (words[0] == "wait")
            {
                // "wait" needs a count: "wait 120" runs 120 frames, which is two seconds of play
                // at timeScale 1, because Time.deltaTime is a sixtieth of a second.
                Wait(int.Parse(words[1]));
            }
            else
            {
                // SendMessage calls the named method on every component of LevelManager's object,
                // so a method that only LP_Gems or GameAds has is reached too. A name that no
                // component has is only logged.
                LevelManager.instance.gameObject.SendMessage(words[0]);
            }

            // A destroyed object compares equal to null, so this holds once the LevelManager
            // object has been destroyed, as a scene load does. Level 0 ends the run; any other
            // level needs the scene rebuilt here, because LoadLevel builds nothing.
            if (LevelManager.instance == null)
            {
                if (Application.loadedLevel == 0)
                {
                    Console.WriteLine("menu loaded");
                    return;
                }
                BuildScene();
            }
            PrintStatus();
        }
    }

    /// <summary>
    /// What the menu does: it sets its choices on the GameType object that outlives scene loads,
    /// then loads the game scene.
    /// </summary>
    public static void StartGame(GameType.GamePlayType type, GameType.Dificulty dificulty, int level, GameType.GameVersion version)
    {
        // Only the first start creates the GameType object, which is then kept across loads.
        // AddComponent on an active object runs Awake at once, and Awake sets instance before the
        // next lines use it.
        if (GameType.instance == null)
        {
            new GameObject("GameType").AddComponent<GameType>();
        }
        GameType.instance.gameType = type;
        GameType.instance.gameDificulty = dificulty;
        GameType.instance.selectedLevel = level;
        GameType.instance.currentGameVersion = version;

        // LoadLevel destroys every root object that is not kept, including any earlier game scene,
        // before the new scene is built.
        Application.LoadLevel(1);
        BuildScene();
    }

    /// <summary>
    /// Builds the game scene under an inactive root, wires the fields, then activates it, which runs
    /// every Awake; then runs every Start. Art and sound are blank placeholders.
    /// </summary>
    public static void BuildScene()
    {
        panels.Clear();
        GameObject scene = new GameObject("GameScene");
        // While the root is inactive, components added below it get no Awake, so every field wired
        // below is set before any Awake or Start reads it.
        scene.SetActive(false);

        Add<CreateHighScore>("CreateHighScore", scene);

        LevelManager levelManager = Add<LevelManager>("LevelManager", scene);
        // Both are added to LevelManager's own object, which is where Main sends the buttons.
        levelManager.gemManager = levelManager.gameObject.AddComponent<LP_Gems>();
        levelManager.adsManager = levelManager.gameObject.AddComponent<GameAds>();

        GameObject managers = Add("Managers", scene);
        managers.AddComponent<ShipManager>();
        managers.AddComponent<LevelUnlocker>();

        AudioManager audio = Add<AudioManager>("AudioManager", scene);
        audio.music = audio.gameObject.AddComponent<AudioSource>();
        audio.effects = audio.gameObject.AddComponent<AudioSource>();
        // PlaySound indexes sounds by SoundType, and PlayThemeMusic indexes themeMusic by the
        // theme's int value, so these arrays must reach those indexes.
        audio.sounds = new[] { new AudioClip { name = "levelFinished" } };
        audio.themeMusic = new[] { new AudioClip { name = "theme1" }, new AudioClip { name = "theme2" } };

        GameObject joysticks = Add("joysticks", scene);
        levelManager.joysticks = joysticks;
        levelManager.rightLeftJoystick = Add<EasyJoystick>("rightLeftJoystick", joysticks);
        levelManager.rightLeftJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerRight;
        levelManager.rightLeftJoystick.JoystickPositionOffset = new Vector2(-100, 100);
        levelManager.rightLeftJoystick.enabled = false;
        levelManager.upDownJoystick = Add<EasyJoystick>("upDownJoystick", joysticks);
        levelManager.upDownJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;
        levelManager.upDownJoystick.JoystickPositionOffset = new Vector2(100, 100);
        levelManager.upDownJoystick.enabled = false;

        PlayerStats player = Add<PlayerStats>("Player", scene);
        player.transform.position = new Vector3(0, 0, -10);
        player.gameObject.AddComponent<BoxCollider>();
        DualJoystickMovement movement = player.gameObject.AddComponent<DualJoystickMovement>();
        movement.rightLeftJoystick = levelManager.rightLeftJoystick;
        movement.upDownJoystick = levelManager.upDownJoystick;
        // A disabled component gets neither Start here nor Update in Wait until something enables
        // it; the same holds for both joysticks.
        movement.enabled = false;

        levelManager.pauseButton = Add("pauseButton", scene);
        levelManager.pauseButton.AddComponent<BoxCollider>();
        levelManager.bonusesPoolObject = Add("bonusesPool", scene);
        levelManager.projectilesPoolObject = Add("projectilesPool", scene);

        // The level label is a child of the campaign panel, so it is hidden along with it. The
        // currency label hangs from the root and is not in the panel list.
        levelManager.campaign = Panel("campaign", scene);
        levelManager.currentLevelLabel = Add<UILabel>("currentLevelLabel", levelManager.campaign);
        levelManager.survival = Panel("survival", scene);
        levelManager.currentCurrencyLabel = Add<UILabel>("currentCurrencyLabel", scene);
        levelManager.checkPointFlag = Panel("checkPointFlag", scene);

        levelManager.pausePanel = Panel("pausePanel", scene);
        levelManager.optionsPanel = Panel("optionsPanel", scene);
        levelManager.audioPanel = Panel("audioPanel", scene);
        levelManager.joysticksPanel = Panel("joysticksPanel", scene);
        levelManager.normalJoystick = Add<UISprite>("normalJoystick", levelManager.joysticksPanel);
        levelManager.normalJoystick.gameObject.AddComponent<UIButton>();
        levelManager.revertedJoystick = Add<UISprite>("revertedJoystick", levelManager.joysticksPanel);
        levelManager.revertedJoystick.gameObject.AddComponent<UIButton>();
        levelManager.areYouSure = Panel("areYouSure", scene);

        levelManager.RecordingPanel = Panel("RecordingPanel", scene);
        levelManager.t1 = Add<UIToggle>("t1", levelManager.RecordingPanel);
        levelManager.recordingInfoPanel = Panel("recordingInfoPanel", scene);
        levelManager.RecordingPanel2 = Panel("RecordingPanel2", scene);
        levelManager.t2 = Add<UIToggle>("t2", levelManager.RecordingPanel2);
        levelManager.recordingInfoPanel2 = Panel("recordingInfoPanel2", scene);

        levelManager.nextLevelCampaignPanel = Panel("nextLevelCampaignPanel", scene);
        levelManager.nextLevelCampaignLabel = Add<UILabel>("nextLevelCampaignLabel", levelManager.nextLevelCampaignPanel);
        EndLevelStars endLevelStars = Add<EndLevelStars>("endLevelStars", scene);
        // The stars are children of the next-level panel but are also listed as panels.
        // PrintStatus checks activeSelf, so a star switched on by ShowEndLevelStars is named even
        // while its panel is hidden.
        endLevelStars.stars = new[] { Panel("star1", levelManager.nextLevelCampaignPanel), Panel("star2", levelManager.nextLevelCampaignPanel), Panel("star3", levelManager.nextLevelCampaignPanel) };
        levelManager.interfataReclama = Panel("interfataReclama", scene);
        levelManager.gameFinished = Panel("gameFinished", scene);

        levelManager.gameOverPanel = Panel("gameOverPanel", scene);
        levelManager.gameOver = Panel("gameOver", scene);
        levelManager.gameOver.AddComponent<UIInput>().value = "player";
        levelManager.gameOverCampaign = Panel("gameOverCampaign", scene);
        levelManager.tryAgainButton = Add("tryAgainButton", levelManager.gameOverCampaign);
        levelManager.gameOverCampaign2 = Panel("gameOverCampaign2", scene);
        levelManager.watchAdButton = Panel("watchAdButton", scene);

        // Activation runs Awake for each component under the root, object by object in tree order.
        // Children whose own flag is off, such as the hidden panels, are skipped and wake only
        // when first shown.
        scene.SetActive(true);

        // Start runs only on active objects, in the order the objects were created and their
        // components added, so LevelManager's Start comes before AudioManager's and the player's.
        // Objects kept from an earlier scene, such as GameType, are included again on each
        // rebuild.
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (behaviour.enabled)
            {
                Call(behaviour, "Start");
            }
        }
    }

    /// <summary>
    /// Runs frames: Update on every enabled component of every active object.
    /// </summary>
    public static void Wait(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // The component list is taken once per frame. Objects made during the frame, such as
            // new ships and shots, first update on the next frame. Objects destroyed during the
            // frame stay in the array, and the null check skips them because a destroyed object
            // equals null.
            foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour != null && behaviour.enabled)
                {
                    Call(behaviour, "Update");
                }
            }
        }
    }

    private static void Call(MonoBehaviour behaviour, string methodName)
    {
        // Looks the method up by name, private ones included. A protected Update inherited from a
        // base class such as EnemyShip is found, but a private one in a base class would not be.
        // If there is no such method, nothing is called. Exceptions from the call arrive
        // unwrapped.
        behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    private static void PrintStatus()
    {
        // Gems come straight from PlayerPrefs and the score from PlayerStats' static field, which
        // PlayerStats.Awake sets back to 0 on each build.
        Console.WriteLine("level " + LevelManager.instance.CurrentLevel + " | HP " + PlayerStats.instance.currentHp + " | score " + PlayerStats.score
            + " | gems " + PlayerPrefs.GetInt("gems") + " | objects " + LevelManager.instance.registeredObjects.Count
            + " | patterns left " + ShipManager.instance.levelPatternInts.Count
            + " | panels: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)));
    }

    /// <summary>
    /// The new object is active itself, but it counts as inactive while the root is switched off.
    /// </summary>
    private static GameObject Add(string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent.transform);
        return gameObject;
    }

    private static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Add(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// A panel starts hidden; the status line names the panels shown.
    /// </summary>
    private static GameObject Panel(string name, GameObject parent)
    {
        GameObject panel = Add(name, parent);
        panel.SetActive(false);
        panels.Add(panel);
        return panel;
    }
}
