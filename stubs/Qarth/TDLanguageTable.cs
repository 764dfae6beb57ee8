// Replacement for the Qarth framework's TDLanguageTable, written from the game's calls.
using System.Collections.Generic;

namespace Qarth
{
    /// <summary>Texts by key from Resources/Config/Language.txt (columns Id, Text), read on first use.</summary>
    public static class TDLanguageTable
    {
        private static Dictionary<string, string> m_Texts;

        /// <summary>The text for key, or the key itself when the table has none.</summary>
        public static string Get(string key)
        {
            if (m_Texts == null)
            {
                m_Texts = new Dictionary<string, string>();
                new TDTableMetaData(Parse, "Language").Load();
            }
            string text;
            if (key != null && m_Texts.TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }

        private static void Parse(byte[] fileData)
        {
            DataStreamReader reader = new DataStreamReader(fileData);
            int[] fieldIndex = reader.GetFieldIndex(new Dictionary<string, int> { { "Id", 0 }, { "Text", 1 } });
            for (int i = 0; i < reader.GetRowCount(); i++)
            {
                string id = null;
                string text = null;
                int field;
                while ((field = reader.MoreFieldOnRow()) != -1)
                {
                    if (fieldIndex[field] == 0)
                    {
                        id = reader.ReadString();
                    }
                    else if (fieldIndex[field] == 1)
                    {
                        text = reader.ReadString();
                    }
                }
                if (!string.IsNullOrEmpty(id) && !m_Texts.ContainsKey(id))
                {
                    m_Texts.Add(id, text ?? "");
                }
            }
        }
    }
}
