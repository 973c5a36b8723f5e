/*
 * Default package that keeps its items in one list, along with a capacity value and a type tag.
 * Items fall into two groups by slot position: positions up to 4 form the equipment group and
 * higher ones the treasure group. GetPlayerPackageDic rebuilds an id-keyed dictionary of one group
 * from the list on every call, and RemoveItem and subclasses use it to find items. The list is the
 * single store, and the dictionaries are throwaway views of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.PlayerPackage.Implement
{
    public class PlayerPackageDefaultImpl : IPlayerPackage
    {
        private EPlayerPackageType ePackageType;
        private float capacity;
        private List<IPackageItem> itemList = new List<IPackageItem>();

        #region IPlayerPackage 成员
        public PlayerPackageDefaultImpl(EPlayerPackageType pType)
        {
            ePackageType = pType;
        }

        /// <summary>
        /// Every item, new and existing, must carry EquipData, because its slot position is read
        /// for the comparison.
        /// </summary>
        public void AddItem(IPackageItem item)
        {
            for (int i = 0, max = itemList.Count; i < max; i++)
            {
				EPlayerPackageType type1 = GetPackType(((EquipData)itemList[i].GetData()).equip_Info.pos);
				EPlayerPackageType type2 = GetPackType(((EquipData)item.GetData()).equip_Info.pos);			
                // A duplicate means the same id within the same group, so equal ids in the
                // equipment and treasure groups may coexist. A duplicate is asserted but is still
                // appended after the loop.
                if (itemList[i].Id()== item.Id() && type1 == type2 )
                {
                    Logger.Assert(false,"error! duplicate packageItem id = "+item.Id()+" type= "+type2);
                    break;
                }
            }
            itemList.Add(item);
        }

        public EPlayerPackageError CheckPackageCanRemove(IPackageItem item)
        {            
            return EPlayerPackageError.eOk;
        }

        public void RemoveItem(IPackageItem item)
        {
            if (!itemList.Contains(item))
            {
                return;
            }
            itemList.Remove(item);
        }
        /// <summary>
        /// Removes by id within the group picked by the record's slot position, so any record with
        /// a matching id and group removes the stored wrapper, even if it is a different object.
        /// </summary>
        public void RemoveItem(EquipData itemData)
        {
            if (!GetPlayerPackageDic(GetPackType(itemData.equip_Info.pos)).ContainsKey(itemData.equipNet.id))
            {
                return;
            }
            IPackageItem item = GetPlayerPackageDic(GetPackType(itemData.equip_Info.pos))[itemData.equipNet.id];
            if (item == null)
            {
                return;
            }
            itemList.Remove(item);
        }

        /// <summary>
        /// For example, pos 5 gives eTreasure, while pos 4, pos 0 or any negative value gives
        /// eEquipment; eEquipFragment is never returned.
        /// </summary>
        public EPlayerPackageType GetPackType(int pos)
        {
            EPlayerPackageType type = EPlayerPackageType.eEquipment;
            if (pos > 4)
            {
                type = EPlayerPackageType.eTreasure;
            }
           
            return type;
        }
        public virtual void UpdateItem(IPackageItem item)
        {
        }

        public void SetPackageCapacity(float aCap)
        {
            capacity = aCap;
        }

        public float GetPackageCapacity()
        {
            return capacity;
        }

        public void Clear()
        {
            capacity = 0;
            itemList.Clear();
        }
        public List<IPackageItem> GetPlayerPackageList()
        {
            // Returns the live list rather than a copy, so any change a caller makes to it changes
            // the package.
            return itemList;
        }

        /// <summary>
        /// A new dictionary is built on each call by scanning the list. Because Dictionary.Add
        /// throws on a repeated key, two items with the same id in one group make this throw. Any
        /// other type, such as eEquipFragment, is asserted and yields an empty dictionary.
        /// </summary>
        public Dictionary<Int32, IPackageItem> GetPlayerPackageDic(EPlayerPackageType type = EPlayerPackageType.eEquipment)
        {
            Dictionary<Int32, IPackageItem> dic = new Dictionary<int,IPackageItem>();
            switch (type)
           {
                case EPlayerPackageType.eTreasure:
                    for (int i = 0, max = itemList.Count; i < max; i++)
                    {
                        EquipData data = ((EquipData)itemList[i].GetData());
                        if (data.equip_Info.pos > 4)
                        {
                            dic.Add(data.equipNet.id, itemList[i]);
                        }
                    }
                    break;
                    
                case EPlayerPackageType.eEquipment:
                    for (int i = 0, max = itemList.Count; i < max; i++)
                    {
                        EquipData data = ((EquipData)itemList[i].GetData());
                        if (data.equip_Info.pos <= 4)
                        {
                            dic.Add(data.equipNet.id, itemList[i]);
                        }
                    }
                    break;
                   
                default :
                    Logger.Assert(false, "error! invalid type=" + type);                   
                    break;                               
           }                    
           return dic;
        }
                   
        public readonly string packageIslock = "Package is Locked!";
        public readonly string outOfWeight = "Package is OutOfWeight!";
        public readonly string packageIsFull = "Package is Full!";
        public readonly string itemOverMaxCount = "Item Count is Max!";

        #endregion
    }
}
