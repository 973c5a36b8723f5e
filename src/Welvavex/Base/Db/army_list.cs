/*
 * Keeps an in-memory cache of army_list rows in the static dataMap, keyed by id and backed by the
 * SQLite table through the shared dynamicDBA accessor. Single lookups go through GetDataById,
 * which fills the cache one row at a time via AddData. The query methods and LoadAllData fill it
 * in bulk, and insert, delete and clear change the table and the cache together. Edits are made on
 * the cached objects and written back with SaveData or SaveAllData, and the methods that select,
 * insert, update or delete rows finish by calling dynamicDBA.Close.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	public class army_list
	{
		private const string tableName = "army_list";
		
		public army_list() 
		{
		}
		
		// dictionary of all loaded data 
		static public Dictionary<int , army_list_data> dataMap = new Dictionary<int , army_list_data>();
		
		
		/// <summary>
		/// Counts rows in the table itself, not in dataMap, so the result can differ from
		/// dataMap.Count when only part of the table is cached.
		/// </summary>
		static public int GetDataCount()
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
		}
		
		/// <summary>
		/// col, op and value are parallel arrays that make up the filter, in the same shape AddData
		/// uses with {"id"}, {"="}, {"42"}.
		/// </summary>
		static public int GetDataCount(string[] col , string[] op , string[] value)
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName ,col, op, value);
		}
		
		// add one data from DB to game, called by GetData
		static private bool AddData(int idParm)
		{
			string id = Convert.ToString(idParm);		
			// Selects every column of the row whose id equals the number passed in; for example,
			// idParm 42 becomes the filter id = "42".
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , new string[]{"id"},new string[]{"="},new string[]{id} ); 
					
			// A missing row closes the reader and returns false.
			if (!reader.Read())
			{	
				DataBaseMgr.GetInstance().dynamicDBA.Close();
				return false;
			}
			
			int outId  = reader.GetInt32(reader.GetOrdinal("id"));
			int outNum  = reader.GetInt32(reader.GetOrdinal("num"));
			
			army_list_data newData = new army_list_data(outId,outNum);
			// Add throws if the key already exists, so both callers check ContainsKey before they
			// reach this point.
			dataMap.Add(outId,newData);
						
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return true;
		}
		
		static public army_list_data GetDataById(int id)
		{
			// A cache hit returns the stored object without reading the table, so later changes to
			// that row in the database are not seen until the entry is unloaded.
			if (!dataMap.ContainsKey(id))
			{
				// When no row matches, dataMap is left unchanged and the caller gets null.
				if (!AddData(id))
					return null;
			}
			return dataMap[id] ;
		}
		
		static private List<army_list_data> readData(SqliteDataReader reader)
		{
			List<army_list_data> dataList = new List<army_list_data>();
			
			while (reader.Read())
			{	
				int id  = reader.GetInt32(reader.GetOrdinal("id"));
				int num  = reader.GetInt32(reader.GetOrdinal("num"));
				
				army_list_data data = new army_list_data(id,num);
				// An id that is already cached keeps its stored object, but the list gets the
				// freshly read copy, which is a different object from the one SaveData writes out.
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id,data);
				}
				dataList.Add(data);
			}
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataList;
		}
		
		static public List<army_list_data> GetDataByQuery(string[] col , string[] op , string[] value )
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value ); 
		
			return readData(reader);			
		}

		static public List<army_list_data> GetDataByQuery(string[] col , string[] op , string[] value, string[] orderItem , string[] orderOp)
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value , orderItem, orderOp); 
		
			return readData(reader);			
		}

		static public List<army_list_data> GetDataByQuery(string[] col , string[] op , string[] value, int start , int count )
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value , start, count); 
		
			return readData(reader);			
		}
		
		static public List<army_list_data> GetDataByQuery(string[] col , string[] op , string[] value, string[] orderItem , string[] orderOp, int start , int count )
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value , orderItem, orderOp, start, count); 
		
			return readData(reader);			
		}
		/// <summary>
		/// Clears the cache first so the plain Add below does not collide with entries cached
		/// earlier; a repeated id inside the table itself would still make Add throw.
		/// </summary>
		static public void LoadAllData()
		{
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
			
			while (reader.Read()) 
			{	
				int id  = reader.GetInt32(reader.GetOrdinal("id"));
				int num  = reader.GetInt32(reader.GetOrdinal("num"));
				
				army_list_data data = new army_list_data(id,num);
				dataMap.Add(id,data);
			}
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		static public void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
		/// <summary>
		/// For a new id, inserts a row that carries only the id and then reads it back into
		/// dataMap, so num holds whatever value the table gave that column. An id that is already
		/// cached skips the insert and returns the cached object.
		/// </summary>
		static public army_list_data InsertData(int idParm)
		{
			if (!dataMap.ContainsKey(idParm))
			{
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]{"id"} , new string[]{id} ); 
				AddData(idParm);
			}

			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataMap[idParm];
		}
		
		/// <summary>
		/// A row is deleted only if its id is in dataMap; for an uncached id, neither the table nor
		/// the cache changes.
		/// </summary>
		static public void DeleteData(int idParm)
		{
			if (dataMap.ContainsKey(idParm))
			{
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName , new string[]{"id"} , new string[]{id} ); 
				
				dataMap.Remove(idParm);
			}
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		static public void SaveData(int id)
		{
			// The row to update is chosen by ownerId, the key passed in, while the id column is
			// rewritten from data.id, so the two match unless data.id has been changed.
			army_list_data data = GetDataById(id);	
			
			string ownerId = Convert.ToString(id);
			string Id = Convert.ToString(data.id);
			string num = Convert.ToString(data.num);

			
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName,
			new string[]{"id","num"},
			new string[]{Id,num},
			 "id",ownerId ); 
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		static public void ClearData()
		{
			// clear DB
			DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
			// clear dictionary
			dataMap.Clear();
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		static public void SaveAllData()
		{
			
			// Every key is already cached, so GetDataById inside SaveData never calls AddData, and
			// the dictionary is not modified while it is being enumerated.
			foreach(KeyValuePair<int , army_list_data> data in dataMap)
			{
				SaveData(data.Key);
			}
			
		}

		////////// data structure for this data set
		public class army_list_data
		{	
			public int id;
			public int num;
			
			/// <summary>
			/// The parameterless constructor leaves id and num at 0.
			/// </summary>
			public army_list_data()
			{
			}
			
			public army_list_data(int id, int num)
			{
					this.id = id;
					this.num = num;
			}
			
		
		}
	} // end class
} // end namespace
