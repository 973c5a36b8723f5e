/*
 * Wraps an item fragment received from the network. InitPropInfoById loads the fragment's
 * equipment_info record, then the record named by its whole field.
 */
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;

namespace Welvavex.Logic.UData
{
	public class FragData {  
	
		public equipment_info.equipment_info_data frag_Info ;
		public equipment_info.equipment_info_data fragEquipInfo;
		public cellMap							  fragNet;
		public int 								  itemType;
		public FragData(cellMap fragnet,int itemtype)
		{
			fragNet = fragnet;
			itemType = itemtype;
		}
		
		public void InitPropInfoById( int PropId )
		{
			frag_Info = equipment_info.GetDataById( PropId );
			
			// On a missing record, it logs an assertion and returns, leaving fragEquipInfo as it
			// was.
			if( frag_Info == null )
			{
				Welvavex.Base.Util.Logger.Assert( false , " InitPropInfoById frag_inf is Null for id:" + PropId );
				return;
			}
			
			// whole holds the id of a second equipment_info record, which is loaded into
			// fragEquipInfo.
			fragEquipInfo = equipment_info.GetDataById(frag_Info.whole);
		}
	}
}
