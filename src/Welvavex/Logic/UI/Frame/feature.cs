/*
 * Interfaces and a callback for UI frames: tab reordering and switching, tab selection, deferred
 * refresh with untyped data, access to the selected role and equipment, and a stage id getter and
 * setter.
 */
namespace Welvavex.Logic.UI.Frame
{
    public interface ITabChange
    {
        void OnReOrderTag(int _id, UnityEngine.GameObject _tabGo);
        bool OnChangeTab(UnityEngine.GameObject lastGo, UnityEngine.GameObject newGo);
    }

    public delegate bool OnTabSelectedCb(bool selected);

    public interface IFrameNeedLazyFresh
    {
        void LazyFresh(object data);
        UnityEngine.GameObject LazyGetRoot();
    }

    public interface IFrameWithEquipInfo
    {
        Welvavex.Logic.UData.RoleData GetRoleData();
        int                     GetSelectedFormId();
        int                     GetTabNum();
        Welvavex.Logic.UData.EquipData  GetEquipData();
    }

    public interface IDottDetailBaseFrame
    {
        int GetdottStageId();

        void SetdottStageId(int value);
    }
}
