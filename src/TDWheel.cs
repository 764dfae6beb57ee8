/*
 * Holds one Wheel row, an int id and three text fields, filled by ReadRow during
 * TDWheelTable.Parse using the header numbers from GetFieldHeadIndex. The amount stays text.
 * WheelMgr.GetRewardAmountStr builds a BigInteger from it and multiplies that by GameCtrl's base
 * coin. Missing columns leave the text fields null and the id 0.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// One wheel slot: a coin amount (times base coin), or a title key when it is 0.
	/// </summary>
	public class TDWheel    
	{
		///-----------------------------------------------------
		///Field
		private EInt		 m_Id = (EInt)0;
		/// <summary>
		/// Traced through WheelMgr: an amount of "3" with a base coin of 100 makes
		/// GetRewardAmountStr return "300".
		/// </summary>
		private string		 m_Amount;
		private string		 m_TitleIcon;
		private string		 m_DesIcon;
		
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
		public string amount 
		{
			get
			{
				return m_Amount;
			}                           
		}
		
		///-----------------------------------------------------
		public string titleIcon 
		{
			get
			{
				return m_TitleIcon;
			}                           
		}
		
		///-----------------------------------------------------
		public string desIcon 
		{
			get
			{
				return m_DesIcon;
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
					m_Amount =  dataR.ReadString();
					break;
				case 2:
					m_TitleIcon =  dataR.ReadString();
					break;
				case 3:
					m_DesIcon =  dataR.ReadString();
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
			// Four headers numbered 0 to 3 to match the four cases in ReadRow.
			Dictionary<string, int> indexHeader = new Dictionary<string, int>(4);
			indexHeader.Add( "Id", 0 );
			indexHeader.Add( "Amount", 1 );
			indexHeader.Add( "TitleIcon", 2 );
			indexHeader.Add( "DesIcon", 3 );
			return indexHeader;
		}
	}
}
