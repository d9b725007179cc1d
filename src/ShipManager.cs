using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes the waves of enemy ships: levelPatternInts holds the waves still to come, each a ship
/// kind, and every few seconds of play the first one flies in as three ships across the screen.
/// </summary>
public class ShipManager : MonoBehaviour
{
    public const float shipStartSpeed = 2f;
    public const float projectileStartSpeed = 3f;

    public static ShipManager instance;

    public List<int> levelPatternInts;
    public int testCurrentLevel;

    public float waveInterval = 2f;

    private float waveTimer;

    private static readonly System.Type[] shipKinds = { typeof(BlueShip), typeof(GreenShip), typeof(BrownShip), typeof(PurpleShip), typeof(YellowShip) };

    /// <summary>
    /// LevelManager.Start calls in before the other Starts run, so this is set up here.
    /// </summary>
    private void Awake()
    {
        if (ShipManager.instance == null)
        {
            ShipManager.instance = this;
        }

        levelPatternInts = new List<int>();
        testCurrentLevel = 1;
    }

    /// <summary>
    /// The speeds are static, so they are set back and raised once for each level before this one.
    /// </summary>
    public void StartFromLevel(int level)
    {
        ResetShips();

        for (int i = 1; i < level; i++)
        {
            LevelManager.instance.IncreaseSpeed();
        }

        testCurrentLevel = level;
        GenerateLevel(level);
    }

    /// <summary>
    /// Adds the level's waves behind those still queued: two more than the level number.
    /// </summary>
    public void GenerateLevel(int level)
    {
        for (int i = 0; i < level + 2; i++)
        {
            levelPatternInts.Add(UnityEngine.Random.Range(0, shipKinds.Length));
        }
    }

    public void ResetShips()
    {
        BlueShip.speed = shipStartSpeed;
        GreenShip.speed = shipStartSpeed;
        BrownShip.speed = shipStartSpeed;
        PurpleShip.speed = shipStartSpeed;
        YellowShip.speed = shipStartSpeed;

        BlueProjectile.movementSpeed = projectileStartSpeed;
        PurpleProjectile.movementSpeed = projectileStartSpeed;
        YellowProjectile.movementSpeed = projectileStartSpeed;
    }

    private void Update()
    {
        if (levelPatternInts.Count > 0)
        {
            waveTimer += Time.deltaTime;
            if (waveTimer >= waveInterval)
            {
                waveTimer = 0;
                int kind = levelPatternInts[0];
                levelPatternInts.RemoveAt(0);
                SpawnWave(kind);
            }
        }
    }

    /// <summary>
    /// A ship holds its kind's class, with ShipStats on child 0.
    /// </summary>
    private void SpawnWave(int kind)
    {
        Debug.Log("wave of " + shipKinds[kind].Name + "s");
        for (int i = 0; i < 3; i++)
        {
            GameObject ship = new GameObject(shipKinds[kind].Name);
            new GameObject("body").AddComponent<ShipStats>().transform.SetParent(ship.transform);
            IShip shipControl = (IShip)ship.AddComponent(shipKinds[kind]);

            LevelManager.instance.RegisterObject(ship);

            shipControl.SetStats();
            shipControl.SetShootingPoint();
            shipControl.SetPosition(-3 + 3 * i, 4);
            shipControl.StartPositioning();
            shipControl.StartShooting();
        }
    }
}
