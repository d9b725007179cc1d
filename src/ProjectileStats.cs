using UnityEngine;

/// <summary>
/// An enemy shot: it hurts the player it hits.
/// </summary>
public class ProjectileStats : MonoBehaviour
{
    public int damage = 10;

    public void Die()
    {
        LevelManager.instance.UnregisterObject(gameObject);
        Destroy(gameObject);
    }

    /// <summary>
    /// Called by the engine on a hit.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PlayerStats>() != null)
        {
            PlayerStats.instance.HpChanged(damage);
            Die();
        }
    }
}
