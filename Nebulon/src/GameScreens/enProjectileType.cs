/*
 * Four projectile kinds numbered 0 to 3, with Shot as the zero default.
 */
namespace Nebulon.GameScreens
{
    public enum enProjectileType
    {
        Shot,
        Spread,
        Laser,
        Missile
    }
}
