/*
 * Message keys numbered 0 to 11 in declaration order, with none as the zero default.
 */
namespace Nebulon.GameScreens
{
    public enum enMessageText
    { 
        none,
        blaster,
        plasma,
        laser,
        missiles,
        bomb,
        unlocked,
        upgraded,
        life,
        energy,
        shields,
        critical
    }
}
