/*
 * Describes one shot: its active flag, velocity, type, damage, owner flag, and a new scene object
 * placed at the given position and angle.
 */
using Microsoft.Xna.Framework;

using AnarchyEngine.Core.ObjectModel;

namespace Nebulon.GameScreens
{
    public struct stProjectile
    {
        public bool active;
        public Vector2 velocity;
        public enProjectileType projectileType;
        public float damage;

        public clsObject2D object2D;

        public bool bPlayerOwned;

        public stProjectile(Vector2 startPos, float startAngle, Vector2 startVelocity, enProjectileType projectileType, float damage)
        {
            active = true;
            velocity = startVelocity;
            this.projectileType = projectileType;

            object2D = new clsObject2D();

            object2D.Position = startPos;
            object2D.Angle = startAngle;
            this.damage = damage;

            // The five-argument constructor always marks the shot as player-owned.
            bPlayerOwned = true;
        }

        /// <summary>
        /// The same setup as the other constructor, but the caller chooses the owner, for example
        /// false for a shot fired by an enemy.
        /// </summary>
        public stProjectile(Vector2 startPos, float startAngle, Vector2 startVelocity, enProjectileType projectileType, float damage, bool playerOwned)
        {
            active = true;
            velocity = startVelocity;
            this.projectileType = projectileType;

            object2D = new clsObject2D();

            object2D.Position = startPos;
            object2D.Angle = startAngle;
            this.damage = damage;

            bPlayerOwned = playerOwned;
        }
    }
}
