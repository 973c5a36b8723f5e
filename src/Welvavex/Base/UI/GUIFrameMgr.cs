/*
 * Declares the contract for a UI frame manager. It covers a Start, Update and Shutdown lifecycle,
 * building, activating and destroying frames by int id, forward and back navigation, modal display
 * and ordering, the UI roots and cameras, and Lua-driven frames.
 */
using Welvavex;
using Welvavex.Base.UI;
using UnityEngine;

namespace Welvavex.Base.UI
{
    public partial interface GUIFrameMgr
    {
        void Start();
        void Shutdown();
        void Update();
        /// <summary>
        /// T must derive from GUIFrame, and the resource type defaults to EGAT_AUTO_SCALE when left
        /// out.
        /// </summary>
        T BuildFrame<T>(int id, GUIAssetType.EResoType type = GUIAssetType.EResoType.EGAT_AUTO_SCALE) where T : GUIFrame;
        void ForwardFrame(int id, bool aCloseCurrentFrame = true);
        void Bottom4FrameStack(bool aCleanAll = false);
        void BackFrame();
        bool Active(int id);
        bool Deactive(int id, bool unloadAsset = true);
        void DestroyFrame(int id);
        GUIFrame GetFrame(int id);
        bool IsActive(int id);
        void ShowModal(int id, bool withOutColldier=true);
        bool IsModalFrame(int id);
        void ReleaseAllModal();
        void BringToFront(int id, bool alwaysTop = false);
        void BringToBack(int id);  
        Camera GetDefaultUICamera();
        GameObject GetUIRoot();
        GameObject GetUIPopRoot();
        Camera GetUIPopRootCamera();
        void OpenBattleMask(string target);
        void ManageTeachingSkillHand(string target);
		int InsertGameObjectsDic(string go_path, int id);
		GameObject FindGameObject(int handleID);
        void initUILua();
        void CallMethod(string msg);
        void BuildLuaFrame(ELuaFrameType luaframe);
        void DestroyLuaFrame(ELuaFrameType luaframe);
        Camera OnUIAnchorGetCamera(UIAnchor anchor);
    }
}
