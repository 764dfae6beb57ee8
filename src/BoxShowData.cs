/*
 * Box display data; InitBoxData does nothing but flag it dirty.
 */
using Qarth;

namespace SydaTia.Game
{
    public class BoxShowData : DataDirtyHandler
    {
        public void InitBoxData()
        {
            SetDataDirty();
        }
    }
}
