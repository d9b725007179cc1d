using UnityEngine;

/// <summary>
/// Sits on child 0 of an enemy ship, which is how LevelManager tells ships from shots.
/// </summary>
public class ShipStats : MonoBehaviour
{
    public enum ShipType { blue, green, brown, purple, yellow, buyHp }

    public ShipType shipType;

    /// <summary>
    /// The ship is shot down: the player scores, then the ship dies.
    /// </summary>
    public void Die()
    {
        PlayerStats.instance.ScoreChanged(shipType);
        transform.parent.GetComponent<IShip>().Die();
    }
}
