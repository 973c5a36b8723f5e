/*
 * Keeps map_id and star_num pairs from the map_list table in the static dataMap, keyed by map_id
 * instead of an id column. Lookups by key fill the cache one row at a time, while queries and
 * LoadAllData fill it in bulk. SaveData pushes a cached object back with UpdateInto, matched on
 * map_id. Most methods that touch the table close the shared dynamicDBA connection when done.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Welvavex.Base.Res;


/// <summary>
/// 该代码自动生成，请勿修改
/// </summary>
namespace Welvavex.Base.Db
{
    public class map_list {

        /// <summary>
        /// Table name used by every dynamicDBA call here.
        /// </summary>
        const string tableName = "map_list";

        /// <summary>
        /// One row of the table: a map_id key and its star_num.
        /// </summary>
        public class map_list_data
        {
            public int map_id;            // 地图ID
            public int star_num;            // 星级数

            public map_list_data( int map_id, int star_num )
            {
                this.map_id = map_id;
                this.star_num = star_num;
                }
            public map_list_data()
            {
            }
        }
        /// <summary>
        /// Static cache keyed by map_id. Callers edit the cached objects and then call SaveData to
        /// persist them.
        /// </summary>
        public static Dictionary<int, map_list_data> dataMap = new Dictionary<int, map_list_data>();

        /// <summary>
        /// 数据库中数据条数
        /// </summary>
        /// <returns>The data count.</returns>
        public static int GetDataCount()
        {
            // Counts rows in the table, so it can differ from dataMap.Count.
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
        }
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName,col, op, value);
        }

        private static bool AddData(int idParm)
        {
            string strIdParm = Convert.ToString(idParm);
    	    // The lookup column is map_id, so the key passed to GetDataById, InsertData,
    	    // DeleteData and SaveData is a map_id value.
    	    Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , new string[]{"map_id"}, new string[]{"="}, new string[]{strIdParm});
            // No row for this map_id: close the connection and return false, so GetDataById yields
            // null.
            if (!reader.Read())
            {
    		    DataBaseMgr.GetInstance().dynamicDBA.Close();
    		    return false;
            }
    		int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
    		int star_num = reader.GetInt32(reader.GetOrdinal("star_num"));
    		map_list_data tmpData = new map_list_data(map_id, star_num);
            dataMap.Add(map_id, tmpData);

            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return true;
        }
        // 获取数据，会自动读取数据库
        public static map_list_data GetDataById(int id)
        {
            // Loads from the table only on a cache miss. A map with no row returns null and is
            // queried again on the next call.
            if (!dataMap.ContainsKey(id) && !AddData(id))   
                return null;
            return dataMap[id];
        }

        private static List<map_list_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
        {
            List<map_list_data> arrayData = new List<map_list_data>();
            while (reader.Read())
            {
    		    int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
    		    int star_num = reader.GetInt32(reader.GetOrdinal("star_num"));
    		    map_list_data tmpData = new map_list_data(map_id, star_num);
                // A map_id that is already cached keeps its old object in dataMap, while the
                // returned list gets the freshly read one.
                if (!dataMap.ContainsKey(map_id))
                    dataMap.Add(map_id, tmpData);

                arrayData.Add(tmpData);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return arrayData;
        }
        // 根据col和value可以获取一张表的切片
        // col数组的大小和value数据的大小必须相等
        public static List<map_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , col, op, value);
            return readData(reader);
        }
        public static List<map_list_data> GetDataByQuery( string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
    	    Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , col, op, value, orderItem, orderOp);
            return readData(reader);
        }
        
        public static List<map_list_data> GetDataByQuery( string[] col, string[] op, string[] value, int start, int count)
        {
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , col, op, value, start, count);
            return readData(reader);
        }
        public static List<map_list_data> GetDataByQuery( string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] { "*"}, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        // 读取整表数据到内存
        public static void LoadAllData()
        {
            // Clears the cache first so that the unchecked Add below does not collide with earlier
            // entries.
            UnLoadAllData();
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
            while(reader.Read())
            {
    		    int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
    		    int star_num = reader.GetInt32(reader.GetOrdinal("star_num"));
    		    map_list_data tmpData = new map_list_data(map_id, star_num);
                // A duplicate map_id in the table makes Add throw.
                dataMap.Add(map_id, tmpData);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }

        // 向数据库中插入一条新纪录
        public static map_list_data InsertData(int idParm)
        {
            // Inserts a row carrying only map_id when the key is not cached, then reads it back
            // through AddData.
            if (!dataMap.ContainsKey(idParm))
            {
                string strIdParm = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName,new string[]{"map_id"} , new string[]{strIdParm});
                AddData(idParm);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return dataMap[idParm];
        }

        // 从数据库中删除一条记录
        public static void DeleteData(int idParm)
        {
            // Only cached map_ids are removed from the table and from dataMap.
            if (dataMap.ContainsKey(idParm))
            {
                string strIdParm = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName,new string[]{"map_id"} , new string[]{strIdParm});
                dataMap.Remove(idParm);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }

        // 存储数据到数据库中
        public static void SaveData( int id )
        {
            // The map_id must be cached or present in the table, or data is null and the next
            // lines throw.
            map_list_data data = GetDataById(id);
            string strIdkey = Convert.ToString( id );
            string map_id_value = Convert.ToString(data.map_id);        
            string star_num_value = Convert.ToString(data.star_num);        
            // Only map_id and star_num are written, and rows are matched on the map_id column.
            DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]{"map_id","star_num"}, 
        		                                                              new string[]{map_id_value,star_num_value},"map_id" ,strIdkey);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }

        //清空数据库
        public static void ClearData()
        {
            // Empties the table and the cache together.
            DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
            dataMap.Clear();
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }

        //保存所有数据到数据库
        public static void SaveAllData()
        {
            // Each key is already cached, so SaveData reads nothing and dataMap stays unchanged
            // during the enumeration.
            foreach (KeyValuePair<int, map_list_data> item in dataMap)
            {
                SaveData( item.Key );
            }
        }

    }
 
}
