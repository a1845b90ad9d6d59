/// <summary>
/// What a battle action passes along with its messages, e.g. from a projectile to BActionObjectMgr.
/// </summary>
public class BActionParameter
{
    /// <summary>When set, the projectile reports its hit (BAMsg_ProjectileHitted).</summary>
    public bool IsProjectileEventEnable;
}
