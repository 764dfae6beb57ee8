/*
 * Keeps the MyAchievement table rows in memory, keyed by id. Parse clears the dictionary and the
 * list, reads each row into a new TDMyAchievement and hands it to OnAddRow, which adds it to both
 * caches or neither. It then calls Reset, which fills the row's requirement and reward lists.
 * Reload and the parser registered in metaData both run Parse, so each load replaces all earlier
 * rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public static class TDMyAchievementTable
	{
		///--------------------------------------------------------------------
		/// <summary>
		/// TDCode CompleteRowAdd
		/// </summary>
		private static void CompleteRowAdd(TDMyAchievement tdData)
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
			m_DataCache.Clear();
			m_DataList.Clear();
			
			DataStreamReader dataRead=new DataStreamReader(fileData);
			int rowCount=dataRead.GetRowCount();
			// The column index is derived once per parse from the reader and TDMyAchievement's
			// name-to-code map, and is reused for all rows.
			int [] filedIndex = dataRead.GetFieldIndex(TDMyAchievement.GetFieldHeadIndex());
			for (int i=0;i<rowCount;++i)
			{
				TDMyAchievement tdData=new TDMyAchievement();
				tdData.ReadRow(dataRead, filedIndex);
				// OnAddRow keeps a reference to this object, so the Reset below fills
				// RequirementList and RewardList on the cached row itself. Rows are therefore only
				// complete after that call.
				OnAddRow(tdData);
				// !IMPORTANT - 重置内存对象
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			
			Log.i(string.Format("Parse Success TDMyAchievement"));
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 根据唯一ID，添加数据行到内存
		/// </summary>
		private static void OnAddRow(TDMyAchievement memberInstance)
		{
			// A repeated id is logged and the later row is dropped, so ids 1, 1, 2 give count 2
			// with the first id-1 row kept.
			int key = memberInstance.id;

			// 剔除重复数据行
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDMyAchievementTable Id already exists {0}", key));
			}else
			{
				m_DataCache.Add(key, memberInstance);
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
		public static List<TDMyAchievement> dataList
		{
			get
			{
				// Returns the internal list, so edits by callers change the table.
				return m_DataList;
			}
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 根据一个键，返回一行表格数据
		/// </summary>
		public static TDMyAchievement GetData(int key)
		{
			if( m_DataCache.ContainsKey(key) == true)
			{
				return m_DataCache[key] ;
			}

			// A missing id logs a warning and returns null; callers must handle null.
			Log.w(string.Format("Can't find key {0} in TDMyAchievement", key));

			return null;
		}
		
		///--------------------------------------------------------------------
		///MetaData 
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse, "MyAchievement");
		
		///--------------------------------------------------------------------
		///数据缓存
		private static Dictionary<int,TDMyAchievement > m_DataCache=new Dictionary<int, TDMyAchievement>();
		
		///--------------------------------------------------------------------
		///数据缓存（列表）
		private static List<TDMyAchievement> m_DataList=new List<TDMyAchievement>();
		
	}
}
