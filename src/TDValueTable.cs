/*
 * Keeps the Value table rows in memory, keyed by each row's level. Parse clears the dictionary and
 * the ordered list, reads every row into a new TDValue and passes it to OnAddRow, which adds it to
 * both caches or neither. Reload and the parser registered in metaData both go through Parse, so
 * every load discards the previous rows first. GetData, count and dataList all read these shared
 * static caches.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public static class TDValueTable
	{
		///--------------------------------------------------------------------
		/// <summary>
		/// TDCode CompleteRowAdd
		/// </summary>
		private static void CompleteRowAdd(TDValue tdData)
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
			// The column index is built once per parse from the reader and TDValue's name-to-code
			// map, and is reused for each ReadRow.
			int [] filedIndex = dataRead.GetFieldIndex(TDValue.GetFieldHeadIndex());
			for (int i=0;i<rowCount;++i)
			{
				TDValue tdData=new TDValue();
				tdData.ReadRow(dataRead, filedIndex);
				// The same instance is stored here, so the Reset call below acts on the cached
				// row; a rejected duplicate is reset but not kept.
				OnAddRow(tdData);
				// !IMPORTANT - 重置内存对象
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			
			Log.i(string.Format("Parse Success TDValue"));
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 根据唯一ID，添加数据行到内存
		/// </summary>
		private static void OnAddRow(TDValue memberInstance)
		{
			// A level already present is logged and the new row discarded, keeping the first;
			// levels 3, 3, 4 give count 2.
			int key = memberInstance.level;

			// 剔除重复数据行
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDValueTable Id already exists {0}", key));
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
		public static List<TDValue> dataList
		{
			get
			{
				// Exposes the live list; callers that change it change the table.
				return m_DataList;
			}
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 根据一个键，返回一行表格数据
		/// </summary>
		public static TDValue GetData(int key)
		{
			if( m_DataCache.ContainsKey(key) == true)
			{
				return m_DataCache[key] ;
			}

			// An absent level logs a warning and returns null.
			Log.w(string.Format("Can't find key {0} in TDValue", key));

			return null;
		}
		
		///--------------------------------------------------------------------
		///MetaData 
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse, "Value");
		
		///--------------------------------------------------------------------
		///数据缓存
		private static Dictionary<int,TDValue > m_DataCache=new Dictionary<int, TDValue>();
		
		///--------------------------------------------------------------------
		///数据缓存（列表）
		private static List<TDValue> m_DataList=new List<TDValue>();
		
	}
}
