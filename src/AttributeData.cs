/*
 * Saved attribute entry holding a row id; each change is flagged to the player save's dirty
 * recorder.
 */
using Qarth;

namespace SydaTia.Game
{
    public class AttributeData : IDataClass
    {
        public int m_id;

        public AttributeData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void SetData(TDAttribute tD)
        {
            m_id = tD.id;
            SetDataDirty();
        }
    }
}
