/*
 * Holds one Weapon row of six values, four ints stored as EInt and two strings, filled by ReadRow
 * while TDWeaponTable.Parse walks the file. ReadRow takes fields from the reader until it returns
 * -1 and looks each one up in filedIndex. The number it finds there chooses which field to fill
 * and whether to read an int or a string. GetFieldHeadIndex defines those numbers by header name,
 * so a new column needs an entry there, a case here, a field and a getter.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// One weapon row. Type 0 free, 1 unlocked by ads, 2 bought; ADNum: the ads or diamonds it takes.
	/// </summary>
	public class TDWeapon    
	{
		///-----------------------------------------------------
		///Field
		private EInt		 m_Id = (EInt)0;
		private EInt		 m_UnlockStart = (EInt)0;
		private string		 m_SkillImgName;
		private string		 m_LanguageId;
		/// <summary>
		/// Type and ADNum sit in separate columns; a row lacking either column keeps 0 for it.
		/// </summary>
		private EInt		 m_Type = (EInt)0;
		private EInt		 m_ADNum = (EInt)0;
		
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
		public int unlockStart 
		{
			get
			{
				return m_UnlockStart;
			}                           
		}
		
		///-----------------------------------------------------
		public string skillImgName 
		{
			get
			{
				return m_SkillImgName;
			}                           
		}
		
		///-----------------------------------------------------
		public string languageId 
		{
			get
			{
				return m_LanguageId;
			}                           
		}
		
		///-----------------------------------------------------
		public int type 
		{
			get
			{
				return m_Type;
			}                           
		}
		
		///-----------------------------------------------------
		public int aDNum 
		{
			get
			{
				return m_ADNum;
			}                           
		}
		public void ReadRow (DataStreamReader dataR, int [] filedIndex) 
		{
			int field = -1; 
			while((field = dataR .MoreFieldOnRow() )!= -1)
			{
				// An entry of filedIndex outside 0 to 5 falls to default and sets nothing.
				switch (filedIndex[field])
				{
				case 0:
					m_Id =  dataR.ReadInt();
					break;
				case 1:
					m_UnlockStart =  dataR.ReadInt();
					break;
				case 2:
					m_SkillImgName =  dataR.ReadString();
					break;
				case 3:
					m_LanguageId =  dataR.ReadString();
					break;
				case 4:
					m_Type =  dataR.ReadInt();
					break;
				case 5:
					m_ADNum =  dataR.ReadInt();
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
			// The numbers 0 to 5 follow the case order in ReadRow; a header named ADNum, for one,
			// gets 5 and is read into m_ADNum.
			Dictionary<string, int> indexHeader = new Dictionary<string, int>(6);
			indexHeader.Add( "Id", 0 );
			indexHeader.Add( "UnlockStart", 1 );
			indexHeader.Add( "SkillImgName", 2 );
			indexHeader.Add( "LanguageId", 3 );
			indexHeader.Add( "Type", 4 );
			indexHeader.Add( "ADNum", 5 );
			return indexHeader;
		}
	}
}
