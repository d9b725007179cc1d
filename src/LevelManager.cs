/*
 * Runs one gameplay scene. On Start it reads the chosen level, mode and difficulty from GameType
 * and asks ShipManager to build the level. Spawned objects register and unregister here, and each
 * unregister runs the completion check. That check leads to LevelFinished, which grants stars and
 * gems, shows ads and writes recording metadata; in campaign, NextLevel then starts the following
 * level. UI handlers toggle the pause, options, audio, recording and control panels, and
 * Time.timeScale is 0 while paused or after game over. Restarting stores the level in GameType and
 * reloads scene 1, which runs Start again.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;


/// <summary>
/// Manages levels - manages the game theme and the type of controls
/// </summary>
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Set true by LevelFinished and false by StartNewLevel; it is separate from the private paused
    /// flag that PauseGame toggles.
    /// </summary>
    public bool gamePaused;
    public LP_Gems gemManager;
    public GameObject watchAdButton;

    public GameObject bonusesPoolObject;
    public GameObject projectilesPoolObject;

    public enum Theme { theme1, theme2 }

    public Theme gameTheme = Theme.theme1;

    public delegate void ThemeChanger(Theme theme);
    public ThemeChanger ChangeThemeEvent;

    public enum Controll { singleJoystick, dualJoystick }

    public Controll gameControll = Controll.singleJoystick;

    public EasyJoystick rightLeftJoystick;
    public EasyJoystick upDownJoystick;

    /// <summary>
    /// Toggled by each PauseGame call, so one handler both opens and closes the pause menu.
    /// </summary>
    private bool paused;

    /// <summary>
    /// Guards Check so that LevelFinished runs only once per level, even when several objects
    /// unregister after the level is already cleared; StartNewLevel and NextLevelSurvival clear it.
    /// </summary>
    private bool levelFinished;

    /// <summary>
    /// The first LevelManager to wake becomes the shared instance; a later one leaves it unchanged.
    /// </summary>
    public static LevelManager instance;

    public GameObject joysticks;
    public GameObject joysticksPanel;

    public UISprite normalJoystick;
    public UISprite revertedJoystick;

    public GameObject pauseButton;

    public GameObject gameFinished;

    public GameObject pausePanel;
    public GameObject optionsPanel;
    public GameObject audioPanel;
    public GameObject gameOver;
    public GameObject gameOverPanel;
    public GameObject gameOverCampaign;
    public GameObject gameOverCampaign2;
    public GameObject tryAgainButton;
    public GameObject nextLevelCampaignPanel;
    public UILabel nextLevelCampaignLabel;
    public GameObject areYouSure;

    public GameObject campaign;
    public GameObject survival;
    public UILabel currentLevelLabel;
    public UILabel currentCurrencyLabel;

    public GameObject RecordingPanel;
    public GameObject RecordingPanel2;

    public UIToggle t1;
    public UIToggle t2;

    public GameObject recordingInfoPanel;
    public GameObject recordingInfoPanel2;

    private int currentLevel;

    public int CurrentLevel
    {
        get { return currentLevel; }
        set { currentLevel = value; }
    }

    public GameObject checkPointFlag;
    public GameObject interfataReclama;


    /// <summary>
    /// Objects currently alive in the level; UnregisterObject removes them and then tests for level
    /// completion.
    /// </summary>
    public List<GameObject> registeredObjects;
    /// <summary>
    /// Bonuses spawned this level; DestroyBonuses deactivates them all when the level ends.
    /// </summary>
    public List<GameObject> bonuses;

    public GameAds adsManager;

    /// <summary>
    /// Loaded from and saved to the "deaths" preference in GameOver, so the count survives scene
    /// reloads.
    /// </summary>
    public int numberOfDeaths = 0;


    /// <summary>
    /// Starts false and is flipped by the two recording toggles. It decides whether Start,
    /// NextLevel and unpausing begin or resume a recording.
    /// </summary>
    private bool recordingEnabled;

    private void Awake()
    {
        if (LevelManager.instance == null)
        {
            LevelManager.instance = this;
        }

        // Fresh lists on each scene load, so nothing registered in an earlier scene is carried
        // over.
        registeredObjects = new List<GameObject>();
        bonuses = new List<GameObject>();

        currentLevel = 1;

        // A stored "control" value of 2 is what BackToOptionsMenu writes when the left/right
        // joystick is not anchored lower right, so the reverted layout is restored here.
        if (PlayerPrefs.HasKey("control") && PlayerPrefs.GetInt("control") == 2)
        {
            RevertedControll();
        }
    }
    public void AddBonus(GameObject bonus)
    {
        bonuses.Add(bonus);
    }

    public void RemoveBonus(GameObject bonus)
    {
        bonuses.Remove(bonus);
    }

    /// <summary>
    /// Deactivates rather than destroys each bonus, then empties the list so later RemoveBonus
    /// calls find nothing.
    /// </summary>
    private void DestroyBonuses()
    {
        for (int i = 0; i < bonuses.Count; i++)
        {
            bonuses[i].SetActive(false);
        }

        bonuses.Clear();
    }

    public void BuyHp()
    {
        // A full refill is offered only when health is below max and the score is at least 500;
        // otherwise the call does nothing.
        if (PlayerStats.instance.currentHp < PlayerStats.instance.maxHp)
        {
            if (PlayerStats.score >= 500)
            {
                PlayerStats.instance.currentHp = PlayerStats.instance.maxHp;
                PlayerStats.instance.HpChanged(0);
                PlayerStats.instance.ScoreChanged(ShipStats.ShipType.buyHp);
            }
        }
    }

    void Start()
    {
        // The time scale is reset because GameOver and CampaignFinished leave it at 0 before the
        // scene is reloaded.
        Time.timeScale = 1;
        currentLevel = GameType.instance.selectedLevel;

        // Runs with the level exactly as stored in GameType, before a stored 0 is turned into
        // level 1 below.
        CheckForCheckPoint();

        if (currentLevel == 0)
        {
            currentLevel = 1;
        }
        ShipManager.instance.StartFromLevel(currentLevel);

        if (GameType.instance.gameType == GameType.GamePlayType.campaign)
        {
            campaign.SetActive(true);
            survival.SetActive(false);

            SetCampaignTopBar();
        }
        else
        {
            campaign.SetActive(false);
            survival.SetActive(true);
        }

        if (recordingEnabled)
        {
            StartRecording();
        }

    }

    private void StartRecording()
    {

        Everyplay.StartRecording();
    }

    /// <summary>
    /// Tags the clip with level, stars and difficulty and takes a thumbnail before stopping, so the
    /// metadata is attached to the clip that is ending.
    /// </summary>
    private void StopRecording(int level, int stars)
    {
        Everyplay.SetMetadata("level", level);
        Everyplay.SetMetadata("stars", stars);
        Everyplay.SetMetadata("difficulty", GameType.instance.gameDificulty);
        Everyplay.TakeThumbnail();


        Everyplay.StopRecording();

    }

    public void PlayLastRecording()
    {
        // With recording off there is no clip to play, so the end-level panel is swapped for the
        // second recording panel.
        if (!recordingEnabled)
        {
            nextLevelCampaignPanel.SetActive(false);
            RecordingPanel2.SetActive(true);


        }
        else
        {
            Everyplay.PlayLastRecording();
        }
    }

    public void ShowSharingModal()
    {
        Everyplay.ShowSharingModal();
    }

    public void GoToEveryPlayHome()
    {
        Everyplay.Show();
    }
    public void EnabledRecordingClick()
    {
        // Copies the first toggle's value into the second so the two recording toggles in
        // different panels show the same state; the flag is then flipped, and turning it off stops
        // the clip with the current level's stars as metadata.
        t2.value = t1.value;
        recordingEnabled = !recordingEnabled;
        if (!recordingEnabled)
        {
            StopRecording(currentLevel, LevelUnlocker.instance.GetLevelStars(currentLevel, GameType.instance.gameDificulty));
        }
    }
    /// <summary>
    /// Mirror of EnabledRecordingClick for the second toggle, copying its value back into the
    /// first.
    /// </summary>
    public void EnabledRecordingClick2()
    {
        t1.value = t2.value;
        recordingEnabled = !recordingEnabled;
        if (!recordingEnabled)
        {
            StopRecording(currentLevel, LevelUnlocker.instance.GetLevelStars(currentLevel, GameType.instance.gameDificulty));
        }
    }


    private void SetCampaignTopBar()
    {
        currentLevelLabel.text = "Level: " + currentLevel.ToString();
    }

    /// <summary>
    /// Returns the smallest theme greater than the given one. When none is greater, DefaultIfEmpty
    /// yields default(Theme), the first member, so theme2 wraps to theme1.
    /// </summary>
    public Theme GetNextTheme(Theme value)
    {
        return Enum.GetValues(typeof(Theme)).Cast<Theme>().Where(val => val > value).OrderBy(val => val).DefaultIfEmpty().First();
    }
    /// <summary>
    /// Same cycling as GetNextTheme: singleJoystick goes to dualJoystick, and dualJoystick wraps
    /// back to singleJoystick.
    /// </summary>
    public Controll GetNextControll(Controll value)
    {
        return Enum.GetValues(typeof(Controll)).Cast<Controll>().Where(val => val > value).OrderBy(val => val).DefaultIfEmpty().First(); //default loops the dropdown
    }

    public void RegisterObject(GameObject _object)
    {
        registeredObjects.Add(_object);
    }

    /// <summary>
    /// Removal comes first so that Check sees the updated count; CheckProjectiles then clears stray
    /// projectiles once no ships remain.
    /// </summary>
    public void UnregisterObject(GameObject _object)
    {
        registeredObjects.Remove(_object);

        Check();

        CheckProjectiles();
    }

    /// <summary>
    /// Acts only when ShipManager has no pattern entries left. If any registered object has
    /// ShipStats on its first child, ships are still alive and nothing happens. Otherwise every
    /// remaining object is treated as a projectile and told to Die, so each must have a child at
    /// index 0 and a ProjectileStats component.
    /// </summary>
    private void CheckProjectiles()
    {
        if (ShipManager.instance.levelPatternInts.Count == 0)
        {
            for (int i = 0; i < registeredObjects.Count; i++)
            {
                if (registeredObjects[i].transform.GetChild(0).GetComponent<ShipStats>() != null)
                {
                    return;
                }
            }

            for (int i = 0; i < registeredObjects.Count; i++)
            {
                registeredObjects[i].GetComponent<ProjectileStats>().Die();
            }
        }
    }

    private void Check()
    {
        // In survival, the next level is generated when exactly one pattern entry is left, before
        // the current one is fully cleared.
        if (ShipManager.instance.levelPatternInts.Count == 1 && GameType.instance.gameType == GameType.GamePlayType.survival)
        {
            NextLevelSurvival();
        }
        else
            if (registeredObjects.Count == 0 && ShipManager.instance.levelPatternInts.Count == 0 && PlayerStats.instance.currentHp > 1)
            {
                // Level 29 ends the campaign and sets the "survival" preference to 1 instead of
                // showing the normal end-level screen.
                if (currentLevel == 29 && GameType.instance.gameType == GameType.GamePlayType.campaign)
                {
                    CampaignFinished();

                    PlayerPrefs.SetInt("survival", 1);
                }
                else
                    if (!levelFinished)
                    {
                        LevelFinished();
                    }
            }
    }

    private void CampaignFinished()
    {
        // The gem reward depends on difficulty (easy 5, medium 8, hard 10); afterwards the time
        // scale is frozen behind the finished screen.
        switch (GameType.instance.gameDificulty)
        {
            case GameType.Dificulty.easy:
                gemManager.ModifyGemValue(5);
                break;
            case GameType.Dificulty.medium:
                gemManager.ModifyGemValue(8);
                break;
            case GameType.Dificulty.hard:
                gemManager.ModifyGemValue(10);
                break;
        }
        Time.timeScale = 0;
        gameFinished.SetActive(true);
    }

    public void ReturnToMenu()
    {
        Application.LoadLevel(0);
    }

    private void SetLevelStars(int numberOfStars)
    {
    }

    /// <summary>
    /// In the full version every level reached is passed to LevelUnlocker, and the flag is left as
    /// it is. In the free version level 29 is always recorded, and other levels only on
    /// checkpoints. Easy uses (level-1)%4==0 except level 1, giving 5, 9, 13. Medium uses %3,
    /// giving 1, 4, 7. Hard uses %2, giving 1, 3, 5. Each checkpoint level is recorded and shows
    /// the flag, and every other level hides it.
    /// </summary>
    private void CheckForCheckPoint()
    {
        if (GameType.instance.currentGameVersion == GameType.GameVersion.full)
        {
            LevelUnlocker.instance.LevelFinished(currentLevel, GameType.instance.gameDificulty);
        }
        else
        {
            if (currentLevel == 29)
            {
                LevelUnlocker.instance.LevelFinished(currentLevel, GameType.instance.gameDificulty);
            }
            else
            {

                switch (GameType.instance.gameDificulty)
                {
                    case GameType.Dificulty.easy:
                        if ((currentLevel - 1) % 4 == 0 && currentLevel != 1)
                        {
                            LevelUnlocker.instance.LevelFinished(currentLevel, GameType.instance.gameDificulty);
                            CheckPointReached();
                        }
                        else
                        {
                            CheckPointUnreached();
                        }
                        break;
                    case GameType.Dificulty.medium:
                        if ((currentLevel - 1) % 3 == 0)
                        {
                            LevelUnlocker.instance.LevelFinished(currentLevel, GameType.instance.gameDificulty);
                            CheckPointReached();
                        }
                        else
                        {
                            CheckPointUnreached();
                        }
                        break;
                    case GameType.Dificulty.hard:
                        if ((currentLevel - 1) % 2 == 0)
                        {
                            LevelUnlocker.instance.LevelFinished(currentLevel, GameType.instance.gameDificulty);
                            CheckPointReached();
                        }
                        else
                        {
                            CheckPointUnreached();
                        }
                        break;
                }
            }
        }
    }
    private void CheckPointUnreached()
    {
        checkPointFlag.SetActive(false);
    }

    private void CheckPointReached()
    {
        checkPointFlag.SetActive(true);
    }

    /// <summary>
    /// Stars come from remaining health: 80 or more gives 3, 50 to 79 gives 2, anything lower gives
    /// 1. A stored result is never lowered, so a level with 3 stars replayed at 60 hp keeps 3. The
    /// saved value is also the one shown on the end screen.
    /// </summary>
    private void StarReward()
    {
        int currentLevelStars = LevelUnlocker.instance.GetLevelStars(currentLevel, GameType.instance.gameDificulty);
        int newLevelStars = 1;

        if (PlayerStats.instance.currentHp >= 80)
        {
            newLevelStars = 3;
        }
        else
            if (PlayerStats.instance.currentHp >= 50)
            {
                newLevelStars = 2;
            }


        if (newLevelStars < currentLevelStars)
        {
            newLevelStars = currentLevelStars;
        }



        LevelUnlocker.instance.SetLevelStars(currentLevel, newLevelStars, GameType.instance.gameDificulty);
        EndLevelStars.instance.ShowEndLevelStars(newLevelStars);

    }

    private void CheckForBonusCurrency()
    {
        // The gem bonus is considered only at full health.
        if (PlayerStats.instance.currentHp != PlayerStats.instance.maxHp)
        {
            return;
        }

        int currentChance = 0;
        string key = string.Empty;

        if (PlayerStats.instance.currentHp == PlayerStats.instance.maxHp)
        {
            currentChance = 100;
        }
        else
            if (PlayerStats.instance.currentHp >= 90)
            {
                currentChance = 10;
            }

        // One preference key per difficulty and level, such as "LUMI_EL7" for easy level 7. It
        // makes the gem a one-time reward for that combination.
        switch (GameType.instance.gameDificulty)
        {
            case GameType.Dificulty.easy:
                key = "LUMI_EL" + currentLevel.ToString();
                break;
            case GameType.Dificulty.medium:
                key = "LUMI_ML" + currentLevel.ToString();
                break;
            case GameType.Dificulty.hard:
                key = "LUMI_HL" + currentLevel.ToString();
                break;
        }

        // Random.Range with ints returns 1 to 99, so a chance of 100 always passes, and the gem is
        // granted the first time the key is missing.
        if (!PlayerPrefs.HasKey(key) && currentChance >= UnityEngine.Random.Range(1, 100))
        {
            gemManager.ModifyGemValue(1);

            PlayerPrefs.SetInt(key, 1);
        }
    }

    /// <summary>
    /// Order matters here. StarReward saves the stars before StopRecording reads them, so the
    /// recording metadata carries this run's stars in campaign. In campaign currentLevel is
    /// incremented last, so the label, stars, bonus key, ad parity and metadata all use the level
    /// just finished; in survival NextLevelSurvival has already moved it on.
    /// </summary>
    private void LevelFinished()
    {
        AudioManager.instance.PlaySound(AudioManager.SoundType.levelFinished);
        gamePaused = true;
        // Bonuses are cleared and movement stopped before the end screen appears, so nothing keeps
        // running behind it.
        DestroyBonuses();
        PlayerStats.instance.StopMovement();
        levelFinished = true;
        // Disabling the pause button's collider keeps the pause menu from opening over the
        // end-level screen.
        pauseButton.GetComponent<BoxCollider>().enabled = false;
        joysticks.SetActive(false);
        switch (GameType.instance.gameType)
        {
            case GameType.GamePlayType.campaign:
                // afisaez mesaj de level finished

                nextLevelCampaignLabel.enabled = true;

                nextLevelCampaignPanel.SetActive(true);

                nextLevelCampaignLabel.text = "LEVEL " + currentLevel + " FINISHED!";


                StarReward();

                CheckForBonusCurrency();
                break;
            case GameType.GamePlayType.survival:
                NextLevelSurvival();
                break;
        }

        // Runs while currentLevel is still the finished level, so the ad choice follows that
        // level's number.
        AdsFunction();

        StopRecording(currentLevel, LevelUnlocker.instance.GetLevelStars(currentLevel, GameType.instance.gameDificulty));

        if (GameType.instance.gameType == GameType.GamePlayType.campaign)
        {
            currentLevel++;
        }

        // Incremented in both modes, unlike currentLevel, which this method increments only in
        // campaign.
        ShipManager.instance.testCurrentLevel++;
    }

    private void AdsFunction()
    {
        // Only the free version shows ads. An even level number runs an ad; an odd one shows the
        // next-level panel directly. For example, finishing level 4 runs an ad and finishing level
        // 5 does not.
        if (GameType.instance.currentGameVersion == GameType.GameVersion.free)
        {
            if (currentLevel % 2 == 0)
            {
                adsManager.RunAd();
            }
            else
            {
                nextLevelCampaignPanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The projectile and ship speeds are static, so each call adds to them for the rest of the
    /// session. StartNewLevel calls this once per level, so on easy, three levels after the first
    /// add 0.45 in total.
    /// </summary>
    public void IncreaseSpeed()
    {
        PlayerStats.instance.ChangeSpeed();

        switch (GameType.instance.gameDificulty)
        {

            case GameType.Dificulty.easy:
                BlueProjectile.movementSpeed += .15f;
                PurpleProjectile.movementSpeed += .15f;
                YellowProjectile.movementSpeed += .15f;

                BlueShip.speed += .15f;
                GreenShip.speed += .15f;
                BrownShip.speed += .15f;
                PurpleShip.speed += .15f;
                YellowShip.speed += .15f;
                break;
            case GameType.Dificulty.medium:
                BlueProjectile.movementSpeed += .20f;
                PurpleProjectile.movementSpeed += .20f;
                YellowProjectile.movementSpeed += .20f;

                BlueShip.speed += .20f;
                GreenShip.speed += .20f;
                BrownShip.speed += .20f;
                PurpleShip.speed += .20f;
                YellowShip.speed += .20f;
                break;
            case GameType.Dificulty.hard:
                BlueProjectile.movementSpeed += 0.25f;
                PurpleProjectile.movementSpeed += 0.25f;
                YellowProjectile.movementSpeed += 0.25f;

                BlueShip.speed += .25f;
                GreenShip.speed += .25f;
                BrownShip.speed += .25f;
                PurpleShip.speed += .25f;
                YellowShip.speed += .25f;
                break;
        }
    }

    public void PauseGame()
    {
        paused = !paused; // aici fac hide la butoane
        if (paused)
        {
            // The recording is paused only if one is running; on unpause, a paused clip is resumed
            // and otherwise a new one starts when recording is enabled.
            if (Everyplay.IsRecording())
            {
                Everyplay.PauseRecording();
            }

            pausePanel.SetActive(true);
            joysticks.SetActive(false);
            pauseButton.GetComponent<BoxCollider>().enabled = false;
            // Freezing the time scale stops physics and scaled updates while the menu is open.
            Time.timeScale = 0;

            switch (gameControll)
            {
                case Controll.singleJoystick:
                    break;
                case Controll.dualJoystick:
                    // In dual-joystick mode the joystick speeds are zeroed so input has no effect
                    // while paused, and they are set back to 1 on resume.
                    rightLeftJoystick.speed.x = 0;
                    rightLeftJoystick.speed.y = 0;
                    upDownJoystick.speed.x = 0;
                    upDownJoystick.speed.y = 0;
                    break;
            }
        }
        else
        {
            if (recordingEnabled)
            {
                if (Everyplay.IsPaused())
                {
                    Everyplay.ResumeRecording();
                }
                else
                {
                    Everyplay.StartRecording();
                }
            }

            pausePanel.SetActive(false);
            pauseButton.GetComponent<BoxCollider>().enabled = true;
            joysticks.SetActive(true);
            Time.timeScale = 1;

            switch (gameControll)
            {
                case Controll.singleJoystick:
                    break;
                case Controll.dualJoystick:
                    rightLeftJoystick.speed.x = 1;
                    rightLeftJoystick.speed.y = 1;
                    upDownJoystick.speed.x = 1;
                    upDownJoystick.speed.y = 1;
                    break;
            }
        }
    }

    public void Options()
    {
        pausePanel.SetActive(false);
        optionsPanel.SetActive(true);
        joysticks.SetActive(false);
    }


    public void ChangeThemeClicked()
    {
        optionsPanel.SetActive(false);
    }


    public void ChangeControlClicked()
    {
        optionsPanel.SetActive(false);
    }

    public void Audio()   // butonul de audio a fost apasat
    {
        optionsPanel.SetActive(false);
        audioPanel.SetActive(true);
    }
    public void BackToMainMenu()
    {
        optionsPanel.SetActive(false);
        pausePanel.SetActive(true);
        RecordingPanel.SetActive(false);
    }
    public void BackToEndLevelScreen()
    {
        RecordingPanel2.SetActive(false);
        nextLevelCampaignPanel.SetActive(true);
    }
    public void BackToOptionsMenu()
    {
        audioPanel.SetActive(false);
        joysticksPanel.SetActive(false);
        optionsPanel.SetActive(true);

        // Closing the audio or control panels saves both volumes and the joystick layout: 1 when
        // the left/right joystick is anchored lower right, 2 otherwise, which Awake reads back.
        PlayerPrefs.SetFloat("musicVolume", AudioManager.instance.musicVolume);
        PlayerPrefs.SetFloat("soundsVolume", AudioManager.instance.effectsVolume);
		
		PlayerPrefs.SetInt("control",rightLeftJoystick.JoyAnchor == EasyJoystick.JoystickAnchor.LowerRight ? 1 : 2);
    }
    public void BackToRecordingMenu()
    {
        recordingInfoPanel.SetActive(false);
        RecordingPanel.SetActive(true);
    }
    public void BackToRecordingMenu2()
    {
        recordingInfoPanel2.SetActive(false);
        RecordingPanel2.SetActive(true);
    }
    public void RecordingInfoMenu()
    {
        recordingInfoPanel.SetActive(true);
        RecordingPanel.SetActive(false);
        RecordingPanel2.SetActive(false);
    }

    public void RecordingInfoMenu2()
    {
        recordingInfoPanel2.SetActive(true);
        RecordingPanel.SetActive(false);
        RecordingPanel2.SetActive(false);
    }
    public void RecordingMenu()
    {
        pausePanel.SetActive(false);
        RecordingPanel.SetActive(true);
    }
    public void QuitButton()
    {
        pausePanel.SetActive(false);
        areYouSure.SetActive(true);
    }
    public void NegativeQuit()
    {
        areYouSure.SetActive(false);
        pausePanel.SetActive(true);
    }

    /// <summary>
    /// Called when no ad can be shown, so the player still reaches the next-level panel.
    /// </summary>
    public void NoAdsAvaible()
    {
        nextLevelCampaignPanel.SetActive(true);
    }

    /// <summary>
    /// Campaign path for a new level: the player is reset to (0,0,-10), the level is generated for
    /// the already incremented currentLevel, health is restored and speeds go up. The controls are
    /// then re-enabled and the top bar is relabelled.
    /// </summary>
    public void StartNewLevel()
    {
        gamePaused = false;

        PlayerStats.instance.ResetMovement();

        PlayerStats.instance.gameObject.transform.position = new Vector3(0, 0, -10);

        ShipManager.instance.GenerateLevel(currentLevel);

        PlayerStats.instance.ResetHp();

        IncreaseSpeed();

        joysticks.SetActive(true);


        pauseButton.GetComponent<BoxCollider>().enabled = true;


        nextLevelCampaignPanel.SetActive(false);
        nextLevelCampaignLabel.enabled = false;

        levelFinished = false;

        SetCampaignTopBar();
    }

    /// <summary>
    /// Relabels the panel with the current value of currentLevel and reruns StarReward; because
    /// StarReward keeps the higher star count, repeating it cannot lower a stored result.
    /// </summary>
    public void ShowNextLevelInfo()
    {
        nextLevelCampaignPanel.SetActive(true);
        nextLevelCampaignLabel.text = "LEVEL " + currentLevel + " FINISHED!";

        StarReward();
    }

    public void NextLevel()
    {
        // The checkpoint check runs for the newly incremented level before it is generated, so the
        // flag and unlock state match the level being entered.
        CheckForCheckPoint();

        nextLevelCampaignPanel.SetActive(false);
        nextLevelCampaignLabel.enabled = false;
        StartNewLevel();

        if (recordingEnabled)
        {
            StartRecording();
        }
    }

    /// <summary>
    /// Survival path: the level number advances and a new pattern is generated without restoring
    /// health or raising speeds.
    /// </summary>
    public void NextLevelSurvival()
    {
        currentLevel++;

        ShipManager.instance.GenerateLevel(currentLevel);

        PlayerStats.instance.ResetMovement();

        joysticks.SetActive(true);

        pauseButton.GetComponent<BoxCollider>().enabled = true;

        nextLevelCampaignPanel.SetActive(false);
        nextLevelCampaignLabel.enabled = false;

        levelFinished = false;
    }

    public void ContinueSurvival()
    {
        // Continuing costs one gem, resets the player and undoes the freeze that GameOver applied;
        // without enough gems nothing happens.
        if (gemManager.HasEnoughGems())
        {
            gemManager.ModifyGemValue(-1);
            gameOver.SetActive(false);
            gameOverPanel.SetActive(false);
            PlayerStats.instance.Reset();
            pauseButton.GetComponent<BoxCollider>().enabled = true;
            Time.timeScale = 1;
        }
    }

    public void TryAgain()
    {
        // In the free version a retry costs one gem; without one, the game-over panel is replaced
        // by the watch-ad button. The full version retries at no cost.
        if (GameType.instance.currentGameVersion == GameType.GameVersion.free)
        {
            if (gemManager.HasEnoughGems())
            {
                tryAgainButton.SetActive(true);
                watchAdButton.SetActive(false);

                gemManager.ModifyGemValue(-1);
                gameOverCampaign.SetActive(false);
                watchAdButton.SetActive(false);

                ShipManager.instance.levelPatternInts.Clear();

                registeredObjects.Clear();

                for (int i = 0; i < registeredObjects.Count; i++)
                {
                    if (registeredObjects[i].GetComponent<ShipStats>() != null)
                    {
                        registeredObjects[i].GetComponent<ShipStats>().Die();
                    }
                    else
                        if (registeredObjects[i].GetComponent<ProjectileStats>() != null)
                        {
                            registeredObjects[i].GetComponent<ProjectileStats>().Die();
                        }
                        else
                        {
                            //unexisting entity;
                        }
                }

                // ResetGame reloads the scene at the same level, so ShipManager is reset first.
                ShipManager.instance.ResetShips();
                ResetGame();
            }
            else
            {
                gameOverCampaign.SetActive(false);
                tryAgainButton.SetActive(false);
                watchAdButton.SetActive(true);
            }
        }
        else
        {
            tryAgainButton.SetActive(true);
            gameOverCampaign.SetActive(false);

            ShipManager.instance.levelPatternInts.Clear();

            registeredObjects.Clear();

            for (int i = 0; i < registeredObjects.Count; i++)
            {
                if (registeredObjects[i].GetComponent<ShipStats>() != null)
                {
                    registeredObjects[i].GetComponent<ShipStats>().Die();
                }
                else
                    if (registeredObjects[i].GetComponent<ProjectileStats>() != null)
                    {
                        registeredObjects[i].GetComponent<ProjectileStats>().Die();
                    }
                    else
                    {
                        //unexisting entity;
                    }
            }

            ShipManager.instance.ResetShips();
            ResetGame();
        }
    }

    public void Exit()
    {
        Application.LoadLevel(0);
    }

    /// <summary>
    /// After three deaths in a free campaign, the counter returns to 0 and an ad runs. The count is
    /// saved either way, so the deaths from two separate reloads still add up.
    /// </summary>
    void CheckForExtraAd()
    {
        if (GameType.instance.gameType == GameType.GamePlayType.campaign && GameType.instance.currentGameVersion == GameType.GameVersion.free && numberOfDeaths >= 3)
        {
            numberOfDeaths = 0;
            Debug.Log("showing ad");
            LevelManager.instance.adsManager.RunAd();
        }
        PlayerPrefs.SetInt("deaths", numberOfDeaths);
    }

    public void GameOver()
    {
        //check for display ad
        numberOfDeaths = PlayerPrefs.HasKey("deaths") ? PlayerPrefs.GetInt("deaths") : 0;
        numberOfDeaths++;

        CheckForExtraAd();

        pauseButton.GetComponent<BoxCollider>().enabled = false;
        Time.timeScale = 0;

        if (GameType.instance.gameType == GameType.GamePlayType.survival)
        {
            gameOverPanel.SetActive(true);

            // Survival always shows the game-over panel, but the name entry appears only when the
            // score qualifies as a new high score.
            if (HighScoresManager.instance.IsNewHighScore(PlayerStats.score))
            {
                gameOver.SetActive(true);
            }
        }
        else
            if (GameType.instance.currentGameVersion == GameType.GameVersion.free)
            {
                gameOverCampaign.SetActive(true);
            }
            else
            {
                gameOverCampaign2.SetActive(true);
            }
    }

    /// <summary>
    /// The entry is stored as the typed name, a slash and the score, for example "ACE/1200", and
    /// the menu scene is then loaded.
    /// </summary>
    public void GameFinishedWithHighScore()
    {
        string entry = gameOver.GetComponent<UIInput>().value;
        entry = entry + "/" + PlayerStats.score;
        HighScoresManager.instance.WriteHighScore(entry);

        Application.LoadLevel(0);
    }

    public void GameFinished()
    {
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Scene 1 is reloaded, and its Start reads selectedLevel back, so the retry begins at the
    /// current level.
    /// </summary>
    public void ResetGame()
    {
        //register the current level into the game type
        GameType.instance.selectedLevel = currentLevel;
        Application.LoadLevel(1);
    }

    private void ShowControlls()
    {
        joysticks.SetActive(true);

        joysticks.SetActive(false);
    }

    public void ChangeControllOption()
    {
        optionsPanel.SetActive(false);
        joysticksPanel.SetActive(true);
    }

    /// <summary>
    /// Highlights the normal sprite and dims the reverted one, then anchors the left/right joystick
    /// lower right and the up/down joystick lower left. Offsets are mirrored only when the
    /// left/right joystick actually changes side, so selecting the current layout again leaves them
    /// as they are.
    /// </summary>
    public void NormalControll()
    {
        normalJoystick.spriteName = "normal";
		
		normalJoystick.GetComponent<UIButton>().normalSprite = "normal";
		normalJoystick.GetComponent<UIButton>().disabledSprite = "normal";
		normalJoystick.GetComponent<UIButton>().pressedSprite = "normal";
		normalJoystick.GetComponent<UIButton>().hoverSprite = "normal";
		
        revertedJoystick.spriteName = "reverted disabled";
		
		revertedJoystick.GetComponent<UIButton>().normalSprite = "reverted disabled";
		revertedJoystick.GetComponent<UIButton>().disabledSprite = "reverted disabled";
		revertedJoystick.GetComponent<UIButton>().pressedSprite = "reverted disabled";
		revertedJoystick.GetComponent<UIButton>().hoverSprite = "reverted disabled";

        bool changesSide = false;

        if (rightLeftJoystick.JoyAnchor == EasyJoystick.JoystickAnchor.LowerLeft)
            changesSide = true;

        rightLeftJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerRight;
        upDownJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;

        if (changesSide)
            RescaleControll();
    }

    /// <summary>
    /// Mirror of NormalControll. It highlights the reverted sprite and anchors the left/right
    /// joystick lower left; offsets are mirrored only when it was lower right before.
    /// </summary>
    public void RevertedControll()
    {
        normalJoystick.spriteName = "normal disabled";
		
		normalJoystick.GetComponent<UIButton>().normalSprite = "normal disabled";
		normalJoystick.GetComponent<UIButton>().disabledSprite = "normal disabled";
		normalJoystick.GetComponent<UIButton>().pressedSprite = "normal disabled";
		normalJoystick.GetComponent<UIButton>().hoverSprite = "normal disabled";
		
        revertedJoystick.spriteName = "reverted";
		
		revertedJoystick.GetComponent<UIButton>().normalSprite = "reverted";
		revertedJoystick.GetComponent<UIButton>().disabledSprite = "reverted";
		revertedJoystick.GetComponent<UIButton>().pressedSprite = "reverted";
		revertedJoystick.GetComponent<UIButton>().hoverSprite = "reverted";

        bool changesSide = false;

        if (rightLeftJoystick.JoyAnchor == EasyJoystick.JoystickAnchor.LowerRight)
            changesSide = true;
        rightLeftJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;
        upDownJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerRight;

        if (changesSide)
            RescaleControll();
    }

    /// <summary>
    /// Flips the sign of each joystick's horizontal offset so it sits the same distance from its
    /// new corner; an offset of (40, 30) becomes (-40, 30).
    /// </summary>
    private void RescaleControll()
    {
        rightLeftJoystick.JoystickPositionOffset = new Vector2(rightLeftJoystick.JoystickPositionOffset.x * -1, rightLeftJoystick.JoystickPositionOffset.y);
        upDownJoystick.JoystickPositionOffset = new Vector2(upDownJoystick.JoystickPositionOffset.x * -1, upDownJoystick.JoystickPositionOffset.y);
    }

    /// <summary>
    /// Only in dual-joystick mode. Both anchors are swapped and both offsets mirrored on every
    /// call, so calling it twice restores the original layout.
    /// </summary>
    public void Reverse()
    {
        if (gameControll == Controll.dualJoystick)
        {
            if (rightLeftJoystick.JoyAnchor == EasyJoystick.JoystickAnchor.LowerLeft)
                rightLeftJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerRight;
            else
                rightLeftJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;

            if (upDownJoystick.JoyAnchor == EasyJoystick.JoystickAnchor.LowerLeft)
                upDownJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerRight;
            else
                upDownJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;

            rightLeftJoystick.JoystickPositionOffset = new Vector2(rightLeftJoystick.JoystickPositionOffset.x * -1, rightLeftJoystick.JoystickPositionOffset.y);
            upDownJoystick.JoystickPositionOffset = new Vector2(upDownJoystick.JoystickPositionOffset.x * -1, upDownJoystick.JoystickPositionOffset.y);

            ShowControlls();
        }
    }

    public void ChangeTheme()
    {
        gameTheme = GetNextTheme(gameTheme);

        // The delegate is invoked directly, so at least one handler must be subscribed before a
        // theme change, or the call throws.
        ChangeThemeEvent(gameTheme);
    }

    public void ChangeControll()
    {
        gameControll = GetNextControll(gameControll);

        // Single-joystick mode turns off DualJoystickMovement and both of its joysticks; dual mode
        // turns the component on before its joysticks.
        switch (gameControll)
        {
            case Controll.singleJoystick:
                PlayerStats.instance.GetComponent<DualJoystickMovement>().rightLeftJoystick.enabled = false;
                PlayerStats.instance.GetComponent<DualJoystickMovement>().upDownJoystick.enabled = false;
                PlayerStats.instance.GetComponent<DualJoystickMovement>().enabled = false;
                break;
            case Controll.dualJoystick:
                PlayerStats.instance.GetComponent<DualJoystickMovement>().enabled = true;
                PlayerStats.instance.GetComponent<DualJoystickMovement>().rightLeftJoystick.enabled = true;
                PlayerStats.instance.GetComponent<DualJoystickMovement>().upDownJoystick.enabled = true;
                break;
        }
    }
}
