/*
 * Defines a fragment item kind and a package class for fragments. FragmentItem stores nothing it
 * is given: its id is always -1, its data is null, and its weight, count and max count are 1.
 * PlayerEquipFragmentPackage adds only construction to the default package, giving either one
 * lazily created shared instance or a fresh one per call.
 */
using Welvavex.Logic.PlayerPackage.Implement;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.PlayerPackage
{
    public class FragmentItem : PackageItemDefaultImpl
    {
        int count = 0;
        public FragmentItem(object equip)
            : base(equip)
        {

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

        public override int Id()
        {
            return -1;
        }

        public override void Update(object obj)
        {
            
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
            return null;
        }

        #endregion
    }

    public class PlayerEquipFragmentPackage : PlayerPackageDefaultImpl
    {
        static PlayerEquipFragmentPackage instance;
        private PlayerEquipFragmentPackage(EPlayerPackageType pType)
            : base(pType)
        { }

        /// <summary>
        /// The type argument matters only on the first call; later calls return the existing
        /// package whatever type they pass.
        /// </summary>
        static public PlayerEquipFragmentPackage GetInstance(EPlayerPackageType pType)
        {
            if (instance == null)
            {
                instance = new PlayerEquipFragmentPackage(pType);
            }
            return instance;
        }
        static public PlayerEquipFragmentPackage GetNewInstance(EPlayerPackageType pType)
        {
            return new PlayerEquipFragmentPackage(pType);
        }
    }
}
