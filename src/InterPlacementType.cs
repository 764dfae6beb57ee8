/*
 * Interstitial placements; PlayInterVideo prefixes the name with "Inter_" when showing one.
 */
namespace SydaTia.Game
{
    public enum InterPlacementType
    {
        Box,
    }
}
