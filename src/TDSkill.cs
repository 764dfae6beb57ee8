/*
 * Holds one Skill row, an int id, a cooldown and a name, filled by ReadRow during
 * TDSkillTable.Parse. ReadRow asks the reader for the next field until it gets -1. It maps each
 * field through filedIndex to a number from GetFieldHeadIndex and reads an int or a string by that
 * number. Columns missing from the file leave the int fields at 0 and the name null.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// One skill row: its cooldown in seconds and its name.
	/// </summary>
	public class TDSkill    
	{
		///-----------------------------------------------------
		///Field
		private EInt		 m_Id = (EInt)0;
		private EInt		 m_ColdTime = (EInt)0;
		private string		 m_SkillName;
		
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
		public int coldTime 
		{
			get
			{
				return m_ColdTime;
			}                           
		}
		
		///-----------------------------------------------------
		public string skillName 
		{
			get
			{
				return m_SkillName;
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
					m_ColdTime =  dataR.ReadInt();
					break;
				case 2:
					m_SkillName =  dataR.ReadString();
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
			// Each number must equal a case label in ReadRow, so adding a column means extending
			// both methods together.
			Dictionary<string, int> indexHeader = new Dictionary<string, int>(3);
			indexHeader.Add( "Id", 0 );
			indexHeader.Add( "ColdTime", 1 );
			indexHeader.Add( "SkillName", 2 );
			return indexHeader;
		}
	}
}
