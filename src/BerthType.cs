/*
 * Three berth positions: center, top and bottom.
 */
namespace SydaTia.Game
{
    public enum BerthType
    {
        Center,
        Top,
        Bottom,
    }
}
