/*
 * Moves a spawned enemy ship straight down from the top of the screen to its place, then fires its
 * kind's shot on a timer; each subclass supplies only the speed, the type and the shot.
 * ShipManager.SpawnWave calls SetStats, SetShootingPoint, SetPosition, StartPositioning and
 * StartShooting in that order. SetPosition must come before StartPositioning, which reads the
 * place. Shooting is switched on at once but waits in Update until positioning ends. The ship and
 * each of its shots are registered with LevelManager, and Die unregisters the ship before
 * destroying it.
 */
using UnityEngine;

/// <summary>
/// What the five enemy ships share: each flies down from above the screen to its place at its
/// kind's speed, then fires its kind's shot every few seconds.
/// </summary>
public abstract class EnemyShip : MonoBehaviour, IShip
{
    public const float topOfScreen = 7f;

    public float shootingInterval = 1.5f;

    private Vector3 place;
    private Vector3 shootingPoint;
    private bool positioning;
    private bool shooting;
    private float shootingTimer;

    protected abstract float Speed { get; }

    protected abstract ShipStats.ShipType Type { get; }

    protected abstract void Shoot();

    public void SetStats()
    {
        // Child 0 must already exist and carry ShipStats; SpawnWave attaches the body before it
        // adds the ship class.
        transform.GetChild(0).GetComponent<ShipStats>().shipType = Type;
    }

    public void SetShootingPoint()
    {
        shootingPoint = new Vector3(0, -0.5f, 0);
    }

    public void SetPosition(float x, float y)
    {
        place = new Vector3(x, y, -10);
    }

    public void StartPositioning()
    {
        transform.position = new Vector3(place.x, topOfScreen, place.z);
        positioning = true;
    }

    public void StartShooting()
    {
        shooting = true;
    }

    public void Die()
    {
        LevelManager.instance.UnregisterObject(gameObject);
        Destroy(gameObject);
    }

    protected void Update()
    {
        if (positioning)
        {
            Vector3 position = transform.position;
            // Max stops the ship exactly on its place. For example, falling from y 7 to y 4 at
            // speed 2 and 1/60 s a frame, it drops 1/30 per frame and arrives after 90 frames.
            position.y = System.Math.Max(position.y - Speed * Time.deltaTime, place.y);
            transform.position = position;
            positioning = position.y > place.y;
        }
        else if (shooting)
        {
            shootingTimer += Time.deltaTime;
            if (shootingTimer >= shootingInterval)
            {
                shootingTimer = 0;
                Shoot();
            }
        }
    }

    /// <summary>
    /// A shot is registered with LevelManager, with a graphic as child 0.
    /// </summary>
    protected void Fire<T>() where T : EnemyProjectile
    {
        GameObject shot = new GameObject(typeof(T).Name);
        shot.transform.position = transform.position + shootingPoint;
        shot.AddComponent<T>();
        shot.AddComponent<ProjectileStats>();
        shot.AddComponent<BoxCollider>();
        new GameObject("graphic").transform.SetParent(shot.transform);

        LevelManager.instance.RegisterObject(shot);
    }
}
