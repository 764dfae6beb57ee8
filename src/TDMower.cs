/*
 * Holds one row of the Mower table. ReadRow fills five private fields from a DataStreamReader, and
 * GetFieldHeadIndex supplies the map from header name to code that the table uses to build the
 * column index. Read-only properties expose the values.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public class TDMower    
	{
		///-----------------------------------------------------
		///Field
		private EInt		 m_Id = (EInt)0;
		private EInt		 m_UnlockCost = (EInt)0;
		private string		 m_UnlockInit;
		private string		 m_Texid;
		private string		 m_Iconid;
		
		///-----------------------------------------------------
		public void Reset()
		{
		}
		
		///-----------------------------------------------------
		public int id 
		{
			get
			{
				// EInt converts to and from int implicitly; both these getters and ReadRow rely on
				// that.
				return m_Id;
			}                           
		}
		
		///-----------------------------------------------------
		public int unlockCost 
		{
			get
			{
				return m_UnlockCost;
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
		
		public string texid 
		{
			get
			{
				return m_Texid;
			}                           
		}
		
		public string iconid 
		{
			get
			{
				return m_Iconid;
			}                           
		}
		public void ReadRow (DataStreamReader dataR, int [] filedIndex) 
		{
			int field = -1; 
			// MoreFieldOnRow returns -1 once the row has no more fields, which ends the loop.
			while((field = dataR .MoreFieldOnRow() )!= -1)
			{
				// filedIndex turns the reader's column position into a code from
				// GetFieldHeadIndex. A code that matches no case changes nothing, and a column
				// that never appears leaves its field at 0 or null.
				switch (filedIndex[field])
				{
				case 0:
					m_Id =  dataR.ReadInt();
					break;
				case 1:
					m_UnlockCost =  dataR.ReadInt();
					break;
				case 2:
					m_UnlockInit =  dataR.ReadString();
					break;
				case 3:
					m_Texid =  dataR.ReadString();
					break;
				case 4:
					m_Iconid =  dataR.ReadString();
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
			// Codes 0 to 4 here must match the cases in ReadRow.
			Dictionary<string, int> indexHeader = new Dictionary<string, int>(5);
			indexHeader.Add( "Id", 0 );
			indexHeader.Add( "UnlockCost", 1 );
			indexHeader.Add( "UnlockInit", 2 );
			indexHeader.Add( "Texid", 3 );
			indexHeader.Add( "Iconid", 4 );
			return indexHeader;
		}
	}
}
