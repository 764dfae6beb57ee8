/*
 * One ManualStrength table row, holding only its level as an EInt; rows are keyed by that level,
 * and FireManualItem shows it after the UI_LV text. A new save's manual fire level starts at 1, so
 * FireManualItem's lookup needs a Level 1 row.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// One manual fire strength row keyed by level.
	/// </summary>
	public class TDManualStrength    
	{
		///-----------------------------------------------------
		///Field
		private EInt		 m_Level = (EInt)0;
		
		///-----------------------------------------------------
		public void Reset()
		{
		}
		
		///-----------------------------------------------------
		public int level 
		{
			get
			{
				return m_Level;
			}                           
		}
		public void ReadRow (DataStreamReader dataR, int [] filedIndex) 
		{
			int field = -1; 
			while((field = dataR .MoreFieldOnRow() )!= -1)
			{
				// Only slot 0, Level, is stored; any other slot falls to default.
				switch (filedIndex[field])
				{
				case 0:
					m_Level =  dataR.ReadInt();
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
			Dictionary<string, int> indexHeader = new Dictionary<string, int>(1);
			indexHeader.Add( "Level", 0 );
			return indexHeader;
		}
	}
}
