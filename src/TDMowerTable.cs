/*
 * Keeps the Mower table rows in memory, keyed by each row's id. Parse empties the dictionary and
 * the ordered list, reads every row into a new TDMower and passes it to OnAddRow, which puts it in
 * both caches or neither. Reload and the parser registered in metaData both run Parse, so every
 * load fully replaces the previous data. GetData and dataList then read from these shared static
 * caches.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public static class TDMowerTable
	{
		///--------------------------------------------------------------------
		/// <summary>
		/// TDCode CompleteRowAdd
		/// </summary>
		private static void CompleteRowAdd(TDMower tdData)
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
			// The column index comes from the reader and TDMower's name-to-code map, once per
			// parse, and is shared by every ReadRow call.
			int [] filedIndex = dataRead.GetFieldIndex(TDMower.GetFieldHeadIndex());
			for (int i=0;i<rowCount;++i)
			{
				TDMower tdData=new TDMower();
				tdData.ReadRow(dataRead, filedIndex);
				// The stored object is this same instance, so the Reset call below works on the
				// cached row; a rejected duplicate is reset too but not kept.
				OnAddRow(tdData);
				// !IMPORTANT - 重置内存对象
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			
			Log.i(string.Format("Parse Success TDMower"));
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 根据唯一ID，添加数据行到内存
		/// </summary>
		private static void OnAddRow(TDMower memberInstance)
		{
			// A second row with an id already present is logged as an error and discarded. The
			// first row wins, so ids 5, 5, 7 leave count at 2.
			int key = memberInstance.id;

			// 剔除重复数据行
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDMowerTable Id already exists {0}", key));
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
		public static List<TDMower> dataList
		{
			get
			{
				// Hands out the live list, not a copy; any change a caller makes alters the table.
				return m_DataList;
			}
		}
		
		///--------------------------------------------------------------------
		/// <summary>
		/// 根据一个键，返回一行表格数据
		/// </summary>
		public static TDMower GetData(int key)
		{
			if( m_DataCache.ContainsKey(key) == true)
			{
				return m_DataCache[key] ;
			}

			// Unknown ids log a warning and return null rather than throwing.
			Log.w(string.Format("Can't find key {0} in TDMower", key));

			return null;
		}
		
		///--------------------------------------------------------------------
		///MetaData 
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse, "Mower");
		
		///--------------------------------------------------------------------
		///数据缓存
		private static Dictionary<int,TDMower > m_DataCache=new Dictionary<int, TDMower>();
		
		///--------------------------------------------------------------------
		///数据缓存（列表）
		private static List<TDMower> m_DataList=new List<TDMower>();
		
	}
}
