/*
 * Loads the dialogue lines of one story session. It joins story_info with lang_info, where
 * info_describe matches lang_info.id, and returns each row as a story_info_dataExtend whose
 * dialogue holds the joined cn text. The query goes through the shared static database accessor,
 * which is closed after all rows are read.
 */
using Welvavex.Base.Util;
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	public class story_infoExtent:story_info
	{
    	/// <summary>
    	/// One joined row. Its fields are read-only and set once by the constructor; dialogue
    	/// defaults to null when it is not passed.
    	/// </summary>
    	public class story_info_dataExtend
    	{
    		public readonly int 	id;
    		public readonly int 	session_id;
    		public readonly string 	avatar;
    		public readonly int 	avatar_position;
    		public readonly int 	info_describe;
    		public readonly string	dialogue;
    		
    		public story_info_dataExtend(int id, int session_id,string avatar, 
    		 							 int avatar_position, int info_describe, string dialogue = null)
    		{
    			this.id 			= id;
    			this.session_id 	= session_id;
    			this.avatar 		= avatar;
    			this.avatar_position= avatar_position;
    			this.info_describe 	= info_describe;
    			this.dialogue 		= dialogue;
    		}
    	}
    	/// <summary>
    	/// <para>获取故事信息表数据,按照session_id联合语言表查询</para>
    	/// </summary>
    	/// <returns>
    	/// 故事信息列表
    	/// </returns>
    	/// <param name='sessidParm'>
    	/// 章节ID
    	/// </param>
    	public static List<story_info_dataExtend> GetDataBysession_id(int sessidParm)
        {
        	// SelectWhere takes its comparison values as strings, so the id is converted first.
        	string sessionid = Convert.ToString(sessidParm);
        	// Builds the query session_id = sessionid over the joined tables. Because the join is
        	// an inner join, a story row whose info_describe has no lang_info entry is left out of
        	// the result.
        	SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(
        									"story_info s inner join lang_info l on " + 
        									" s.info_describe= l.id",
        									new string[] {"s.id", "s.session_id", "s.avatar", "s.avatar_position", "s.info_describe", "l.cn"}, 
        									new string[] {"session_id"}, 
        									 new string[]{"="}, 
        									 new string[] {sessionid});
        	  
            List<story_info_dataExtend> items = new List<story_info_dataExtend>();
        	
            // Columns are looked up by their names without table prefixes. cn is the joined text
            // and is passed in as dialogue.
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int session_id = reader.GetInt32(reader.GetOrdinal("session_id"));
                string avatar  = reader.GetString(reader.GetOrdinal("avatar"));
                int avatar_position  = reader.GetInt32(reader.GetOrdinal("avatar_position"));
	            int info_describe  = reader.GetInt32(reader.GetOrdinal("info_describe"));
    	        string cn  = reader.GetString(reader.GetOrdinal("cn"));

                story_info_dataExtend item = new story_info_dataExtend(id, session_id, avatar, avatar_position,info_describe,cn);
                items.Add(item);
            }
            // The accessor is closed only after every row is read; if no row matches, an empty
            // list is returned.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return items;
		} 
	}
}
