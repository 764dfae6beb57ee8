/*
 * Saved automatic-fire unlock flag; FireAutomaticItem hides its lock image when it is set.
 */
using Qarth;

namespace SydaTia.Game
{
    public class FireAutomaticData : DataDirtyHandler
    {
        public bool IsUnlock;
    }
}
