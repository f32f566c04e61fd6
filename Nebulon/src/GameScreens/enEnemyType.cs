/*
 * Gives each enemy kind an explicit number from 0 to 8.
 */
using AnarchyEngine.Core.ObjectModel;


namespace Nebulon.GameScreens
{
    public enum enEnemyType
    { 
        Egg = 1,
        Drone = 2,
        Stealer = 3,
        Queen = 4,
        King = 5,
        /// <summary>
        /// Although listed among the others, Swarmer holds 0, so default(enEnemyType) is Swarmer.
        /// </summary>
        Swarmer =0,
        Vortex = 6,
        Snake = 7,
        NMEShip = 8
    }
}
