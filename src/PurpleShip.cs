/// <summary>
/// A purple enemy ship that fires PurpleProjectile shots; every purple ship shares one static
/// speed.
/// </summary>
public class PurpleShip : EnemyShip
{
    public static float speed = ShipManager.shipStartSpeed;

    protected override float Speed
    {
        get { return speed; }
    }

    protected override ShipStats.ShipType Type
    {
        get { return ShipStats.ShipType.purple; }
    }

    protected override void Shoot()
    {
        Fire<PurpleProjectile>();
    }
}
