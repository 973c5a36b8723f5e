/*
 * Shows a tower's level, up to four skill slots and a rotating 3D model inside a tab, reading
 * everything from LocalUserData. OnLoadAsset starts an async load of the UI prefab, and
 * OnLoadSkillFinished makes the instance the frame root, so the root exists only after that
 * callback. OnActive subscribes to the skill-tree event, switches the tower info frame's content
 * type and calls ReFresh. ReFresh requests the model prefab on every call, and its callback swaps
 * out the previous model. Asset references taken in the callbacks are held until OnRelease.
 */
using System;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.MLan;
using Welvavex.Logic.UData;
using Welvavex.Base.Res;

namespace Welvavex.Logic.UI.Frame
{
    public class TowerSkillTabFrame : GUIFrameDefaultImpl, TabContentFrameBase
    {
        /// <summary>
        /// Reference to the UI prefab, taken in OnLoadSkillFinished and released in OnRelease.
        /// </summary>
        protected AssetRef assetRef;
        /// <summary>
        /// Model instance from the latest load, destroyed when the next load completes so refreshes
        /// never stack models.
        /// </summary>
        protected GameObject last3DroleObject;
        /// <summary>
        /// Reference to the loaded model asset; each new load releases the previous one before
        /// storing its own.
        /// </summary>
        private AssetRef roleAssetRef;
        /// <summary>
        /// Set through SetWidget and may stay null, which is why ReFresh checks it.
        /// </summary>
        protected TabWidgets tabWidget;

        public int skill_type;
        public TowerSkillTabFrame(int id) : base(id) { }

        public override void OnRelease()
        {
            // Both references are released and nulled before the base call, so a second OnRelease
            // does not release them again.
            if (roleAssetRef != null)
            {
                roleAssetRef.Release();
                roleAssetRef = null;
            }
            if (assetRef != null)
            {
                assetRef.Release();
                assetRef = null;
            }
            base.OnRelease();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Each activation adds one handler and OnDeactive removes it; an activation without a
            // matching deactivation would run the handler twice per event.
            GUIEventMgr.funcs[GUIFrameEventID.eTowerSkill2SkillTree] += this.OnTowerSkill2SkillTree;
            // The cast assumes eTowerInfoFrame is always a TowerInfoTabFrame; any other frame type throws
            // InvalidCastException here.
            TowerInfoTabFrame towerInfoTabFrame = (TowerInfoTabFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTowerInfoFrame);
            // Value 2 is written on every activation so the info frame tracks the tab now showing.
            towerInfoTabFrame.ContentType = 2;
            UICommonUtil.ResetSelected();
            // ReFresh reads root, so OnLoadSkillFinished must already have run.
            ReFresh();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[GUIFrameEventID.eTowerSkill2SkillTree] -= this.OnTowerSkill2SkillTree;
            base.OnDeactive();
        }

        public void ReFresh()
        {
            if (tabWidget != null)
            {
                // The widget is refreshed before the skill panel, and a missing widget skips only
                // that step.
                tabWidget.ReFreshSomething();
            }
            ReFreshSkill();
        }

        private void ReFreshSkill()
        {
            // The model is requested again on each refresh, and the previous instance is only
            // replaced once the load completes.
            string path = "Buildings/Prefab/TS.prefab";
            // The callback is named by a string, so renaming OnLoad3DRoleFinished silently breaks
            // the model display.
            IResFact.Inst().LoadAssetAsync(path, this, "OnLoad3DRoleFinished", true);

            // The level shown comes from the building under key 1.
            root.transform.FindChild("propertyInfo/Stars/level_Num").gameObject.GetComponent<UILabel>().text = LocalUserData.GetInstance().buildingDatasDic[1].buildingListData.level.ToString();

            int skillid;
            // A missing key is treated as skill id 0, which the branch below shows as an empty
            // slot.
            if (LocalUserData.GetInstance().skillListDic.ContainsKey(1))
            {
                skillid = LocalUserData.GetInstance().skillListDic[1].skillData.skill_id;
            }
            else
            {
                skillid = 0;
            }
            // Nonzero id: the icon components are enabled and the localized passive-skill name is
            // shown; num1 to num4 are not written in this branch.
            if (skillid != 0)
            {
                // The same child is fetched twice, once by type name string for UITextureWrap and
                // once generically for UITexture, and both are toggled together.
                UITextureWrap skill_texture = (UITextureWrap)root.transform.Find("propertyInfo/Skill1_Info/Skill_Icon/Skill_Icon").GetComponent("UITextureWrap");
                UITexture sill_icon = root.transform.Find("propertyInfo/Skill1_Info/Skill_Icon/Skill_Icon").GetComponent<UITexture>();
                sill_icon.enabled = true;
                skill_texture.enabled = true;
                // The name key comes from Formula_cs.GetPassiveSkillByID and is translated through
                // MLangMgr.
                root.transform.FindChild("propertyInfo/Skill1_Info/skill_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetPassiveSkillByID(skillid).skill_name);
            }
            else
            {
                // Empty slot: both icon components are hidden and the name and all four number
                // labels are cleared, so data left from an earlier refresh is wiped.
                UITextureWrap skill_texture = (UITextureWrap)root.transform.Find("propertyInfo/Skill1_Info/Skill_Icon/Skill_Icon").GetComponent("UITextureWrap");
                UITexture sill_icon = root.transform.Find("propertyInfo/Skill1_Info/Skill_Icon/Skill_Icon").GetComponent<UITexture>();
                sill_icon.enabled = false;
                skill_texture.enabled = false;
                root.transform.FindChild("propertyInfo/Skill1_Info/skill_name").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill1_Info/num1").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill1_Info/num2").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill1_Info/num3").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill1_Info/num4").gameObject.GetComponent<UILabel>().text = "";

            }

