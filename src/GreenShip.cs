/// <summary>
/// A green enemy ship that fires YellowProjectile shots; every green ship shares one static speed.
/// </summary>
public class GreenShip : EnemyShip
{
    public static float speed = ShipManager.shipStartSpeed;

    protected override float Speed
    {
        get { return speed; }
    }

    protected override ShipStats.ShipType Type
    {
        get { return ShipStats.ShipType.green; }
    }

    protected override void Shoot()
    {
        Fire<YellowProjectile>();
    }
}
