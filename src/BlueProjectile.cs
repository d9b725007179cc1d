/// <summary>
/// A falling blue enemy shot; every blue shot shares one static speed.
/// </summary>
public class BlueProjectile : EnemyProjectile
{
    public static float movementSpeed = ShipManager.projectileStartSpeed;

    protected override float MovementSpeed
    {
        get { return movementSpeed; }
    }
}