            // Same pattern as above: skill key 2 fills Skill2_Info.
            int skillid1;
            if (LocalUserData.GetInstance().skillListDic.ContainsKey(2))
            {
                skillid1 = LocalUserData.GetInstance().skillListDic[2].skillData.skill_id;
            }
            else
            {
                skillid1 = 0;
            }
            if (skillid1 != 0)
            {
                UITextureWrap skill_texture = (UITextureWrap)root.transform.Find("propertyInfo/Skill2_Info/Skill_Icon/Skill_Icon").GetComponent("UITextureWrap");
                UITexture sill_icon = root.transform.Find("propertyInfo/Skill2_Info/Skill_Icon/Skill_Icon").GetComponent<UITexture>();
                sill_icon.enabled = true;
                skill_texture.enabled = true;
                root.transform.FindChild("propertyInfo/Skill2_Info/skill_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetPassiveSkillByID(skillid1).skill_name);
            }
            else
            {
                UITextureWrap skill_texture = (UITextureWrap)root.transform.Find("propertyInfo/Skill2_Info/Skill_Icon/Skill_Icon").GetComponent("UITextureWrap");
                UITexture sill_icon = root.transform.Find("propertyInfo/Skill2_Info/Skill_Icon/Skill_Icon").GetComponent<UITexture>();
                sill_icon.enabled = false;
                skill_texture.enabled = false;
                root.transform.FindChild("propertyInfo/Skill2_Info/skill_name").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill2_Info/num1").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill2_Info/num2").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill2_Info/num3").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill2_Info/num4").gameObject.GetComponent<UILabel>().text = "";

            }

