/// <summary>
/// A brown enemy ship that fires PurpleProjectile shots; every brown ship shares one static speed.
/// </summary>
public class BrownShip : EnemyShip
{
    public static float speed = ShipManager.shipStartSpeed;

    protected override float Speed
    {
        get { return speed; }
    }

    protected override ShipStats.ShipType Type
    {
        get { return ShipStats.ShipType.brown; }
    }

    protected override void Shoot()
    {
        Fire<PurpleProjectile>();
    }
}
