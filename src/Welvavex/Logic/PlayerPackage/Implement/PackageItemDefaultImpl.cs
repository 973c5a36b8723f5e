/*
 * Abstract base that leaves every IPackageItem operation to subclasses; its constructor accepts
 * the wrapped item but stores nothing, so each subclass keeps its own reference.
 */
using Welvavex.Logic.UData;
using Welvavex.Base.Util;

namespace Welvavex.Logic.PlayerPackage.Implement
{
    public abstract class PackageItemDefaultImpl : IPackageItem
    {
        #region IPackageItem 成员

        public abstract void Add();

        public abstract void Remove();

        public abstract void Update(object obj);

        public abstract int Id();

        public abstract float GetItemWeight();

        public abstract float GetItemCount();

        public abstract float GetItemMaxCount();

        public abstract object GetData();

        #endregion

        public PackageItemDefaultImpl(object item) { }
    }
}
