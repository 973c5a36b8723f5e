/*
 * Static UI helpers: shared selection colours, role icon prefab loading, input switching on the
 * default UI camera, and a waiting-block event. Icon paths are built as IconPrefabPath + type +
 * "_L" or "_S" + ".prefab". EnableUIInput and IsUIInputEnabled both reach the UICamera component
 * through GUIFrameMgrFactory's default UI camera, so they need that camera to exist and carry the
 * component.
 */
using Welvavex.Base.Event;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Base.Util;

using UnityEngine;

namespace Welvavex.Logic.UI
{
    public class UIUtil
    {
        public static Color selectedColor = new Color(1f, 1f, 1f, 1f);
        public static Color unSelectedColor = new Color(0.6f, 0.6f, 0.6f, 1f);

        public static Color selectedTweenColor = new Color(0.6f, 1.0f, 0.2f, 1.0f);

        public const string IconPrefabPath = "UI/Prefab/Icon/";
        public const string prefabSuffix = ".prefab";

        public static GameObject GetRoleIcon(string aType, int aSize)
        {
            // Any size other than L gives "_S"; e.g. type "X" with L loads
            // "UI/Prefab/Icon/X_L.prefab".
            string size = (aSize == (int)EnumRoleIconSize.L ? "_L":"_S") + prefabSuffix;
            // A null, empty or whitespace-only type returns null without loading anything.
            if (null != aType && !string.IsNullOrEmpty(aType.Trim()))
            {
                AssetRef ar = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(UIUtil.IconPrefabPath + aType + size, true);
                return GameObject.Instantiate(ar.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            }
            return null;
        }
        /// <summary>
        /// Returns the bare name, e.g. "X_S", without folder or suffix; GetRoleIconWidget adds both
        /// back when given that name.
        /// </summary>
        public static string GetRoleIconName(string aType, int aSize)
        {
            string size = aSize == (int)EnumRoleIconSize.L ? "_L" : "_S";
            return aType + size;
        }

        public static UnityEngine.Object GetRoleIconWidget(string aName)
        {
            // Returns the loaded asset itself, not an instance; callers instantiate it.
            AssetRef ar = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(UIUtil.IconPrefabPath + aName + prefabSuffix, true);
            UnityEngine.Object obj = ar.Asset;
            Logger.Assert(obj != null, "UIUtile ---- )): GetRoleIconWidget null!!");
            return obj;
        }

        public static void EnableUIInput(bool enable)
        {
            Logger.LogError("EnableUIInput " + enable);
            Camera ca = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            UICamera uiCa = ca.GetComponent<UICamera>();
            // Mouse input is turned off whatever enable is; touch, keyboard and controller follow
            // the flag.
            uiCa.useMouse = false;
            uiCa.useTouch = enable;
            uiCa.useKeyboard = enable;
            uiCa.useController = enable;
        }

        public static bool IsUIInputEnabled()
        {
            bool enable = false;
            Camera ca = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            UICamera uiCa = ca.GetComponent<UICamera>();
            // Only useTouch is read; this matches EnableUIInput, which sets touch, keyboard and
            // controller together.
            enable = uiCa.useTouch;
            return enable;
        }

        /// <summary>
        /// Passing false sends the same event with block off, which lifts the block.
        /// </summary>
        public static void BlockScreenForWaiting(bool block = true)
        {
            //屏蔽屏幕点击,点击的话，服务器的结果还没有回调
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(new Welvavex.Logic.Util.Event_WaitingBlock(block));
        }
    }
}
