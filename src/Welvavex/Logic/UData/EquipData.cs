/*
 * Holds one equipment item that came either from the network (equipNet) or from a list record
 * (equip_List). Fresh fills in whichever of the two is missing through Formula_cs, then loads
 * equip_Info by the list id. Fresh therefore has to run before equip_Info is read. The cost and
 * sell helpers pass the whole object to Formula_cs.
 */
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Base.Util;
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData
{
	public class EquipData
	{
		public equipment 				 	  equipNet;
		public equipment_list.equipment_list_data equip_List;
		public equipment_info.equipment_info_data equip_Info;  
		public int 							  itemType;
		
		/// <summary>
		/// Each constructor sets one source and nulls the other, which is how Fresh decides which
		/// one to derive.
		/// </summary>
		public EquipData (Welvavex.Base.Db.equipment_list.equipment_list_data aEquipList, int itemtype )
		{
			equip_List = aEquipList;
			itemType = itemtype;
			equipNet = null;
		}
		
		public EquipData (equipment aEquip ,int itemtype)
		{
			equipNet = aEquip;
			itemType = itemtype;
			equip_List = null;
		}
		
		public void Fresh()
		{
			// When equipNet is set, equip_List is always rebuilt from it, even if a list record
			// was set as well.
			if(equipNet != null)
			{
				equip_List = Formula_cs.GetEquipListByNetEquip (equipNet);
			}
			else if(equip_List != null)
			{
				equipNet = Formula_cs.GetNetEquip (equip_List);
			}
			
			// Reads equip_List.id, so equip_List must be non-null once the branches above have
			// run.
			equip_Info = Formula_cs.GetEquipInfoById (equip_List.id);
		}
		
		public bool AcceleratorExChange(int cardListId )
		{
			return true;
		}
		
		public float GetStrengthenCost()
		{
			return Formula_cs.GetEquipStrengthenCost(this);
		}
		
		public float GetSellValue()
		{
			return Formula_cs.GetEquipmentSellValue(this);
		}
		
		public bool Sell(int cardListId, int equipId)
		{
			return true;
		}
		
		private void Accelerator_Net()
		{
		}			
	}
}
