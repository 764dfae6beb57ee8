/*
 * One Ground table row keyed by level, with the UI, Dsc and UnlockCost columns kept as strings.
 * TDGroundTable builds each row and keys it by level; GameCtrl parses dsc as a BigInteger coin
 * multiplier and also passes it to the gaming panel's SetAddGold.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// One ground (floor) row keyed by level: its art, coin multiplier and unlock cost.
	/// </summary>
	public class TDGround    
	{
		///-----------------------------------------------------
		///Field
		private EInt		 m_Level = (EInt)0;
		/// <summary>
		/// Unlike level, the string fields stay null when a row gives no value for them.
		/// </summary>
		private string		 m_UI;
		private string		 m_Dsc;
		private string		 m_UnlockCost;
		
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
		
		///-----------------------------------------------------
		public string uI 
		{
			get
			{
				return m_UI;
			}                           
		}
		
		///-----------------------------------------------------
		public string dsc 
		{
			// Read as a whole-number string: GetBaseCoin multiplies it by the grass value, so a
			// value of "50" and a dsc of "3" give 150.
			get
			{
				return m_Dsc;
			}                           
		}
		
		///-----------------------------------------------------
		public string unlockCost 
		{
			get
			{
				return m_UnlockCost;
			}                           
		}
		public void ReadRow (DataStreamReader dataR, int [] filedIndex) 
		{
			int field = -1; 
			while((field = dataR .MoreFieldOnRow() )!= -1)
			{
				// Slots 0 to 3 follow GetFieldHeadIndex; any other slot reaches default and is not
				// stored.
				switch (filedIndex[field])
				{
				case 0:
					m_Level =  dataR.ReadInt();
					break;
				case 1:
					m_UI =  dataR.ReadString();
					break;
				case 2:
					m_Dsc =  dataR.ReadString();
					break;
				case 3:
					m_UnlockCost =  dataR.ReadString();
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
			Dictionary<string, int> indexHeader = new Dictionary<string, int>(4);
			indexHeader.Add( "Level", 0 );
			indexHeader.Add( "UI", 1 );
			indexHeader.Add( "Dsc", 2 );
			indexHeader.Add( "UnlockCost", 3 );
			return indexHeader;
		}
	}
}
