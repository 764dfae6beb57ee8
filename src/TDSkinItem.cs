/*
 * Holds one SkinItem row, an int id and the UnlockInit text, read column by column in ReadRow
 * during TDSkinItemTable.Parse with the header numbers from GetFieldHeadIndex. The text is
 * returned exactly as read, and nothing here compares it to any value.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// One skin row. UnlockInit is "y" when the skin starts unlocked.
	/// </summary>
	public class TDSkinItem    
	{
		///-----------------------------------------------------
		///Field
		private EInt		 m_Id = (EInt)0;
		/// <summary>
		/// A file without an UnlockInit column leaves this null, and null == "y" is false, so a
		/// check against "y" fails for such rows.
		/// </summary>
		private string		 m_UnlockInit;
		
		///-----------------------------------------------------
		public void Reset()
		{
		}
		
		///-----------------------------------------------------
		public int id 
		{
			get
			{
				return m_Id;
			}                           
		}
		
		///-----------------------------------------------------
		public string unlockInit 
		{
			get
			{
				return m_UnlockInit;
			}                           
		}
		public void ReadRow (DataStreamReader dataR, int [] filedIndex) 
		{
			int field = -1; 
			while((field = dataR .MoreFieldOnRow() )!= -1)
			{
				switch (filedIndex[field])
				{
				case 0:
					m_Id =  dataR.ReadInt();
					break;
				case 1:
					m_UnlockInit =  dataR.ReadString();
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
			indexHeader.Add( "UnlockInit", 1 );
			return indexHeader;
		}
	}
}
