/*
 * Holds a weapon's power level, the reset value for its fire time-out, and the projectile type it
 * fires.
 */
using Microsoft.Xna.Framework;

namespace Nebulon.GameScreens
{
    public struct stWeapon
    {
        public int power;
        public float fireTimeOutReset;
        public enProjectileType projectileType;

        public stWeapon(int power, float fireTimeOutReset, enProjectileType projectileType)
        {
            this.power = power;
            this.fireTimeOutReset = fireTimeOutReset;
            this.projectileType = projectileType;
        }
    }
}
