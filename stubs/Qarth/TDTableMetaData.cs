// Replacement for the Qarth framework's TDTableMetaData, written from the game's calls.
using System;
using System.IO;

namespace Qarth
{
    /// <summary>A table's name and parser; Load reads Resources/Config/name.txt and parses it.</summary>
    public class TDTableMetaData
    {
        public readonly string name;
        private readonly Action<byte[]> m_Parse;

        public TDTableMetaData(Action<byte[]> parse, string name)
        {
            m_Parse = parse;
            this.name = name;
        }

        public string filePath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources", "Config", name + ".txt"); }
        }

        public void Load()
        {
            if (!File.Exists(filePath))
            {
                Log.e("Table file not found: " + filePath);
                return;
            }
            m_Parse(File.ReadAllBytes(filePath));
        }
    }

    public static class TableLoader
    {
        public static void Load(params TDTableMetaData[] tables)
        {
            foreach (TDTableMetaData table in tables)
            {
                table.Load();
            }
        }
    }
}
