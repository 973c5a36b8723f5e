/*
 * A popup frame that describes a single item (a hero card, hero soul card, soldier card, piece of
 * equipment or rune) on a shared prefab. Show branches on para.item_type, casts para to the
 * matching parameter subclass, and fills the name, level and explanation labels from localized
 * text ids. It then draws the item icon through a UICommonUtil helper. Only the equipment branch
 * keeps the equipment info panel visible, and it fills that panel through an EquipCardMono. The
 * daily-text line and the close behaviour depend on whether the frame type is check-in, as in the
 * text-only popup.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Base.MLan;
using Welvavex.Logic.UI.MonoHandler;
using Welvavex.Base.Db;

namespace Welvavex.Logic.UI.Frame
{
    public class PopUpWinFrame : GUIFrameDefaultImpl
    {
        public const string LV = "Title/lv";
        public const string LV_NUM = "Title/lv_num";
        public const string NAME = "Title/name";
        public const string DAILY_TEXT = "Text/daily_text";
        public const string EXPLAIN_TEXT = "Text/explan_text";
        public const string ICON = "Icon";
        public const string EQUIP_INFO = "Equit_Info";
        public const string PRO1 = "Equit_Info/Pro1/pro";
        public const string PRO2 = "Equit_Info/Pro2/pro";
        public const string PRO3 = "Equit_Info/Pro3/pro";
        public const string PRO4 = "Equit_Info/Pro4/pro";
        public const string CLOSE_BTN = "Button/CloseBtn";

        /// <summary>
        /// Its runtime type must match item_type, for example a PressParaRune when item_type is
        /// eIDTypeRune; otherwise the 'as' cast yields null and Show throws a
        /// NullReferenceException.
        /// </summary>
        public PressParaBase para;

        public PopUpWinFrame(int id) : base(id) { }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void OnActive()
        {
            base.OnActive();

            GUIEventMgr.funcs[GUIFrameEventID.eCloseCSBPopUp] += OnClose;

            Show();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[GUIFrameEventID.eCloseCSBPopUp] -= OnClose;
            base.OnDeactive();
        }

        public void Show()
        {
            // Both variables hold text ids rather than strings; every branch turns them into
            // display text through MLangMgr.
            int name = 0, description = 0;
            GameObject icon = GetRoot().transform.Find(ICON).gameObject;
            // The hero card branch hides the equipment panel and writes the card level into
            // LV_NUM. It leaves the LV label as the prefab has it, and it formats the description
            // with the single argument " &&" instead of reading it as plain text.
            if (para.item_type == EIDType.eIDTypeHeroCard)
            {
                GetRoot().transform.Find(EQUIP_INFO).gameObject.SetActiveRecursively(false);
                name = (para as PressParaHeroCard)._data.name;
                description = (para as PressParaHeroCard)._data.description;
                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(name);
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text =
                    (para as PressParaHeroCard)._data.level.ToString();
                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text =
                    MLangMgr.Inst().GetTextById(description, new string[] { " &&" });


                UICommonUtil.MakeHeroCard((para as PressParaHeroCard)._data, icon);
            }
            else if (para.item_type == EIDType.eIDTypeHeroSoulCard)
            {

                // Soul, soldier and rune cards all hide the equipment panel and clear both level
                // labels, because these items show no level here.
                GetRoot().transform.Find(EQUIP_INFO).gameObject.SetActiveRecursively(false);

                GetRoot().transform.Find(LV).gameObject.GetComponent<UILabel>().text = string.Empty;
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text = string.Empty;

                name = (para as PressParaHeroSoulCard)._data.name;
                description = (para as PressParaHeroSoulCard)._data.description;

                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(name);

                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text =
                    MLangMgr.Inst().GetText(description);


                UICommonUtil.MakeSoulCard((para as PressParaHeroSoulCard)._data, para.item_num, icon, true);
            }
            else if (para.item_type == EIDType.eIDTypeSoldierCard)
            {
                GetRoot().transform.Find(EQUIP_INFO).gameObject.SetActiveRecursively(false);

                GetRoot().transform.Find(LV).gameObject.GetComponent<UILabel>().text = string.Empty;
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text = string.Empty;

                // For an enemy soldier, the name and description ids come from the role table
                // entry looked up by army_id. For the player's own soldier, they come straight
                // from the card data. The same flag is passed on to MakeSoldierCard.
                bool isEnemy = (para as PressParaSoldierCard).isEnemy;
                if (isEnemy)
                {
                    role_info.role_info_data data = Formula_cs.GetRoleInfo((para as PressParaSoldierCard)._data.army_id);
                    name = data.role_name;
                    description = data.role_describe;
                }
                else
                {
                    name = (para as PressParaSoldierCard)._data.name;
                    description = (para as PressParaSoldierCard)._data.description;
                }

                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text =
                    MLangMgr.Inst().GetText(name);

                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text =
                    MLangMgr.Inst().GetText(description);

                UICommonUtil.MakeSoldierCard((para as PressParaSoldierCard)._data, para.item_num, icon, isEnemy, true);
            }
            else if (para.item_type == EIDType.eIDTypeEquipment)
            {
                // Equipment is the only branch that leaves the equipment panel active. Its level
                // label is always set to "1", whatever the item's data holds.
                name = (para as PressParaEquip)._data.name;
                description = (para as PressParaEquip)._data.description;

                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(name);
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text = "1";
                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text =
                    MLangMgr.Inst().GetText(description);

                EquipCardMono equipCardMono =
                    GetRoot().transform.FindChild(EQUIP_INFO).GetComponent(typeof(EquipCardMono)) as EquipCardMono;
                equipment_list.equipment_list_data _data = Formula_cs.GetEquipListByEquipInfo((para as PressParaEquip)._data);
                // The list entry is derived from the item's equipment info. The object is
                // refreshed before it is assigned to mData, and FreshCard runs only after that
                // assignment.
                EquipData d = new EquipData(_data,2);
                d.Fresh();
                equipCardMono.mData = d;

                equipCardMono.FreshCard();
                UICommonUtil.MakeEquipCardSquare((para as PressParaEquip).item, icon);
            }
            else if (para.item_type == EIDType.eIDTypeRune)
            {
                GetRoot().transform.Find(EQUIP_INFO).gameObject.SetActiveRecursively(false);

                GetRoot().transform.Find(LV).gameObject.GetComponent<UILabel>().text = string.Empty;
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text = string.Empty;

                name = (para as PressParaRune)._data.name;
                description = (para as PressParaRune)._data.des;

                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(name);

                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text =
                    MLangMgr.Inst().GetText(description);

                // Unlike the other branches, the rune icon is built from the id and count on
                // PressParaRune itself rather than from its _data.
                UICommonUtil.MakeRuneSquareCard((para as PressParaRune).item_id, (para as PressParaRune).item_num, icon, true);
            }

            // This step runs for every item type. An item type matched by none of the branches
            // above keeps the prefab's own label contents, but still gets its daily text set here.
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GetRoot().transform.Find(DAILY_TEXT).gameObject.GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                GetRoot().transform.Find(DAILY_TEXT).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(101109, new string[] { para.check_index.ToString() });
            }
        }

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            // The close event is shared, so OnClose runs only while this frame is active; check-in
            // popups release all modal frames, and any other popup steps back one frame.
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().BackFrame();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
            }
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // The load is asynchronous; the frame has no root until OnLoadFinished receives the
            // asset.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Popup_Window.prefab", this, "OnLoadFinished", true);
        }

        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject ui_mapscene = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(ui_mapscene);
        }
    }
}
