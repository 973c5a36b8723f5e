/*
 * Shows a one-off card detail screen for a single role and keeps its skip tap switched off for a
 * short delay. Activation fills the labels and sprites from `rd` in `InitUI`, then asks for the
 * role's 3D prefab asynchronously. `OnLoad3DRoleFinished` attaches that model under `CARD_ROOT`
 * and hands its animation to the curve player there. A timer created in `OnActive` later calls
 * `EnableCollider`, which arms the skip event. `OnSkip` then leaves the screen, and `OnDeactive`
 * disarms the event again.
 */
using UnityEngine;
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using Welvavex.Base.Time;
using Welvavex.Base.MLan;
using Welvavex.Base.Db;
using Welvavex.Logic.Role;
using Welvavex.Base.Res;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.UI.Frame
{
    public class NoviceTeachingCardFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Child path under the frame root that receives the 3D model and carries the
        /// `PlayAnimForAnimCurve` component.
        /// </summary>
        public const string CARD_ROOT = "cut02_font/CH_guide";
		/// <summary>
		/// Role being displayed; set it before activation to show a specific role, otherwise
		/// `InitUI` falls back to the entry keyed 1 in `roleDatasDic`.
		/// </summary>
		public RoleData rd = null;
        /// <summary>
        /// Filled by `TimerFactory.Create` in `OnActive` and then passed to `Start` to run that
        /// same timer.
        /// </summary>
        private int timerId = 0;
        
        /// <summary>
        /// Chooses how `OnSkip` leaves: false goes back through the frame stack, true deactivates
        /// this frame by its ID.
        /// </summary>
        public bool is_show_mode = false;

		public NoviceTeachingCardFrame(int id):base(id)
        {
        }
        
        public override void OnActive()
        {
            base.OnActive();

            this.InitUI();

            // Clears the button event so an early tap does nothing until `EnableCollider` assigns
            // the skip event.
            GetRoot().GetComponent<global::BtnMonoHandler>().eventID = GUIFrameEventID.eNone;

            // Creates the delay timer with the value 3000, whose callback `EnableCollider` arms
            // skipping; the timer only runs once `Start` is called below.
            Welvavex.Base.Time.TimerFactory.GetInstance().Create(3000, this.EnableCollider, out this.timerId, false, false, true);
            
            Welvavex.Base.Time.TimerFactory.GetInstance().Start(this.timerId);
        }

        virtual public void OnLoad3DRoleFinished(string name, AssetRef asset)
        {
			// Takes a reference on the loaded asset so it stays held while the instance built from
			// it is shown.
			asset.AddRef ();
			GameObject _card_hero =(root.transform.FindChild(CARD_ROOT)).gameObject;
			Quaternion rot = Quaternion.identity;
			// Turns the model holder 141.7 degrees about Y; the model itself keeps an identity
			// local rotation below, so this sets the facing.
			rot.eulerAngles = new Vector3(0, 141.7f , 0);
			_card_hero.transform.localRotation = rot;
			
			GameObject _3DRoleObject = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			// The copy is only displayed here, so its `NavMeshAgent` component is removed right
			// after instantiation.
			GameObject.Destroy(_3DRoleObject.GetComponent<NavMeshAgent>());
			
			_3DRoleObject.transform.parent = _card_hero.transform;
			_3DRoleObject.transform.localScale = Vector3.one;
			_3DRoleObject.transform.localPosition = Vector3.zero;
			_3DRoleObject.transform.localRotation = Quaternion.identity;
			
			float scaleSection = 1.0f;
			_3DRoleObject.transform.localScale = new Vector3(scaleSection, scaleSection, scaleSection);
			
			_3DRoleObject.layer = (int)Layer.RoleFace;
			// `GetComponentsInChildren` includes the object's own transform, so every object in
			// the model's hierarchy ends up on the `RoleFace` layer.
			Transform[] childTransform = _3DRoleObject.GetComponentsInChildren<Transform>();
			foreach (var obj in childTransform)
			{
				obj.gameObject.layer = (int)Layer.RoleFace;
			}
			
			global::PlayAnimForAnimCurve con = _card_hero.GetComponent<global::PlayAnimForAnimCurve>();
			// Expects the prefab to have a child named `Root` with an `Animation`; if `Find`
			// returns null, reading `.gameObject` throws.
			con.animOwner = (_3DRoleObject.transform.Find("Root").gameObject).GetComponent<Animation>();
        }


        private void InitUI()
        {
            if (rd == null)
            {
                // Fallback when no caller assigned `rd`.
                rd = LocalUserData.GetInstance().roleDatasDic[1];
            }

			root.transform.FindChild ("property/Left/root/Label_PlayerName").gameObject.GetComponent<UILabel> ().text = Welvavex.Base.MLan.MLangMgr.Inst ().GetText (rd.roleHeroInfo.role_name); 
            root.transform.FindChild("property/Left/root/Icon").gameObject.GetComponent<UISprite>().spriteName =
                UtilForFrame.GetRoleHeadUISpriteByBasicAvatar(rd.roleHeroInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);
                
			// Both the Left and Right panels may carry an `EquipUnderHandler`, and each one found
			// is set from the role's career; a missing one is skipped.
			global::EquipUnderHandler eub = root.transform.Find ("property/Left/root").GetComponent (typeof(global::EquipUnderHandler)) as global::EquipUnderHandler;
			if (null != eub) {
				eub.SetState (rd.roleHeroInfo.soldiers_career);  
			}
			eub = root.transform.Find ("property/Right/root").GetComponent (typeof(global::EquipUnderHandler)) as global::EquipUnderHandler;
			if (null != eub) {
				eub.SetState (rd.roleHeroInfo.soldiers_career);  
			}
			
			root.transform.FindChild("property/Left/root/Number").gameObject.GetComponent<UILabel>().text =
				Formula_cs.ConvertCardNumber(rd.cardInfoData.number); 

			
			int suits = rd.cardInfoData.suits;
			root.transform.FindChild("property/Left/root/left_icon02").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suits);

			
			root.transform.FindChild("property/Left/root/Label_RoleDescription").gameObject.GetComponent<UILabel>().text =  MLangMgr.Inst().GetText(rd.roleHeroInfo.role_describe);
			root.transform.FindChild("property/Left/root/Label_restriction").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.roleHeroInfo.restriction);
			UILabel l = root.transform.FindChild("property/Right/root/Label_skillname").GetComponent("UILabel") as UILabel;
			l.text = Welvavex.Base.MLan.MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID(rd.roleHeroInfo.skill_id).skill_name);
			
			l = root.transform.FindChild("property/Right/root/Label_Text_career").GetComponent("UILabel") as UILabel;
			// `SetCareerName` and `SetCareerType` turn the career id into a text id for `GetText`.
			l.text = Welvavex.Base.MLan.MLangMgr.Inst().GetText(SetCareerName(rd.roleHeroInfo.soldiers_career));
			l= root.transform.FindChild ("property/Right/root/Label_atk_type").GetComponent("UILabel") as UILabel;
			l.text = MLangMgr.Inst().GetText(SetCareerType(rd.roleHeroInfo.soldiers_career));


            // `skillData` may be null; in that case both skill description labels keep whatever
            // text they already had.
            skill_active_info.skill_active_info_data skillData = Formula_cs.GetActiveSkillByID_WithOutNeg(rd.roleHeroInfo.skill_id);
            l = root.transform.FindChild("property/Right/root/Label_skilldescription").GetComponent("UILabel") as UILabel;
            {
                skill_active_info_data_Extend ex = Formula_cs.GetSkillActiveInfoData_Extend(rd, skillData);
                if (skillData != null)
                {
                    // Formats in two passes: the description is filled from the extended data,
                    // then the result is filled again from its `skillData`.
                    string content = MLangMgr.Inst().GetTextById(skillData.skill_description, (object)ex);
                    l.text = MLangMgr.Inst().GetTextById(content, (object)ex.skillData);
                }                        
            }   
			
			l = root.transform.FindChild("property/Right/root/Label_skilldescription2").GetComponent("UILabel") as UILabel;
			if (skillData != null)
			{
                l.text = MLangMgr.Inst().GetTextById(skillData.skill_description2, (string[])null);
			}

            // The skill icon is optional in the prefab, so its texture is set only when the node
            // exists.
            if (root.transform.FindChild("property/Right/root/Skill_Icon") != null)
                root.transform.FindChild("property/Right/root/Skill_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID(rd.roleHeroInfo.skill_id).skill_icon;

			string name = "Role/prefab/" + rd.roleHeroInfo.avatar_name + ".prefab";
            // The callback is named by a string, so this string must match the method name
            // `OnLoad3DRoleFinished`.
            IResFact.Inst().LoadAssetAsync(name, this, "OnLoad3DRoleFinished", true);



        }

        /// <summary>
        /// Maps career ids 1 to 4 to fixed text ids and returns 0 for any other id.
        /// </summary>
        private int SetCareerName(int id)
        {
            if (id == 1)
            {
                return 3032;
            }
            else if (id == 2)
            {
                return 3030;
            }
            else if (id == 3)
            {
                return 3031;
            }
            else if (id == 4)
            {
                return 3033;
            }
            return 0;
         
            }
        /// <summary>
        /// Same mapping style for the attack-type text: ids 1 to 4 map to fixed text ids, and any
        /// other id gives 0.
        /// </summary>
        private int SetCareerType(int id)
        {
            if (id == 1)
            {
                return 3006;
            } 
            else if (id == 2)
            {
                return 3003;
            }
            else if (id == 3)
            {
                return 3004;
            }
            else if (id == 4)
            {
                return 3005;
            }
            return 0;
        
        }
        private void EnableCollider()
        {
            // Called by the timer: assigns the skip event to the root button and subscribes
            // `OnSkip`, so taps now leave the screen.
            GetRoot().GetComponent<global::BtnMonoHandler>().eventID = GUIFrameEventID.eSkipTeachingGetCard;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSkipTeachingGetCard] += OnSkip;
        }
		public override void OnDeactive()
		{
            // The root may be absent at this point, so the event reset is guarded.
            if (null != GetRoot())
            {
                GetRoot().GetComponent<global::BtnMonoHandler>().eventID = GUIFrameEventID.eNone;
            }

            // Unsubscribing a delegate that was never added leaves the list unchanged, so
            // deactivating before the timer fired is harmless.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSkipTeachingGetCard] -= OnSkip;

            base.OnDeactive();
        }
        /// <summary>
        /// 跳出教学场景.
        /// </summary>
        private void OnSkip(GameObject go, UnityEngine.Object obj, string command)
        {
            if (!this.is_show_mode)
            {
                GUIFrameMgrFactory.GetInstance().BackFrame(); 
            }
            else {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eNoviceTeachingCardFrame,true);                
            }
        }

		public override void OnLoadAsset ()
		{
			base.OnLoadAsset();
            // Loads the frame's own prefab; `OnLoadFinished` turns it into the root that
            // `OnActive` and `InitUI` work on.
            IResFact.Inst().LoadAssetAsync("UI/Effect/noviceTeachingCard02.prefab", this, "OnLoadFinished", true);
		}

        private void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
			GameObject value = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;

			SetRoot(value);
        }


	}
}
