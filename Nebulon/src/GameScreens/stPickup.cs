/*
 * Holds a pickup's position, angle, type and remaining life, which the constructor starts at 1.0
 * with angle zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using AnarchyEngine.Core.Helpers;

namespace Nebulon.GameScreens
{
    public struct stPickup
    {
        public Vector2 pos;
        public float angle;

        public float life;

        public enPickUpType pickUpType;

        public stPickup(Vector2 pos, enPickUpType pickUpType)
        {
            this.pos = pos;
            this.pickUpType = pickUpType;

            angle = 0;

            life = 1.0f;
        }
    }
}
