/*
 * Three pick-up kinds numbered 0 to 2, with Primary as the default value.
 */
using AnarchyEngine.Core.ObjectModel;

namespace Nebulon.GameScreens
{
    public enum enPickUpType
    {
        Primary,
        Secondary,
        EnergyBar
    }
}
