/*
 * Row data types for grid cells: each type holds a page number and a back type, plus a package
 * item, a completion flag or an id.
 */
using UnityEngine;

using Welvavex.Base.Util;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Logic.PlayerPackage;

namespace Welvavex.Logic.UI.Frame
{
    class PackageItem : GridContentUserData
    {
        public IPackageItem item;
    }

    /// <summary>
    /// Adds a page and a back type to a package item.
    /// </summary>
    class EquipCardData : PackageItem
    {
        public int page;
        public int backType;
    }

    class FragmentData : GridContentUserData
    {
        public int page;
        public int isComp;
        public int backType;
    }

    class PropPackData : GridContentUserData
    {
        public int page;
        public int id;
        public int backType;
    }

}
