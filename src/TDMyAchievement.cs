/*
 * Holds one row of the MyAchievement table. ReadRow fills the five raw fields from a
 * DataStreamReader, then Reset turns the Requirement and Reward strings into int lists.
 * GetFieldHeadIndex gives the map from header name to code that the table uses to build the column
 * index.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public class TDMyAchievement    
	{
		///-----------------------------------------------------
		///Field
		private EInt		 m_Id = (EInt)0;
		private string		 m_CellName;
		private EInt		 m_TopLevel = (EInt)0;
		private string		 m_Requirement;
		private string		 m_Reward;
		/// <summary>
		/// Both lists stay null until Reset runs, and remain null when their source string is null
		/// or empty.
		/// </summary>
		public List<int> m_RewardList;
		public List<int> m_RequirementList;

        
        ///-----------------------------------------------------
        public void Reset()
		{
			// Reset must follow ReadRow, since both extractions read strings that ReadRow sets;
			// TDMyAchievementTable calls it right after storing each row.
			ExtractReward();
			ExtractRequirement();
		}

		///---------------------------------------------------------
		/// <summary>
		/// Reward
		/// </summary>
		public List<int> RewardList
		{
			get
			{
				return m_RewardList;
			}
		}

		void ExtractReward()
		{
			if(string.IsNullOrEmpty(reward))
			{
				return;
			}
			// Splits reward on the separator "|" via Helper.String2ListInt and replaces any
			// earlier list.
			m_RewardList = Helper.String2ListInt(reward,"|");
		}


		///---------------------------------------------------------
		/// <summary>
		/// Requirement
		/// </summary>
		public List<int> RequirementList
		{
			get
			{
				return m_RequirementList;
			}
		}

		void ExtractRequirement()
		{
			if(string.IsNullOrEmpty(requirement))
			{
				return;
			}
			m_RequirementList = Helper.String2ListInt(requirement,"|");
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
		public string cellName 
		{
			get
			{
				return m_CellName;
			}                           
		}
		
		///-----------------------------------------------------
		public int topLevel 
		{
			get
			{
				return m_TopLevel;
			}                           
		}
		
		///-----------------------------------------------------
		public string requirement 
		{
			get
			{
				return m_Requirement;
			}                           
		}
		
		///-----------------------------------------------------
		public string reward 
		{
			get
			{
				return m_Reward;
			}                           
		}
		public void ReadRow (DataStreamReader dataR, int [] filedIndex) 
		{
			int field = -1; 
			// The loop ends when MoreFieldOnRow returns -1.
			while((field = dataR .MoreFieldOnRow() )!= -1)
			{
				// The code from filedIndex picks the field. A code without a case leaves every
				// field untouched, and a column missing from the file leaves its field at 0 or
				// null.
				switch (filedIndex[field])
				{
				case 0:
					m_Id =  dataR.ReadInt();
					break;
				case 1:
					m_CellName =  dataR.ReadString();
					break;
				case 2:
					m_TopLevel =  dataR.ReadInt();
					break;
				case 3:
					m_Requirement =  dataR.ReadString();
					break;
				case 4:
					m_Reward =  dataR.ReadString();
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
			// Codes 0 to 4 must stay in step with the cases in ReadRow.
			Dictionary<string, int> indexHeader = new Dictionary<string, int>(5);
			indexHeader.Add( "Id", 0 );
			indexHeader.Add( "CellName", 1 );
			indexHeader.Add( "TopLevel", 2 );
			indexHeader.Add( "Requirement", 3 );
			indexHeader.Add( "Reward", 4 );
			return indexHeader;
		}
	}
}
