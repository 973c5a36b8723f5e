/*
 * Equipment package that extends the default one with slot-aware updates. UpdateItem looks up an
 * incoming item by id in the group its slot position selects. A known id refreshes the stored
 * wrapper's record. A new id is added, but first the wrapper that the same team already wears in
 * that exact slot is evicted. GetSamePosEquip collects items by exact slot position across both
 * groups.
 */
using System;
using System.Collections.Generic;
using Welvavex.Logic.PlayerPackage.Implement;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.PlayerPackage
{
    public class EquipPackageCommonDef
    {
        public const Int32 AllEquipPackageId = 0;
        //无饰品部件                                                              
        public const Int32 TreasureO = 4;
        //2个饰品栏位                                                               
        public const Int32 TreasureT = 5;
    }
    public class PlayerEquipmentPackage : PlayerPackageDefaultImpl
    {
        static PlayerEquipmentPackage instance;
        private PlayerEquipmentPackage(EPlayerPackageType pType)
            : base(pType)
        { }

        static public PlayerEquipmentPackage GetInstance(EPlayerPackageType pType)
        {
            if (instance == null)
            {
                instance = new PlayerEquipmentPackage(pType);
            }
            return instance;
        }
        static public PlayerEquipmentPackage GetNewInstance(EPlayerPackageType pType)
        {
            return new PlayerEquipmentPackage(pType);
        }
        /// <summary>
        /// Known ids are updated in place. A new item worn by a team (team_index not 0) replaces
        /// the first item that team already wears in that same slot, so one slot holds one worn item.
        /// </summary>
        public override void UpdateItem(IPackageItem item)
        {
            base.UpdateItem(item);
            if (item == null || item.GetData() == null)
            {
                return;
            }
            // The cast requires an EquipmentItem; any other non-null IPackageItem kind throws
            // here.
            EquipmentItem equipItem = (EquipmentItem)item;
            EquipData updateItemData = equipItem.GetData() as EquipData;
            Int32 id = equipItem.Id();
            if (GetPlayerPackageDic(GetPackType(updateItemData.equip_Info.pos)).ContainsKey(id))
            {
                // The stored wrapper is kept and only its record is replaced, so callers holding
                // that wrapper see the new data.
                GetPlayerPackageDic(GetPackType(updateItemData.equip_Info.pos))[id].Update(updateItemData);
            }
            else
            {
                // Items with team index 0 are added without replacing anything, so several of them
                // may share a slot.
                if (updateItemData.equipNet.team_index != 0)
                {
                    Int32 pos = updateItemData.equip_Info.pos;
                    List<IPackageItem> items = GetSamePosEquip((EequipType)pos);
                    // Example: team 2 wears A at pos 3, and B arrives for pos 3 and team 2; A is
                    // removed and B is added. Only the first match is replaced.
                    IPackageItem item1 = items == null ? null : items.Find(x => ((EquipData)x.GetData()).equipNet.team_index == updateItemData.equipNet.team_index);
                    if (item1 != null)
                    {
                        RemoveItem(item1);
                        AddItem(equipItem);
                    }
                    else
                    {
                        AddItem(equipItem);
                    }
                }
                else
                {
                    AddItem(equipItem);
                }
            }
        }


        public List<IPackageItem> GetSamePosEquip(EequipType eType)
        {
            List<IPackageItem> itemList = new List<IPackageItem>();
            if (GetPlayerPackageList() == null) return null;
            EquipData equipData = null;
            for (int i = 0; i < GetPlayerPackageList().Count; i++)
            {
                IPackageItem item = GetPlayerPackageList()[i];
                if (item == null) continue;
                equipData = (EquipData)item.GetData();
                if (equipData == null) continue;
                // Matches the exact position rather than the group, so treasure slots 5 and above
                // are compared one by one.
                if (eType == (EequipType)equipData.equip_Info.pos)
                {
                    itemList.Add(item);
                }
            }
            return itemList;
        }
    }
}
