// Replacement for the Qarth framework's DataStreamReader, written from the game's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Qarth
{
    /// <summary>
    /// Reads a table file: UTF-8 text, tab-separated, a header line of column names, then a row a
    /// line (blank lines skipped). Rows are read in order: MoreFieldOnRow steps through the current
    /// row's columns and, past its end, returns -1 and moves on to the next row.
    /// </summary>
    public class DataStreamReader
    {
        private readonly string[] m_Header;
        private readonly List<string[]> m_Rows = new List<string[]>();
        private int m_Row;
        private int m_Column = -1;

        public DataStreamReader(byte[] data)
        {
            string text = Encoding.UTF8.GetString(data);
            foreach (string rawLine in text.Split('\n'))
            {
                string line = rawLine.TrimEnd('\r');
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                if (m_Header == null)
                {
                    m_Header = line.Split('\t');
                }
                else
                {
                    m_Rows.Add(line.Split('\t'));
                }
            }
        }

        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>For each column position, the field number of its name, or -1 when unknown.</summary>
        public int[] GetFieldIndex(Dictionary<string, int> fieldHeadIndex)
        {
            int[] index = new int[m_Header.Length];
            for (int i = 0; i < m_Header.Length; i++)
            {
                int field;
                index[i] = fieldHeadIndex.TryGetValue(m_Header[i].Trim(), out field) ? field : -1;
            }
            return index;
        }

        /// <summary>The next column on the current row, or -1 at its end (the next call starts the next row).</summary>
        public int MoreFieldOnRow()
        {
            if (m_Row >= m_Rows.Count)
            {
                return -1;
            }
            m_Column++;
            if (m_Column < Math.Min(m_Rows[m_Row].Length, m_Header.Length))
            {
                return m_Column;
            }
            m_Column = -1;
            m_Row++;
            return -1;
        }

        /// <summary>The cell of the column last returned as an int; an empty cell is 0.</summary>
        public int ReadInt()
        {
            string cell = ReadString().Trim();
            return cell.Length == 0 ? 0 : int.Parse(cell, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>The cell of the column last returned.</summary>
        public string ReadString()
        {
            return m_Rows[m_Row][m_Column];
        }
    }
}
