using UnityEngine;

/// <summary>
/// The player's HP, score and movement speed. HP runs from 0 to 100, the scale that the star and
/// bonus rules of LevelManager count on.
/// </summary>
public class PlayerStats : MonoBehaviour
{
    public static PlayerStats instance;

    public static int score;

    public int maxHp = 100;
    public int currentHp;

    public float speed = 4f;
    public float speedStep = 0.1f;

    public bool canMove = true;

    /// <summary>
    /// Points per ShipStats.ShipType; buyHp costs the 500 that LevelManager.BuyHp checks.
    /// </summary>
    private static readonly int[] points = { 10, 20, 30, 40, 50, -500 };

    private void Awake()
    {
        if (PlayerStats.instance == null)
        {
            PlayerStats.instance = this;
        }

        currentHp = maxHp;
        score = 0;
    }

    /// <summary>
    /// HP never goes below 0, and a damage of 0 only refreshes. The game is over when HP runs out.
    /// </summary>
    public void HpChanged(int damage)
    {
        bool alive = currentHp > 0;
        currentHp = System.Math.Max(currentHp - damage, 0);

        if (alive && currentHp == 0)
        {
            LevelManager.instance.GameOver();
        }
    }

    public void ScoreChanged(ShipStats.ShipType type)
    {
        score += points[(int)type];
    }

    public void ResetHp()
    {
        currentHp = maxHp;
    }

    public void StopMovement()
    {
        canMove = false;
    }

    public void ResetMovement()
    {
        canMove = true;
    }

    public void ChangeSpeed()
    {
        speed += speedStep;
    }

    /// <summary>
    /// The survival continue after a game over.
    /// </summary>
    public void Reset()
    {
        ResetHp();
        ResetMovement();
    }
}
