/*
 * Keeps the ManualStrength table rows in memory. Parse clears both caches, reads each row into a
 * new TDManualStrength and stores it by its level value. The dictionary serves lookups and the
 * list keeps file order. OnAddRow adds a row to both caches or to neither, so they always hold the
 * same rows. Reload and the parser registered in metaData both go through Parse, so every load
 * replaces the earlier contents.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public static class TDManualStrengthTable
	{
		///--------------------------------------------------------------------
		/// <summary>
		/// TDCode CompleteRowAdd
		/// </summary>
		private static void CompleteRowAdd(TDManualStrength tdData)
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
			// The column index is built once per parse from the reader and this name-to-code map,
			// then reused for every row handed to ReadRow.
			int [] filedIndex = dataRead.GetFieldIndex(TDManualStrength.GetFieldHeadIndex());
			for (int i=0;i<rowCount;++i)
			{
				TDManualStrength tdData=new TDManualStrength();
				tdData.ReadRow(dataRead, filedIndex);
				// OnAddRow stores this very object, so the Reset call below acts on the cached
				// row. A rejected duplicate is still reset but kept nowhere.
				OnAddRow(tdData);
				// !IMPORTANT - 重置内存对象
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			
			Log.i(string.Format("Parse Success TDManualStrength"));
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 根据唯一ID，添加数据行到内存
		/// </summary>
		private static void OnAddRow(TDManualStrength memberInstance)
		{
			// Rows are keyed by level. A repeated level is logged and dropped, so the first row
			// wins; for example, levels 1, 2, 2 leave count at 2.
			int key = memberInstance.level;

			// 剔除重复数据行
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDManualStrengthTable Id already exists {0}", key));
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
		public static List<TDManualStrength> dataList
		{
			get
			{
				// Returns the list itself, so a caller that modifies it changes the table's
				// contents.
				return m_DataList;
			}
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 根据一个键，返回一行表格数据
		/// </summary>
		public static TDManualStrength GetData(int key)
		{
			if( m_DataCache.ContainsKey(key) == true)
			{
				return m_DataCache[key] ;
			}

			// A missing key logs a warning and yields null, so callers must check the result.
			Log.w(string.Format("Can't find key {0} in TDManualStrength", key));

			return null;
		}
		
		///--------------------------------------------------------------------
		///MetaData 
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse, "ManualStrength");
		
		///--------------------------------------------------------------------
		///数据缓存
		private static Dictionary<int,TDManualStrength > m_DataCache=new Dictionary<int, TDManualStrength>();
		
		///--------------------------------------------------------------------
		///数据缓存（列表）
		private static List<TDManualStrength> m_DataList=new List<TDManualStrength>();
		
	}
}
