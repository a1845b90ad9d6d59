/// <summary>
/// The effect a projectile carries, handed to it with the effect's object (CSBullet2.SetEffectData).
/// </summary>
public struct Effect_Data
{
}
