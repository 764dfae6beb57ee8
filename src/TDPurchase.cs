/*
 * Holds one row of the Purchase table, filled by ReadRow while TDPurchaseTable.Parse walks the
 * file. GetFieldHeadIndex gives each header a number, and ReadRow switches on those same numbers
 * through the index array the table builds from them, so the two must change together. The diamond
 * count is stored as EInt and comes back out of its getter as an int.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// One store pack, keyed by its string id: the diamonds it grants.
	/// </summary>
	public class TDPurchase    
	{
		///-----------------------------------------------------
		///Field
		private string		 m_Id;
		private EInt		 m_Diamond = (EInt)0;
		
		///-----------------------------------------------------
		public void Reset()
		{
		}
		
		///-----------------------------------------------------
		public string id 
		{
			get
			{
				return m_Id;
			}                           
		}
		
		///-----------------------------------------------------
		public int diamond 
		{
			get
			{
				return m_Diamond;
			}                           
		}
		public void ReadRow (DataStreamReader dataR, int [] filedIndex) 
		{
			int field = -1; 
			// Reads until MoreFieldOnRow returns -1; a column the file lacks leaves its field at
			// the default, which is null for the id.
			while((field = dataR .MoreFieldOnRow() )!= -1)
			{
				switch (filedIndex[field])
				{
				case 0:
					m_Id =  dataR.ReadString();
					break;
				case 1:
					m_Diamond =  dataR.ReadInt();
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
			Dictionary<string, int> indexHeader = new Dictionary<string, int>(2);
			indexHeader.Add( "Id", 0 );
			indexHeader.Add( "Diamond", 1 );
			return indexHeader;
		}
	}
}
