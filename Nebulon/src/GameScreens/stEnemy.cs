/*
 * Describes one enemy: its active flag, velocity, type, a scene object holding position and angle,
 * a glow offset, hit points, a second angle, a tail of points, spin speed and a life timer. The
 * constructor places the object at the given position and angle. It then sets hit points, and for
 * some types the movement, from the enemy type.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Helpers;
using Random = AnarchyEngine.Core.Helpers.Random;
#region << XNA Framework >>
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion 

namespace Nebulon.GameScreens
{
    public struct stEnemy
    {
        public bool active;

        public Vector2 velocity;

        public enEnemyType enemyType;
        public clsObject2D object2D;

        public float glowOffSet;

        public float hitPoints;

        public float secondAngle;

        public List<Vector2> tail;

        public float spinSpeed;

        public float lifeTimer;

        /// <summary>
        /// A struct constructor must assign every field, which is why each case of the switch,
        /// including the default, sets hitPoints.
        /// </summary>
        public stEnemy(Vector2 startPos, float startAngle, Vector2 startVelocity, enEnemyType enemyType)
        {
            active = true;
            velocity = startVelocity;
            // This is stored before the switch because the switch reads this.enemyType.
            this.enemyType = enemyType;

            object2D = new clsObject2D();

            object2D.Position = startPos;
            object2D.Angle = startAngle;

            // The random glow offset gives each enemy a different glow value, between 0 and 50
            // times RandomFloat's range.
            glowOffSet = Random.RandomFloat() * 50;
            secondAngle = 0;
            // The tail list is a reference type, so copies of this struct share one tail list.
            tail = new List<Vector2>();
            spinSpeed = 0;

            lifeTimer = 0;

            switch (this.enemyType)
            {
                case enEnemyType.Egg:
                    {
                        hitPoints = 2;
                        break;
                    }
                case enEnemyType.Drone:
                    {
                        hitPoints = 3;
                        break;
                    }
                case enEnemyType.Stealer:
                    {
                        hitPoints = 5;
                        break;
                    }
                case enEnemyType.Queen:
                    {
                        hitPoints = 10;
                        break;
                    }
                case enEnemyType.King:
                    {
                        hitPoints = 50;
                        break;
                    }
                case enEnemyType.Swarmer:
                    {
                        hitPoints = 1;

                        // The passed velocity is discarded: RandomFloat() * 2 - 1 maps a 0-to-1
                        // value to the range -1 to 1 on each axis.
                        velocity.X = Random.RandomFloat() * 2.0f - 1;
                        velocity.Y = Random.RandomFloat() * 2.0f - 1;

                        break;
                    }
                case enEnemyType.Snake:
                    {
                        hitPoints = 2;

                        // A snake starts still, whatever velocity was passed in.
                        velocity = Vector2.Zero;

                        for (int i = 0; i < 30; i++)//Make the Tail 30 links long
                        {
                            // All 30 links start stacked on the spawn point.
                            tail.Add(object2D.Position);
                        }

                        break;
                    }
                case enEnemyType.NMEShip:
                    {
                        hitPoints = 10;
                        break;
                    }
                default:
                    {
                        // An unlisted enemy type gets zero hit points.
                        hitPoints = 0;
                        break;
                    }
            }

        }
    }
}
