/*
 * Holds one row of the Value table, which TDValueTable keys by level. ReadRow fills level and
 * ground as ints and value, cost and dsc as strings. GetFieldHeadIndex maps header names to the
 * codes ReadRow switches on.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public class TDValue    
	{
		///-----------------------------------------------------
		///Field
		private EInt		 m_Level = (EInt)0;
		private string		 m_Value;
		private EInt		 m_Ground = (EInt)0;
		private string		 m_Cost;
		private string		 m_Dsc;
		
		///-----------------------------------------------------
		public void Reset()
		{
		}
		
		///-----------------------------------------------------
		public int level 
		{
			get
			{
				// EInt converts implicitly to and from int, which these getters and ReadRow need.
				return m_Level;
			}                           
		}
		
		///-----------------------------------------------------
		public string value 
		{
			get
			{
				return m_Value;
			}                           
		}
		
		///-----------------------------------------------------
		public int ground 
		{
			get
			{
				return m_Ground;
			}                           
		}
		
		///-----------------------------------------------------
		public string cost 
		{
			get
			{
				return m_Cost;
			}                           
		}
		
		///-----------------------------------------------------
		public string dsc 
		{
			get
			{
				return m_Dsc;
			}                           
		}
		public void ReadRow (DataStreamReader dataR, int [] filedIndex) 
		{
			int field = -1; 
			// MoreFieldOnRow yields -1 at the end of the row, which stops reading.
			while((field = dataR .MoreFieldOnRow() )!= -1)
			{
				// The column's code from filedIndex selects the field. An unmatched code sets
				// nothing, and a column that never appears leaves its field at 0 or null.
				switch (filedIndex[field])
				{
				case 0:
					m_Level =  dataR.ReadInt();
					break;
				case 1:
					m_Value =  dataR.ReadString();
					break;
				case 2:
					m_Ground =  dataR.ReadInt();
					break;
				case 3:
					m_Cost =  dataR.ReadString();
					break;
				case 4:
					m_Dsc =  dataR.ReadString();
					break;
					default:
				break;
				}
			}
		}

		///-------------------------------------------------
		///获取每个字段的表头索引
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			// Codes 0 to 4 must match the cases in ReadRow.
			Dictionary<string, int> indexHeader = new Dictionary<string, int>(5);
			indexHeader.Add( "Level", 0 );
			indexHeader.Add( "Value", 1 );
			indexHeader.Add( "Ground", 2 );
			indexHeader.Add( "Cost", 3 );
			indexHeader.Add( "Dsc", 4 );
			return indexHeader;
		}
	}
}
