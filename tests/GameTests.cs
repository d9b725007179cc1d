/*
 * Tests that drive the game end to end: Play starts a scene through Program.StartGame and returns
 * its LevelManager, Program.Wait advances play, and each test then checks panels, static speeds,
 * singletons and PlayerPrefs. Because the game's singletons and saved progress are static and
 * shared, the tests run one at a time and every test begins with PlayerPrefs wiped. Several tests
 * call Play twice, or pair TryAgain with Program.BuildScene, to check what a scene reload keeps
 * (layout, volumes, checkpoints, level) and what it resets. ShootShipsDown and FinishLevel end
 * waves without real combat, and CaptureOutput records what the game writes to the console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameType;

// The game keeps its singletons in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test and stops saved
    /// stars, gems, checkpoints, layout and volumes from leaking from one test into the next.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
    }

    private static LevelManager Play(GamePlayType type, Dificulty dificulty, int level, GameVersion version = GameVersion.free)
    {
        // The returned instance belongs to the scene just started; a LevelManager kept from an
        // earlier Play is stale once Play runs again.
        Program.StartGame(type, dificulty, level, version);
        return LevelManager.instance;
    }

    private static void ShootShipsDown()
    {
        // Only objects whose first child carries ShipStats count as ships, so projectiles are left
        // alone; the array copy keeps the loop apart from any change Die makes to
        // registeredObjects.
        foreach (GameObject ship in LevelManager.instance.registeredObjects.Where(o => o.transform.GetChild(0).GetComponent<ShipStats>() != null).ToArray())
        {
            ship.transform.GetChild(0).GetComponent<ShipStats>().Die();
        }
    }

    /// <summary>
    /// Keeps the first wave of the level only, lets it fly in and shoot, then shoots it down.
    /// </summary>
    private static void FinishLevel(int hp)
    {
        // Keeps only index 0, e.g. 7 patterns become 1; on an empty list Count - 1 is -1 and
        // RemoveRange throws.
        ShipManager.instance.levelPatternInts.RemoveRange(1, ShipManager.instance.levelPatternInts.Count - 1);
        Program.Wait(400);
        // Setting hp after the wait overwrites any damage taken while the wave flew in, so the hp
        // passed in alone decides the end-of-level result.
        PlayerStats.instance.currentHp = hp;
        ShootShipsDown();
    }

    private static string CaptureOutput(Action action)
    {
        // The real writer is kept so it can be put back even if the action throws, leaving later
        // tests writing to the console.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // The scene and its panels

    [Fact]
    public void LevelStartsWithItsLabelPanelsAndCheckpointFlag()
    {
        // Campaign easy level 5 is expected to load 7 wave patterns and to show the checkpoint
        // flag.
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 5);

        Assert.Equal("Level: 5", levelManager.currentLevelLabel.text);
        Assert.True(levelManager.campaign.activeSelf);
        Assert.False(levelManager.survival.activeSelf);
        Assert.True(levelManager.checkPointFlag.activeSelf);
        Assert.Equal(7, ShipManager.instance.levelPatternInts.Count);

        // Survival is started with level 0, yet CurrentLevel is expected to read 1.
        levelManager = Play(GamePlayType.survival, Dificulty.easy, 0);

        Assert.Equal(1, levelManager.CurrentLevel);
        Assert.False(levelManager.campaign.activeSelf);
        Assert.True(levelManager.survival.activeSelf);
    }

    [Fact]
    public void CreateHighScoreMakesOneManagerHoweverOftenItWakes()
    {
        Play(GamePlayType.survival, Dificulty.easy, 1);
        // A second start in the same process must not add a second HighScoresManager.
        Play(GamePlayType.survival, Dificulty.easy, 1);

        Assert.Single(UnityEngine.Object.FindObjectsOfType<HighScoresManager>());
    }

    [Fact]
    public void PauseGameFreezesPlayTheRecordingAndTheStickSpeeds()
    {
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 1);
        // Switching to the sticks first gives PauseGame stick speeds to zero.
        levelManager.ChangeControll();

        levelManager.PauseGame();
        Assert.Equal(0, Time.timeScale);
        Assert.True(levelManager.pausePanel.activeSelf);
        Assert.Equal(new[] { 0f, 0f, 0f, 0f }, new[] { levelManager.rightLeftJoystick.speed.x, levelManager.rightLeftJoystick.speed.y, levelManager.upDownJoystick.speed.x, levelManager.upDownJoystick.speed.y });

        levelManager.t1.value = true;
        levelManager.EnabledRecordingClick();
        // PauseGame is a toggle: the second call resumes, restoring timeScale and all four stick
        // speeds to 1, and a recording switched on while paused is running once play resumes.
        levelManager.PauseGame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(levelManager.pausePanel.activeSelf);
        Assert.Equal(new[] { 1f, 1f, 1f, 1f }, new[] { levelManager.rightLeftJoystick.speed.x, levelManager.rightLeftJoystick.speed.y, levelManager.upDownJoystick.speed.x, levelManager.upDownJoystick.speed.y });
        Assert.True(Everyplay.IsRecording());

        // Once recording, further PauseGame calls pause and resume the recording along with the
        // game.
        levelManager.PauseGame();
        Assert.True(Everyplay.IsPaused());
        levelManager.PauseGame();
        Assert.False(Everyplay.IsPaused());
    }

    [Fact]
    public void PanelsOpenAndCloseAsTheirButtonsSay()
    {
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 1);
        // Each step below must leave exactly one of these panels active, the one named in the
        // step, compared by GameObject name.
        GameObject[] menus = { levelManager.pausePanel, levelManager.optionsPanel, levelManager.audioPanel, levelManager.joysticksPanel, levelManager.areYouSure, levelManager.RecordingPanel, levelManager.recordingInfoPanel };
        (string button, GameObject shown)[] steps =
        {
            ("PauseGame", levelManager.pausePanel), ("Options", levelManager.optionsPanel), ("Audio", levelManager.audioPanel),
            ("BackToOptionsMenu", levelManager.optionsPanel), ("ChangeControllOption", levelManager.joysticksPanel),
            ("BackToOptionsMenu", levelManager.optionsPanel), ("BackToMainMenu", levelManager.pausePanel),
            ("QuitButton", levelManager.areYouSure), ("NegativeQuit", levelManager.pausePanel),
            ("RecordingMenu", levelManager.RecordingPanel), ("RecordingInfoMenu", levelManager.recordingInfoPanel),
            ("BackToRecordingMenu", levelManager.RecordingPanel), ("BackToMainMenu", levelManager.pausePanel),
        };

        foreach ((string button, GameObject shown) in steps)
        {
            // SendMessage calls the method by its string name, so renaming a button handler breaks
            // this test at run time, not at compile time.
            levelManager.gameObject.SendMessage(button);
            Assert.Equal(new[] { shown.name }, menus.Where(m => m.activeSelf).Select(m => m.name));
        }
        // None of the menu steps may show the joystick panel.
        Assert.False(levelManager.joysticks.activeSelf);
    }

    [Fact]
    public void RevertedLayoutIsSavedAndComesBackWithoutMirroringTwice()
    {
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 1);
        levelManager.ChangeControllOption();
        levelManager.RevertedControll();
        // A second call must still leave the offset at 100, so repeated calls must not flip the
        // layout back.
        levelManager.RevertedControll();
        levelManager.BackToOptionsMenu();

        Assert.Equal(100, levelManager.rightLeftJoystick.JoystickPositionOffset.x);

        // The reload reads the layout saved while leaving the options menu; the
        // lower-left/lower-right anchors, the ±100 offsets and the "reverted" sprite must all come
        // back.
        levelManager = Play(GamePlayType.campaign, Dificulty.easy, 1);

        Assert.Equal(EasyJoystick.JoystickAnchor.LowerLeft, levelManager.rightLeftJoystick.JoyAnchor);
        Assert.Equal(EasyJoystick.JoystickAnchor.LowerRight, levelManager.upDownJoystick.JoyAnchor);
        Assert.Equal(100, levelManager.rightLeftJoystick.JoystickPositionOffset.x);
        Assert.Equal(-100, levelManager.upDownJoystick.JoystickPositionOffset.x);
        Assert.Equal("reverted", levelManager.revertedJoystick.GetComponent<UIButton>().normalSprite);
    }

    [Fact]
    public void EnabledRecordingClickKeepsTheTogglesAlikeAndStopsWithTheStars()
    {
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 1);
        // Two stars are stored so the stop step can report them as recording metadata.
        LevelUnlocker.instance.SetLevelStars(1, 2, Dificulty.easy);

        levelManager.t1.value = true;
        levelManager.EnabledRecordingClick();
        Assert.True(levelManager.t2.value);
        levelManager.PauseGame();
        // Pausing and resuming once starts the recording that t1 switched on.
        levelManager.PauseGame();
        Assert.True(Everyplay.IsRecording());

        levelManager.t2.value = false;
        // Clearing t2 and calling the second handler must clear t1 too and stop recording; output
        // is captured because the stars metadata is written to the console.
        string output = CaptureOutput(levelManager.EnabledRecordingClick2);

        Assert.False(levelManager.t1.value);
        Assert.False(Everyplay.IsRecording());
        Assert.Contains("metadata stars = 2", output);
    }

    // Choices and progress

    [Fact]
    public void StarsNeverGoDown()
    {
        Play(GamePlayType.campaign, Dificulty.easy, 1);
        // Three stars are preset so that finishing with only 60 hp cannot lower the stored count,
        // and all end-level star objects must still show.
        LevelUnlocker.instance.SetLevelStars(1, 3, Dificulty.easy);

        FinishLevel(60);

        Assert.Equal(3, LevelUnlocker.instance.GetLevelStars(1, Dificulty.easy));
        Assert.All(EndLevelStars.instance.stars, star => Assert.True(star.activeSelf));
    }

    [Fact]
    public void BonusGemIsPaidOncePerLevelAndDifficulty()
    {
        Play(GamePlayType.campaign, Dificulty.medium, 2);
        FinishLevel(100);
        Assert.Equal(1, PlayerPrefs.GetInt("gems"));
        Assert.Equal("1", LevelManager.instance.currentCurrencyLabel.text);

        Play(GamePlayType.campaign, Dificulty.medium, 2);
        // Replaying medium level 2 pays nothing more; the same level on hard pays a second gem.
        FinishLevel(100);
        Assert.Equal(1, PlayerPrefs.GetInt("gems"));

        Play(GamePlayType.campaign, Dificulty.hard, 2);
        FinishLevel(100);
        Assert.Equal(2, PlayerPrefs.GetInt("gems"));
    }

    [Theory]
    [InlineData(GameVersion.free, Dificulty.medium, 4, 4, true)]
    [InlineData(GameVersion.free, Dificulty.hard, 5, 5, true)]
    [InlineData(GameVersion.free, Dificulty.easy, 4, 3, false)]
    [InlineData(GameVersion.full, Dificulty.easy, 6, 6, false)]
    [InlineData(GameVersion.full, Dificulty.easy, 2, 3, false)]
    public void CheckpointsRecordTheLevelReached(GameVersion version, Dificulty dificulty, int level, int reached, bool flag)
    {
        // A saved checkpoint of 3 is seeded. Traced through the rows: free medium 4 saves 4 with
        // the flag, but free easy 4 keeps 3 without it; full easy 6 saves 6 without the flag; full
        // easy 2 keeps 3, so a lower level does not overwrite it.
        PlayerPrefs.SetInt("level_" + dificulty, 3);

        LevelManager levelManager = Play(GamePlayType.campaign, dificulty, level, version);

        Assert.Equal(reached, PlayerPrefs.GetInt("level_" + dificulty));
        Assert.Equal(flag, levelManager.checkPointFlag.activeSelf);
    }

    [Fact]
    public void RetryCostsAGemAndWithoutOneOffersAnAd()
    {
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 3);
        // One gem and a hit for 100 hp lead to game over; TryAgain then spends the gem and loads
        // scene 1, so no LevelManager exists until BuildScene runs.
        levelManager.gemManager.ModifyGemValue(1);
        PlayerStats.instance.HpChanged(100);
        levelManager.TryAgain();

        Assert.True(LevelManager.instance == null);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("gems"));

        // Building the loaded scene restores level 3; with no gems left, the next retry hides the
        // try-again button and shows the ad button.
        Program.BuildScene();
        levelManager = LevelManager.instance;
        Assert.Equal(3, levelManager.CurrentLevel);
        PlayerStats.instance.HpChanged(100);
        levelManager.TryAgain();

        Assert.False(levelManager.gameOverCampaign.activeSelf);
        Assert.False(levelManager.tryAgainButton.activeSelf);
        Assert.True(levelManager.watchAdButton.activeSelf);
    }

    [Fact]
    public void HighScoreEntersTheTableOnlyWhenItBeatsItsLowestEntry()
    {
        LevelManager levelManager = Play(GamePlayType.survival, Dificulty.easy, 1);
        // Fills the table with ten entries in "name/score" form, "p/100" up to "p/1000", so 100 is
        // the lowest.
        for (int i = 1; i <= 10; i++)
        {
            HighScoresManager.instance.WriteHighScore("p/" + i * 100);
        }

        // A score equal to the lowest entry is not enough: the plain game-over panel shows, but
        // not the high-score one.
        PlayerStats.score = 100;
        PlayerStats.instance.HpChanged(100);
        Assert.True(levelManager.gameOverPanel.activeSelf);
        Assert.False(levelManager.gameOver.activeSelf);

        levelManager = Play(GamePlayType.survival, Dificulty.easy, 1);
        // 150 beats 100; after saving, scene 0 loads and 150 becomes the lowest entry, so only a
        // score above it counts as new.
        PlayerStats.score = 150;
        PlayerStats.instance.HpChanged(100);
        Assert.True(levelManager.gameOver.activeSelf);
        levelManager.GameFinishedWithHighScore();

        Assert.Equal(0, Application.loadedLevel);
        Assert.False(HighScoresManager.instance.IsNewHighScore(150));
        Assert.True(HighScoresManager.instance.IsNewHighScore(151));
    }

    // The player

    [Fact]
    public void BuyHpRefillsHpForFiveHundredScore()
    {
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 1);
        // At full hp, buying leaves the 600 score untouched; at 50 hp, 499 is refused, and 600
        // refills to 100 hp and leaves 100 score.
        PlayerStats.score = 600;
        levelManager.BuyHp();
        Assert.Equal(600, PlayerStats.score);

        PlayerStats.instance.currentHp = 50;
        PlayerStats.score = 499;
        levelManager.BuyHp();
        Assert.Equal(50, PlayerStats.instance.currentHp);

        PlayerStats.score = 600;
        levelManager.BuyHp();
        Assert.Equal(100, PlayerStats.instance.currentHp);
        Assert.Equal(100, PlayerStats.score);
    }

    [Theory]
    [InlineData(GamePlayType.campaign, GameVersion.free, "gameOverCampaign")]
    [InlineData(GamePlayType.campaign, GameVersion.full, "gameOverCampaign2")]
    [InlineData(GamePlayType.survival, GameVersion.free, "gameOverPanel")]
    public void EnemyShotThatEmptiesHpShowsTheGameOverPanelOfTheMode(GamePlayType type, GameVersion version, string panel)
    {
        LevelManager levelManager = Play(type, Dificulty.easy, 1, version);
        // Waits until an enemy shot exists; First throws if none has been fired yet.
        Program.Wait(320);
        GameObject shot = levelManager.registeredObjects.First(o => o.GetComponent<ProjectileStats>() != null);
        PlayerStats.instance.currentHp = 10;
        PlayerStats.instance.HpChanged(0);

        // Fakes the hit by sending OnTriggerEnter with the player's BoxCollider; the shot must
        // take the last 10 hp, leave registeredObjects and stop time.
        shot.SendMessage("OnTriggerEnter", PlayerStats.instance.GetComponent<BoxCollider>());

        Assert.Equal(0, PlayerStats.instance.currentHp);
        Assert.DoesNotContain(shot, levelManager.registeredObjects);
        Assert.Equal(0, Time.timeScale);
        // The panel is read by field name through reflection; GetField finds only public fields
        // and returns null for a wrong name, which throws here.
        Assert.True(((GameObject)typeof(LevelManager).GetField(panel).GetValue(levelManager)).activeSelf);
    }

    [Fact]
    public void DualSticksMoveThePlayerUntilThePause()
    {
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 1);
        levelManager.ChangeControll();
        // Full right and full down input is expected to move the player to (4, -4) within three
        // decimals after the wait, and not at all while paused.
        levelManager.rightLeftJoystick.input = new Vector2(1, 0);
        levelManager.upDownJoystick.input = new Vector2(0, -1);

        Program.Wait(60);
        Vector3 moved = PlayerStats.instance.transform.position;
        Assert.Equal(4, moved.x, 3);
        Assert.Equal(-4, moved.y, 3);

        levelManager.PauseGame();
        Program.Wait(60);
        Assert.Equal(moved, PlayerStats.instance.transform.position);
    }

    // Enemies and waves

    [Fact]
    public void CampaignLevelEndsOnceItsLastWaveIsShotDownAndClearsTheShots()
    {
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 1);
        Program.Wait(130);
        // Shooting the first ships down does not end the level while wave patterns remain to
        // spawn.
        ShootShipsDown();
        Assert.False(levelManager.nextLevelCampaignPanel.activeSelf);

        // By now every pattern has spawned and at least one enemy shot is in flight; the final
        // shoot-down must end the level and clear those shots from registeredObjects too.
        Program.Wait(600);
        Assert.Empty(ShipManager.instance.levelPatternInts);
        Assert.Contains(levelManager.registeredObjects, o => o.GetComponent<ProjectileStats>() != null);

        ShootShipsDown();

        Assert.True(levelManager.nextLevelCampaignPanel.activeSelf);
        Assert.Equal("LEVEL 1 FINISHED!", levelManager.nextLevelCampaignLabel.text);
        Assert.Empty(levelManager.registeredObjects);
        Assert.InRange(PlayerStats.score, 9 * 10, 9 * 50);
    }

    [Fact]
    public void NextLevelRefillsHpAndRaisesTheSpeedsByTheDifficultysStep()
    {
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.medium, 1);
        // Finishing medium level 1 with 70 hp and going on refills hp to 100 and raises ship and
        // projectile speeds by 0.2, the medium step.
        FinishLevel(70);

        levelManager.NextLevel();

        Assert.Equal(100, PlayerStats.instance.currentHp);
        Assert.Equal("Level: 2", levelManager.currentLevelLabel.text);
        Assert.False(levelManager.nextLevelCampaignPanel.activeSelf);
        Assert.Equal(4, ShipManager.instance.levelPatternInts.Count);
        Assert.Equal(ShipManager.shipStartSpeed + 0.2f, GreenShip.speed, 4);
        Assert.Equal(ShipManager.projectileStartSpeed + 0.2f, YellowProjectile.movementSpeed, 4);
    }

    [Fact]
    public void Level29FinishesTheCampaignAndPaysTheDifficultysGems()
    {
        // Clearing hard level 29 shows the game-finished panel instead of next-level, pays 10
        // gems, sets the "survival" key to 1 and stops time.
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.hard, 29);
        FinishLevel(100);

        Assert.True(levelManager.gameFinished.activeSelf);
        Assert.False(levelManager.nextLevelCampaignPanel.activeSelf);
        Assert.Equal(10, PlayerPrefs.GetInt("gems"));
        Assert.Equal(1, PlayerPrefs.GetInt("survival"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SurvivalQueuesTheNextLevelWhileOneWaveIsToCome()
    {
        LevelManager levelManager = Play(GamePlayType.survival, Dificulty.easy, 1);
        // After the wait, one wave pattern is still to come; killing a ship then must queue level
        // 2's 4 patterns behind it, giving 5.
        Program.Wait(250);
        Assert.Single(ShipManager.instance.levelPatternInts);

        levelManager.registeredObjects[0].transform.GetChild(0).GetComponent<ShipStats>().Die();

        Assert.Equal(2, levelManager.CurrentLevel);
        Assert.Equal(1 + 4, ShipManager.instance.levelPatternInts.Count);
    }

    [Fact]
    public void SurvivalLevelShotDownAfterItsLastWaveLetsThePlayerMoveOn()
    {
        Play(GamePlayType.survival, Dificulty.easy, 1);
        FinishLevel(100);

        // In survival, shooting down the last wave leaves the player free to move.
        Assert.True(PlayerStats.instance.canMove);
    }

    [Fact]
    public void StartFromLevelFiveOnHardGivesTheSpeedsOfFourLevelUps()
    {
        // Starting at hard level 9 first checks that level 5's speeds are set fresh, not added to
        // level 9's; +1 over four level-ups means 0.25 per level, and the player speed is expected
        // at 4.4.
        Play(GamePlayType.campaign, Dificulty.hard, 9);
        Play(GamePlayType.campaign, Dificulty.hard, 5);

        Assert.All(new[] { BlueShip.speed, GreenShip.speed, BrownShip.speed, PurpleShip.speed, YellowShip.speed }, speed => Assert.Equal(ShipManager.shipStartSpeed + 1, speed, 4));
        Assert.All(new[] { BlueProjectile.movementSpeed, PurpleProjectile.movementSpeed, YellowProjectile.movementSpeed }, speed => Assert.Equal(ShipManager.projectileStartSpeed + 1, speed, 4));
        Assert.Equal(4.4f, PlayerStats.instance.speed, 4);
        Assert.Equal(5, ShipManager.instance.testCurrentLevel);
    }

    // Sound and theme

    [Fact]
    public void VolumesSavedInTheOptionsComeBackWhenTheSceneLoads()
    {
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 1);
        // Music starts at full volume; leaving the options menu saves the new volumes so the next
        // scene loads 0.3 and 0.6.
        Assert.Equal(1, AudioManager.instance.musicVolume);
        AudioManager.instance.musicVolume = 0.3f;
        AudioManager.instance.effectsVolume = 0.6f;
        levelManager.BackToOptionsMenu();

        Play(GamePlayType.campaign, Dificulty.easy, 1);

        Assert.Equal(0.3f, AudioManager.instance.musicVolume);
        Assert.Equal(0.6f, AudioManager.instance.effectsVolume);
    }

    [Fact]
    public void ChangeThemeSwitchesTheThemeAndItsMusic()
    {
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 1);

        // ChangeTheme toggles between the two themes, switching the music clip to match.
        levelManager.ChangeTheme();
        Assert.Equal(LevelManager.Theme.theme2, levelManager.gameTheme);
        Assert.Equal("theme2", AudioManager.instance.music.clip.name);

        levelManager.ChangeTheme();
        Assert.Equal("theme1", AudioManager.instance.music.clip.name);
    }

    // A retry

    [Fact]
    public void RetryAfterGameOverRestartsTheLevelAndTheNextWaveSpawns()
    {
        // The full version shows gameOverCampaign2 on game over; TryAgain with BuildScene must
        // restart level 4, and after the wait 5 patterns remain and 3 objects are registered.
        LevelManager levelManager = Play(GamePlayType.campaign, Dificulty.easy, 4, GameVersion.full);
        PlayerStats.instance.HpChanged(100);
        Assert.True(levelManager.gameOverCampaign2.activeSelf);

        levelManager.TryAgain();
        Program.BuildScene();
        Program.Wait(130);

        Assert.Equal(4, LevelManager.instance.CurrentLevel);
        Assert.Equal(5, ShipManager.instance.levelPatternInts.Count);
        Assert.Equal(3, LevelManager.instance.registeredObjects.Count);
    }
}
