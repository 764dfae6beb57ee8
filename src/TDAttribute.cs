/*
 * One Attribute table row, holding only its integer id as an EInt. TDAttributeTable.Parse builds
 * one per row, fills it through ReadRow with the column map from GetFieldHeadIndex, and keys it by
 * id; AttributeData copies that id.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// One attribute row.
	/// </summary>
	public class TDAttribute    
	{
		///-----------------------------------------------------
		///Field
		private EInt		 m_Id = (EInt)0;
		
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
		public void ReadRow (DataStreamReader dataR, int [] filedIndex) 
		{
			int field = -1; 
			while((field = dataR .MoreFieldOnRow() )!= -1)
			{
				// The slot comes from the header map: slot 0 is Id, and any other slot falls to
				// default and is not stored.
				switch (filedIndex[field])
				{
				case 0:
					m_Id =  dataR.ReadInt();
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
			indexHeader.Add( "Id", 0 );
			return indexHeader;
		}
	}
}
