/*
 * Defines the combat ranks, numbered implicitly from Cadet at 0 up to Nebulon_Addict at 17.
 */
namespace Nebulon.GameScreens
{
    public enum enCombatRank
    {
        Cadet, Rookie, Ensign, Pilot, Fighter_Pilot, Lieutenant,
        Lieutenant_Commander, Commander, Wing_Commander, Captain,
        Commodore, Admiral, Top_Gun, Ace, Ace_Of_Aces, Hero, Legendary,
        Nebulon_Addict
    }
}
