/*
 * Parses the Weapon table into a dictionary keyed by int id and a list in accepted row order.
 * Parse empties both stores and gets the row count and column map from a DataStreamReader. It then
 * reads each row into a new TDWeapon and stores it through OnAddRow, which rejects repeated ids.
 * The metaData property exposes Parse with the name Weapon, Reload calls Parse directly, and
 * GetData, count and dataList serve lookups.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// Static cache for the Weapon table, keyed by id, with a list in file order.
	/// </summary>
	public static class TDWeaponTable
	{
		///--------------------------------------------------------------------
		/// <summary>
		/// TDCode CompleteRowAdd
		/// </summary>
		private static void CompleteRowAdd(TDWeapon tdData)
		{
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// TDCode 解析器MetaData
		/// </summary>
		public static TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 读取并解析数据
		/// </summary>
		public static void Parse (byte [] fileData)
		{
			// Clearing first means a reload replaces the rows; otherwise every old id would turn
			// the matching new row into a rejected duplicate.
			m_DataCache.Clear();
			m_DataList.Clear();
			
			DataStreamReader dataRead=new DataStreamReader(fileData);
			int rowCount=dataRead.GetRowCount();
			// The map relates the file's columns to the case numbers of TDWeapon.ReadRow and is
			// built once for all rows.
			int [] filedIndex = dataRead.GetFieldIndex(TDWeapon.GetFieldHeadIndex());
			for (int i=0;i<rowCount;++i)
			{
				TDWeapon tdData=new TDWeapon();
				tdData.ReadRow(dataRead, filedIndex);
				OnAddRow(tdData);
				// !IMPORTANT - 重置内存对象
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			
			Log.i(string.Format("Parse Success TDWeapon"));
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 根据唯一ID，添加数据行到内存
		/// </summary>
		private static void OnAddRow(TDWeapon memberInstance)
		{
			// If the Id column is absent, every row has id 0, so only the first row is kept.
			int key = memberInstance.id;

			// 剔除重复数据行
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDWeaponTable Id already exists {0}", key));
			}else
			{
				m_DataCache.Add(key, memberInstance);
				// The list gets the row only when the dictionary does, which keeps count equal to
				// dataList.Count.
				m_DataList.Add(memberInstance);
			}
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 重置数据表
		/// </summary>
		public static void Reload(byte[] fileData)
		{
			Parse (fileData);
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 返回数据表总行数
		/// </summary>
		public static int count
		{
			get
			{
				return m_DataCache.Count;
			}
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 返回数据表数据（列表）
		/// </summary>
		public static List<TDWeapon> dataList
		{
			get
			{
				return m_DataList;
			}
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 根据一个键，返回一行表格数据
		/// </summary>
		public static TDWeapon GetData(int key)
		{
			if( m_DataCache.ContainsKey(key) == true)
			{
				return m_DataCache[key] ;
			}

			// A miss logs a warning and yields null, which the caller must handle.
			Log.w(string.Format("Can't find key {0} in TDWeapon", key));

			return null;
		}
		
		///--------------------------------------------------------------------
		///MetaData 
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse, "Weapon");
		
		///--------------------------------------------------------------------
		///数据缓存
		private static Dictionary<int,TDWeapon > m_DataCache=new Dictionary<int, TDWeapon>();
		
		///--------------------------------------------------------------------
		///数据缓存（列表）
		private static List<TDWeapon> m_DataList=new List<TDWeapon>();
		
	}
}
