/*
 * Saved manual fire level, starting at 1; FireManualItem uses it as the ManualStrength table key.
 */
using Qarth;

namespace SydaTia.Game
{
    public class FireManualData : DataDirtyHandler
    {
        public int level = 1;
    }
}
