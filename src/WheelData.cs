/*
 * Declares no members, so all of its behaviour comes from DataDirtyHandler.
 */
using Qarth;

namespace SydaTia.Game
{
    public class WheelData : DataDirtyHandler
    {
    }
}