            // Skill key 3 fills Skill3_Info, handled exactly like key 1.
            int skillid2;
            if (LocalUserData.GetInstance().skillListDic.ContainsKey(3))
            {
                skillid2 = LocalUserData.GetInstance().skillListDic[3].skillData.skill_id;
            }
            else
            {
                skillid2 = 0;
            }
            if (skillid2 != 0)
            {
                UITextureWrap skill_texture = (UITextureWrap)root.transform.Find("propertyInfo/Skill3_Info/Skill_Icon/Skill_Icon").GetComponent("UITextureWrap");
                UITexture sill_icon = root.transform.Find("propertyInfo/Skill3_Info/Skill_Icon/Skill_Icon").GetComponent<UITexture>();
                sill_icon.enabled = true;
                skill_texture.enabled = true;
                root.transform.FindChild("propertyInfo/Skill3_Info/skill_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetPassiveSkillByID(skillid2).skill_name);
            }
            else
            {
                UITextureWrap skill_texture = (UITextureWrap)root.transform.Find("propertyInfo/Skill3_Info/Skill_Icon/Skill_Icon").GetComponent("UITextureWrap");
                UITexture sill_icon = root.transform.Find("propertyInfo/Skill3_Info/Skill_Icon/Skill_Icon").GetComponent<UITexture>();
                sill_icon.enabled = false;
                skill_texture.enabled = false;
                root.transform.FindChild("propertyInfo/Skill3_Info/skill_name").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill3_Info/num1").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill3_Info/num2").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill3_Info/num3").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill3_Info/num4").gameObject.GetComponent<UILabel>().text = "";

            }

            // Skill key 4 fills Skill4_Info, handled exactly like key 1.
            int skillid3;
            if (LocalUserData.GetInstance().skillListDic.ContainsKey(4))
            {
                skillid3 = LocalUserData.GetInstance().skillListDic[4].skillData.skill_id;
            }
            else
            {
                skillid3 = 0;
            }
            if (skillid3 != 0)
            {
                UITextureWrap skill_texture = (UITextureWrap)root.transform.Find("propertyInfo/Skill4_Info/Skill_Icon/Skill_Icon").GetComponent("UITextureWrap");
                UITexture sill_icon = root.transform.Find("propertyInfo/Skill4_Info/Skill_Icon/Skill_Icon").GetComponent<UITexture>();
                sill_icon.enabled = true;
                skill_texture.enabled = true;
                root.transform.FindChild("propertyInfo/Skill4_Info/skill_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetPassiveSkillByID(skillid3).skill_name);
            }
            else
            {
                UITextureWrap skill_texture = (UITextureWrap)root.transform.Find("propertyInfo/Skill4_Info/Skill_Icon/Skill_Icon").GetComponent("UITextureWrap");
                UITexture sill_icon = root.transform.Find("propertyInfo/Skill4_Info/Skill_Icon/Skill_Icon").GetComponent<UITexture>();
                sill_icon.enabled = false;
                skill_texture.enabled = false;
                root.transform.FindChild("propertyInfo/Skill4_Info/skill_name").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill4_Info/num1").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill4_Info/num2").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill4_Info/num3").gameObject.GetComponent<UILabel>().text = "";
                root.transform.FindChild("propertyInfo/Skill4_Info/num4").gameObject.GetComponent<UILabel>().text = "";

            }
        }
        public virtual void OnLoad3DRoleFinished(string name, AssetRef asset)
        {
            // Adds a reference on every load and drops the one held from the previous load.
            asset.AddRef();
            if (roleAssetRef != null) roleAssetRef.Release();
            roleAssetRef = asset;

            // Destroying the old instance first keeps one model on screen even when ReFresh runs
            // repeatedly.
            if (last3DroleObject != null) GameObject.Destroy(last3DroleObject);

            // The pivot's pose is reset on every load to Euler (270, 60, 0) and a local offset of
            // 0, -90, 0; the model is then placed at the pivot's origin.
            GameObject heroTransformRoot = GetRoot().transform.FindChild("heroShow/mode").gameObject;

            Quaternion rot = Quaternion.identity;
            rot.eulerAngles = new Vector3(270f, 60f, 0f);
            heroTransformRoot.transform.localRotation = rot;
            heroTransformRoot.transform.localPosition = new Vector3(0f, -90f, 0f);

            // The model is instantiated at the world origin and then parented, so its local
            // transform is set only after parenting.
            GameObject heroObj = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            last3DroleObject = heroObj;
            heroObj.transform.parent = heroTransformRoot.transform;
            heroObj.transform.localScale = Vector3.one;

            heroObj.transform.localPosition = Vector3.zero;
            heroObj.transform.localRotation = Quaternion.identity;
            // The final scale is a uniform 20, replacing the scale of one set just after
            // parenting.
            heroObj.transform.localScale = new Vector3(20, 20, 20);

            heroObj.layer = 9;

            // GetComponentsInChildren includes the root's own transform, so this loop also sets
            // the root's layer, and every descendant renders on layer 9.
            foreach (Transform tr in heroObj.GetComponentsInChildren<Transform>())
            {
                tr.gameObject.layer = 9;
            }
        }

        public void SetTabBaseFrame(GUIFrame frame)
        {
        }

        public void SetWidget(TabWidgets aWidget)
        {
            this.tabWidget = aWidget;
        }
        public override void OnLoadAsset()
        {

            base.OnLoadAsset();
            // The callback is named by a string; until OnLoadSkillFinished runs the frame has no
            // root.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/TowerSkill.prefab", this, "OnLoadSkillFinished", true);

        }
        /// <summary>
        /// Instantiates the UI prefab and makes it the frame root; the AddRef here is paired with
        /// the Release in OnRelease.
        /// </summary>
        protected virtual void OnLoadSkillFinished(string name, AssetRef asset)
        {
            GameObject obj = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;


            this.assetRef = asset;
            asset.AddRef();
            SetRoot(obj);
        }
        /// <summary>
        /// The command string must be an integer skill type; int.Parse throws FormatException
        /// otherwise. The value is stored before forwarding to eSkillsTree so it can be read from this
        /// frame.
        /// </summary>
        private void OnTowerSkill2SkillTree(GameObject go, UnityEngine.Object obj, string command)
        {
            this.skill_type = int.Parse(command);
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eSkillsTree, true);
        }
    }
}
