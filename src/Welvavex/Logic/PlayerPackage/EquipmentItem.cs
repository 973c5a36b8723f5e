/*
 * Wraps one EquipData record as a package item whose id is the record's network id. Weight, count
 * and max count are all fixed at 1, so each piece of equipment is one unstackable entry. Update
 * swaps in a newer record while keeping the same wrapper.
 */
using Welvavex.Logic.UData;
using Welvavex.Logic.PlayerPackage.Implement;

namespace Welvavex.Logic.PlayerPackage
{
    public class EquipmentItem : PackageItemDefaultImpl
    {
        int count = 0;
        EquipData item;
        public EquipmentItem(EquipData equip)
            : base(equip)
        {
            item = equip;
        }



        #region IPackageItem 成员

        public override void Add()
        {
            count++;
        }

        public override void Remove()
        {
            count--;
        }

        public override void Update(object obj)
        {
            // A null argument is ignored and the old record is kept; a non-null object that is not
            // EquipData makes the cast throw.
            EquipData equip = (EquipData)obj;
            if (equip == null)
            {
                return;
            }
            item = equip;
        }

        public override int Id()
        {
            return item.equipNet.id;
        }

        public override float GetItemWeight()
        {
            return 1;
        }

        public override float GetItemCount()
        {
            return 1;
        }

        public override float GetItemMaxCount()
        {
            return 1;
        }

        public override object GetData()
        {
            return item;
        }

        #endregion
    }
}
