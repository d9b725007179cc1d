using UnityEngine;

/// <summary>
/// What the three kinds of enemy shot share: each falls at its kind's speed and dies once it leaves
/// the bottom of the screen.
/// </summary>
public abstract class EnemyProjectile : MonoBehaviour
{
    public const float bottomOfScreen = -6f;

    protected abstract float MovementSpeed { get; }

    protected void Update()
    {
        Vector3 position = transform.position;
        position.y -= MovementSpeed * Time.deltaTime;
        transform.position = position;

        if (position.y < bottomOfScreen)
        {
            GetComponent<ProjectileStats>().Die();
        }
    }
}
