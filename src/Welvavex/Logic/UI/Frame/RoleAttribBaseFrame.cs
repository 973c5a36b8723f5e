/*
 * Displays the attributes of one role, chosen by Page from a role list taken from the tab frame or
 * from LocalUserData, by writing name, grade, icon, HP, attacks, defenses and combat power into
 * labels found by path under the frame root. OnLoadFinished instantiates the loaded asset, keeps a
 * reference and sets the root; OnRelease gives that reference back. OnActive calls ReFresh, which
 * refreshes the attached tab widget and then calls updataUI_property. A ChangePropertyMono is
 * looked up lazily under the tab frame's root and cached. SetDataSrc feeds it data, and
 * FlyPropertyChange plays it only after that lookup has succeeded.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.MLan;
using Welvavex.Base.Db;
using static Welvavex.Base.Db.card_list;
using Ionic.Zlib;
using Welvavex.Base.Util;
using System;
using Welvavex.Base.Res;
using System.Collections.Generic;

namespace Welvavex.Logic.UI.Frame
{
	public class RoleAttribBaseFrame : GUIFrameDefaultImpl, 	TabContentFrameBase
	{
		protected Welvavex.Base.Res.AssetRef assetRef;
		/// <summary>
		/// Index into mRoleSrcList; GetRoleListRoleData clamps values past the end to the last
		/// entry.
		/// </summary>
		protected int page;
		protected TabWidgets tabWidget;
		protected bool freshSoldierPlus;
		protected ChangePropertyMono changeProperty;
		public TabFrameBaseImpl tabBaseImpl;
		public RoleAttribBaseFrame(int id) : base(id)
		{
		}
		public int Page
		{
			get
			{
				return page;
			}
			set
			{
				page =value;
			}
		}
		
		public bool mFreshSoldierPlus{
			get {
		    	return freshSoldierPlus;
			}
		}
		public override void OnRelease()
		{
			base.OnRelease();
			if (assetRef != null)
			{
				// Clearing the field after Release lets the null check stop a second OnRelease
				// from releasing again.
				assetRef.Release();
				assetRef = null;
			}
		}
		public override void OnActive()
		{
			base.OnActive();
			// Each activation redraws, so the labels follow the current Page and data.
			ReFresh();
		}
		public override void OnDeactive()
		{
			base.OnDeactive();	
		}
		public  void SetTabBaseFrame(
			GUIFrame frame
			)
		{
			// A null frame keeps any previously set tabBaseImpl; a frame of another type makes the
			// cast throw.
			if (frame == null)
			{
				return;
			}

			tabBaseImpl = (TabFrameBaseImpl)(frame);
		}
		public  List<RoleData> mRoleSrcList
		{
			get
			{
				// An empty or missing tab list falls back to the local user's roles, so callers
				// never get an empty tab list.
				if (tabBaseImpl == null || tabBaseImpl.mRoleSrcList == null || tabBaseImpl.mRoleSrcList.Count <= 0)
				{
					return LocalUserData.GetInstance().roleDatas;
				}
				return tabBaseImpl.mRoleSrcList;
			}
		}
		public  RoleData GetRoleListRoleData(int index)
		{

			if (0 > index)
			{
				Logger.Assert(false," GetRoleListRoleData index is Wrong! index :" + index.ToString());
				return null;
			}

			if ( null == mRoleSrcList || mRoleSrcList.Count <= 0)
			{
				Logger.Assert(false," GetRoleListRoleData srcList has nothing!");
				return null;
			}

			// Steps index down to Count - 1 when it is past the end. For example, index 7 with 5
			// roles returns mRoleSrcList[4]. The getter is re-evaluated on every check.
			for ( ; index>=mRoleSrcList.Count; index--)
			{}

			return mRoleSrcList[index];
		}
		public void ReFresh()
		{
			Logger.LogMsg("ReFresh RoleAttribute");
			if (tabWidget != null)
			{
				tabWidget.ReFreshSomething();
			}
			updataUI_property();
		}
		/// <summary>
		/// Uses eTabFrameBaseImple from the frame manager when no tab frame is set or its root is gone.
		/// </summary>
		public  TabFrameBaseImpl GetTabBaseFrame()
		{
			if (tabBaseImpl == null || null == tabBaseImpl.GetRoot())
			{
				return (GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTabFrameBaseImple) as TabFrameBaseImpl);
			}
			return tabBaseImpl;
		}
		public  ChangePropertyMono InitChangeProMono()
		{
			if (null == changeProperty)
			{
				// The component is cached only once found; while it is null, the lookup repeats on
				// each call.
				changeProperty= (ChangePropertyMono)(GetTabBaseFrame().GetRoot().GetComponentInChildren(typeof(ChangePropertyMono))) ;
			}
			return changeProperty;
		}
		public void SetDataSrc(object diffCardList)
		{
			InitChangeProMono();
			if (null != changeProperty)
			{
				// With no ChangePropertyMono found, the data is dropped without error.
				changeProperty.SetDataSrc(diffCardList);
			}
		}
		public void FlyPropertyChange()
		{
			if (null == changeProperty)
			{
				return;
			}
			// This method does no lookup, so SetDataSrc or InitChangeProMono must have run first
			// or nothing is shown.
			changeProperty.BeginShow();
		}
		public void SetWidget(TabWidgets aWidget)
		{
			tabWidget = aWidget;
		}
		public virtual void OnBack()
		{
		}
		public  virtual void OnClose()
		{
		}
		public  virtual void ChangePage()
		{
		}
		public  virtual void UpdateUI_Soldier()
		{
			// Unlike GetRoleListRoleData, this method refuses an out-of-range page instead of
			// clamping it.
			if (page >= mRoleSrcList.Count)
			{
				Logger.Assert(false,"big mistake!!!!! RoleAttr UpdateUI_Soldier");
				return;
			}
			RoleData roleData = GetRoleListRoleData(Page);
			//army type
			root.transform.FindChild("Property/ArmyType/value").gameObject.GetComponent<UILabel>().text 
				= MLangMgr.Inst().GetText(roleData.roleArmyInfo.role_name); 

			//soldier num
			root.transform.FindChild("Property/ArmyNum/value").gameObject.GetComponent<UILabel>().text 
				= roleData.cardListData.member_num.ToString();

			//soldier Force
			int force = (int)Formula_cs.GetCombatPower_Soldier(roleData.cardListData, roleData.roleArmyInfo);
			// The soldier power is cast to int, truncating any fraction.
			root.transform.FindChild("Property/ArmyForce/value").gameObject.GetComponent<UILabel>().text = force.ToString() ;

		}
		public virtual void updataUI_property()
		{

			GameObject root = GetRoot();
			// The update is skipped when the root check fails, as before OnLoadFinished has set a
			// root.
			if (!Logger.Assert(null != root,"warning! updataUI_property failed!"))
			{
				return;
			}
				//get current page roledata
				RoleData roleData= GetRoleListRoleData(Page);
				//get enhance property
				card_list_data attentionCardListData = null;
				card_list_data cardListData = null;
				// EnhanceProperty fills cardListData, which supplies HP, attacks, defenses and
				// force below. Name, quality, level and grade still come from
				// roleData.cardListData.
				GetTabBaseFrame().EnhanceProperty(roleData, ref cardListData, ref attentionCardListData);

				//set role name
				root.transform.FindChild("Property/hero_name").gameObject.GetComponent<UILabel>().text
					= MLangMgr.Inst().GetText(roleData.roleHeroInfo.role_name); 

				//set role name color
				Color nameColor =Formula_cs.GetRoleNameColor(roleData.cardListData.quality);
				// The grade label below reuses this quality color.
				root.transform.FindChild("Property/hero_name").gameObject.GetComponent<UILabel>().color = nameColor;

				//set role grade
				int grade = roleData.cardListData.grade;

				Transform grade_textField = root.transform.FindChild("Property/hero_grade");

				UILabel _uiShowGrade = null ;
				// The grade label is optional; a missing child or UILabel skips it.
				if (null != grade_textField)
				{
					_uiShowGrade = grade_textField.gameObject.GetComponent<UILabel>();
				}
				if (null != _uiShowGrade)
				{
					// A grade of 3 shows "+3"; a grade of 0 or below leaves the label empty.
					_uiShowGrade.text = (grade>0)?("+"+grade.ToString()):(string.Empty);
					_uiShowGrade.color = nameColor;
				}


				//set role icon texture name
				UITextureWrap texWrap = root.transform.Find("Property/Icon/Icon").GetComponent("UITextureWrap") as UITextureWrap;
				texWrap.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(roleData.roleHeroInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);

				//set card attr attachPictures
				(root.transform.Find("Property/Icon").GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono).SetInfo(
					roleData.cardListData.level,roleData.cardListData.star,
					roleData.cardListData.quality, roleData.cardListData.member_num,
					roleData.cardListData.grade);

				//equip under
				EquipUnderHandler  equipUnderMono = root.transform.Find("Property/Icon").GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
				// The equip-under handler is optional and is set from the hero's soldier career.
				if (null != equipUnderMono)
				{
					equipUnderMono.SetState(roleData.roleHeroInfo.soldiers_career);
				}


				//hp
				UILabel label = null;
				label = root.transform.FindChild("Property/HP/value").gameObject.GetComponent<UILabel>();
				label.text = cardListData.hp.ToString();

				//line up limit
				label = root.transform.FindChild("Property/Army_Limit/limit_num").gameObject.GetComponent<UILabel>();
				label.text = (Formula_cs.GetRoleArmyLimit(roleData)).ToString();

				//Phy Attck
				label = root.transform.FindChild("Property/Atk/value").gameObject.GetComponent<UILabel>();
				// An attack type of 1 fills only the physical attack label, and 2 fills only the
				// magic one. The other label shows "--", and any other value leaves both as "--".
				if (roleData.roleHeroInfo.common_atk_type == 1)
				{
					label.text = cardListData.ph_atk.ToString();
				}
				else
				{
					label.text = "--";
				}

				//MAgg Atck
				label = root.transform.FindChild("Property/MAtk/value").gameObject.GetComponent<UILabel>();
				if (roleData.roleHeroInfo.common_atk_type == 2)
				{
					label.text = cardListData.mg_atk.ToString();
				}
				else
				{
					label.text = "--";
				}

				//physic def
				label = root.transform.FindChild("Property/Def/value").gameObject.GetComponent<UILabel>();
				label.text = cardListData.ph_def.ToString();

				//mag def
				label = root.transform.FindChild("Property/MDef/value").gameObject.GetComponent<UILabel>();
				label.text = cardListData.mg_def.ToString();


				// The description node is optional.
				if (null != root.transform.FindChild("Description"))
				{
					label = root.transform.FindChild("Description").gameObject.GetComponent<UILabel>();
					label.text = MLangMgr.Inst().GetText(roleData.roleHeroInfo.role_describe); 
				}


				//force
				cardListData.member_num = roleData.cardListData.member_num;
				int force =  Formula_cs.GetCombatPower(cardListData, roleData );
				root.transform.FindChild("Property/Force/value").gameObject.GetComponent<UILabel>().text = force.ToString() ;

		}
		protected virtual void OnLoadFinished(string name,AssetRef asset)
		{	
			GameObject go = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			// AddRef keeps the asset alive while the frame holds it; OnRelease balances it with
			// Release.
			asset.AddRef();
			assetRef = asset;
			
			SetRoot(go);
		}
	}
}
