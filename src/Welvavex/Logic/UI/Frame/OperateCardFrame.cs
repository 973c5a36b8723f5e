/*
 * Drives a multi-tab card management screen whose tab and page state decide what each refresh
 * draws. `curState` selects which tab content group is visible and which path prefix is used for
 * every lookup, while `page` indexes the role shown from `LocalUserData.roleDatas`. Six GUI events
 * are subscribed on activation and removed on deactivation. Tab clicks go through `ChangeState`
 * into `UpdateFrame`, while arrows, level-up and evolve redraw only the soldier and property
 * parts. The soldier refresh starts an async model load, and `OnLoad3DRoleFinished` swaps the
 * previous model for the new one.
 */
using UnityEngine;
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
using Welvavex.Logic.UData;
using Welvavex.Base.Res;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.UI.Frame
{
    public class OperateCardFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Prefix for parts shared by all tabs: title counters, tab banner buttons and arrow
        /// buttons.
        /// </summary>
        public string CommonDetailsStr = "CommonDetails/";
        /// <summary>
        /// Indexed by `(int)curState` in `ReFreshTabContent`, so the order of these paths must
        /// match the numeric order of the tab states.
        /// </summary>
        public string[] TabContentPahts = new string[] { "CardDetails", "ChangeArmy", "LevelUp", "Evolve", "MountedGem" };

        public GUIFrameID[] TabContentFrameID = new GUIFrameID[] { GUIFrameID.eSoldierBaseFrame,GUIFrameID.eChangeArmyFrame, GUIFrameID.eLevelUpFrame, GUIFrameID.eEvolveFrame}; 

        
        /// <summary>
        /// Per-tab path prefixes returned by `GetTabString`; each one is joined with relative paths
        /// such as `CharacterInfo/...` and `Card/title/...`.
        /// </summary>
        public string CardDetailsStr = "CardDetails/";
        public string ChangeArmyStr = "ChangeArmy/CardDetails/";
        public string LevelUpStr = "LevelUp/LevelUp/";
        public string EvolveStr = "Evolve/Evolve/";
        public string MountedGemStr = "MountedGem/";

        public Color unselectedColor = new Color(154,154,154,255);
        public Color selectedColor = new Color(255,255,255,255);

        /// <summary>
        /// Current tab; it selects both the visible content group and the path prefix used by every
        /// update.
        /// </summary>
        public EOperateTabState curState; 

        /// <summary>
        /// Previous tab, recorded by `ChangeState` each time the tab really changes.
        /// </summary>
        public EOperateTabState lastState  = EOperateTabState.eNone;



		protected string prefab_3dRolepath = "Role/prefab/";
        protected AssetRef assetRef;
        /// <summary>
        /// Model spawned by the last load; it is destroyed before the next one is attached, so
        /// paging never stacks models.
        /// </summary>
        protected GameObject last3DroleObject = null;
        /// <summary>
        /// Index into `LocalUserData.roleDatas` for the role on screen; `OnArrow` keeps it between
        /// 0 and `Count - 1`.
        /// </summary>
        public int Page { get { return page; } set { page = value; } }
        protected int page = 0;
       

        public OperateCardFrame(int id) : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            // The six subscriptions added here are removed one for one in `OnDeactive`.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperatecardOperateClickTabMenu] += OnOperateCardClickTab;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperatecardEvolve] += OnClickOk_evolve;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperatecardLevelUp] += OnClickOk_levelUp;

            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateCardFrameBack] += OnBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateCardFrameClose] += OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateCardFrameArrow] += OnArrow;

            // Draws the whole screen for whatever `curState` and `page` hold at activation.
            UpdateFrame();
        }        
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperatecardOperateClickTabMenu] -= OnOperateCardClickTab;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperatecardEvolve] -= OnClickOk_evolve;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperatecardLevelUp] -= OnClickOk_levelUp;

            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateCardFrameBack] -= OnBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateCardFrameClose] -= OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateCardFrameArrow] -= OnArrow;
        }
        public override bool OnIsReadyActive()
        {
            return base.OnIsReadyActive();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/OperateCard.prefab", this, "OnLoadFinished", true);
        }
        /// <summary>
        /// 兵营界面返回.
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
		protected void OnBack(GameObject go, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}
     
        /// <summary>
        /// 点击分页菜单事件.
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
		protected void OnOperateCardClickTab(GameObject go, UnityEngine.Object obj, string command)
        {
            // The command carries the tab index as text and is cast straight to the enum;
            // non-numeric text makes `int.Parse` throw a `FormatException`.
            int stateIndex = int.Parse(command);
            EOperateTabState newState = (EOperateTabState)stateIndex; 
            ChangeState(newState);
        }

        protected void ChangeState(EOperateTabState newState)
        {
            // Clicking the tab already shown causes no redraw and leaves `lastState` untouched.
            if (newState != curState)
            {
                lastState = curState;
                curState = newState;
                UpdateFrame();
            }
        }
        
        /// <summary>
        /// Sets the banner highlight and content visibility first, then fills that tab's soldier
        /// and property widgets.
        /// </summary>
        protected void UpdateFrame()
        {
            ReFreshTab();
            ReFreshTabContent();
            updataUI_soldier();
            updataUI_property();
        }

        /// <summary>
        /// The attribute, change-army, evolve and level-up tabs share one soldier view; the
        /// mounted-gem tab and unknown states draw nothing.
        /// </summary>
        protected virtual void updataUI_soldier()
        {
            switch (curState)
            {
                case EOperateTabState.eAttribute:
                    updateUI_soldier_attribute();
                    break;
                case EOperateTabState.eChangeArmy:
                    updateUI_soldier_attribute();
                    break;
                case EOperateTabState.eEvolve:
                    updateUI_soldier_attribute();
                    break;
                case EOperateTabState.eLevelUp:
                    updateUI_soldier_attribute();
                    break;
                case EOperateTabState.eMountedGem:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The attribute and change-army tabs share one property view, while evolve and level-up
        /// route to their own methods.
        /// </summary>
        protected virtual void updataUI_property()
        {
            switch (curState)
            {
                case EOperateTabState.eAttribute:
                    updateUI_property_attribute();
                    break;
                case EOperateTabState.eChangeArmy:
                    updateUI_property_attribute();
                    break;
                case EOperateTabState.eEvolve:
                    updataUI_property_Evolve();
                    break;
                case EOperateTabState.eLevelUp:
                    updataUI_property_LevelUp();
                    break;
                case EOperateTabState.eMountedGem:
                    break;
                default:
                    break;
            }
        }

        protected void ReFreshTabContent()
        { 
            // Shows only the group whose index equals `(int)curState` and hides the other four.
            int contentNum = 5; //具体分页的地方先隐藏，再显示当前活动的区域 
            for (int i = 0; i < contentNum; i++)
            {
                GameObject tabContentRoot = root.transform.FindChild(TabContentPahts[i]).gameObject;
                if (i == (int)curState)
                {
                    tabContentRoot.SetActiveRecursively(true);
                }
                else{
                    tabContentRoot.SetActiveRecursively(false);
                }                   
            }  
        }

        protected void ReFreshTab()
        {
            int TabNum = 5;
            // Banner buttons are named `BannerBtn1` to `BannerBtn5`, and button i is highlighted
            // when `(int)curState == i - 1`. For example, state value 2 highlights `BannerBtn3`
            // with `title_friend01` and `selectedColor`.
            for(int i=1;i<=TabNum;i++)
            {
                UISprite tempSprite = root.transform.FindChild(CommonDetailsStr+"Button/BannerBtn"+i).GetComponentInChildren<UISprite>();
                Logger.Assert(null != tempSprite,"BunnerBtn"+i.ToString()+" backGroud UISprite is null ! ! ! ! ");        

                if ((int)curState == i - 1)
                {
                    tempSprite.spriteName = "title_friend01";
                    tempSprite.color = selectedColor;
                }
                else
                {               
                    tempSprite.spriteName = "title_friend02";
                    tempSprite.color = unselectedColor;
                }    
            }
        }

        protected string GetTabString(EOperateTabState _state)
        {
            // Chooses the prefix from `curState`; a state without a case asserts and yields an
            // empty prefix, so lookups fall back to paths relative to the root.
            switch (curState)
            {
                case EOperateTabState.eAttribute:
                    return CardDetailsStr;
                case EOperateTabState.eChangeArmy:
                    return ChangeArmyStr;
                case EOperateTabState.eEvolve:
                    return EvolveStr;
                case EOperateTabState.eLevelUp:
                    return LevelUpStr;
                case EOperateTabState.eMountedGem:
                    return MountedGemStr;
            }

            Logger.Assert(false, "there is no String for curState :)"+curState.ToString());
            return string.Empty;
        }

        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            // Instantiates the loaded prefab and makes it this frame's root.
            GameObject value = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            SetRoot(value);
        }

        protected void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            // Calls `Bottom4FrameStack(false)` on the frame manager.
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

		
		public virtual void updateUI_soldier_attribute()
		{
			
			GameObject go = GetRoot();
			if (null == go)
			{
				return ;
			}
			bool bIsHero = LocalUserData.GetInstance().roleDatas[page].roleHeroInfo.role_type == 1 ? true : false;  
            // Both faces of the card use sprites named `number_` plus the card number, so number 7
            // gives `number_7`.
            go.transform.Find(GetTabString(curState) + "CharacterInfo/suit_num").GetComponent<UISprite>().spriteName = "number_" + LocalUserData.GetInstance().roleDatas[page].cardInfoData.number;
            go.transform.Find(GetTabString(curState) + "CharacterInfo/suit_num_back").GetComponent<UISprite>().spriteName = "number_" + LocalUserData.GetInstance().roleDatas[page].cardInfoData.number;
            go.transform.FindChild(GetTabString(curState) + "CharacterInfo/suit_icon").GetComponent<UISprite>().spriteName = 
                CardUtils.ConvertSuits4id(LocalUserData.GetInstance().roleDatas[page].roleHeroInfo.suits);
            go.transform.FindChild(GetTabString(curState) + "CharacterInfo/suit_icon_back").GetComponent<UISprite>().spriteName =
                CardUtils.ConvertSuits4id(LocalUserData.GetInstance().roleDatas[page].roleHeroInfo.suits);

            

			// Loads the page's avatar asynchronously; the string must match the name of
			// `OnLoad3DRoleFinished`.
			string name = prefab_3dRolepath + LocalUserData.GetInstance().roleDatas[page].roleHeroInfo.avatar_name + ".prefab";
			IResFact.Inst().LoadAssetAsync(name, this, "OnLoad3DRoleFinished", true);
		}

        public virtual void updateUI_property_attribute()
        {
            GameObject go = GetRoot();
            // `Logger.Assert` returns whether the condition held, so the method stops when there
            // is no root.
            if(!Logger.Assert(null != go, "warning! updataUI_property failed!"))
                return; 
                

            UILabel gold_label = go.transform.FindChild(CommonDetailsStr+"title/Gold/num").gameObject.GetComponent<UILabel>();
            gold_label.text = LocalUserData.GetInstance().userListData.gold.ToString();
            UILabel diamond_label = go.transform.FindChild(CommonDetailsStr + "title/diamond/num").gameObject.GetComponent<UILabel>();
            diamond_label.text = LocalUserData.GetInstance().userListData.diamond.ToString();

            UILabel currentTabLabel = go.transform.FindChild(GetTabString(curState) + "Card/title/level_Num").gameObject.GetComponent<UILabel>();
            currentTabLabel.text = LocalUserData.GetInstance().roleDatas[page].cardListData.level.ToString();
            

            currentTabLabel = go.transform.FindChild(GetTabString(curState) + "Card/title/fight_text").gameObject.GetComponent<UILabel>();
            currentTabLabel.text = Formula_cs.GetCombatPower(LocalUserData.GetInstance().roleDatas[page], Welvavex.Logic.Role.CoDef.ETeamType.eHero).ToString();
            currentTabLabel = go.transform.FindChild(GetTabString(curState) + "Card/title/status").gameObject.GetComponent<UILabel>();
            // The used-by status is read through `roleDatasDic`, keyed by the card id of the role
            // on the current page.
            currentTabLabel.text = Formula_cs.GetCardUsedByText(LocalUserData.GetInstance().roleDatasDic[LocalUserData.GetInstance().roleDatas[page].cardListData.id].cardListData.used_by);            


            
            // The result array is indexed by `PropertyID` values to read attack, defence and
            // health.
            int[] cpResult = Logic.UData.Formula_cs.GetRolePropertyResult(LocalUserData.GetInstance().roleDatas[page], Welvavex.Logic.Role.CoDef.ETeamType.eHero);

            currentTabLabel = go.transform.FindChild(GetTabString(curState) + "propertyInfo/attack/attack_txt2").gameObject.GetComponent<UILabel>();
            currentTabLabel.text = cpResult[(int)PropertyID.ePhysicalAttack].ToString();
            currentTabLabel = go.transform.FindChild(GetTabString(curState) + "propertyInfo/defens/defens_txt2").gameObject.GetComponent<UILabel>();
            currentTabLabel.text = cpResult[(int)PropertyID.ePhysicalDef].ToString();
            currentTabLabel = go.transform.FindChild(GetTabString(curState) + "propertyInfo/health/health_txt2").gameObject.GetComponent<UILabel>();
            currentTabLabel.text = cpResult[(int)PropertyID.eHealth].ToString();
        }


		public virtual void OnLoad3DRoleFinished( string name, AssetRef asset )
        {
			if (last3DroleObject != null)
			{
				GameObject.Destroy(last3DroleObject);
			}

            // The model holder sits under the current tab's `heroShow/mode`, so the model follows
            // the active tab's content group.
            GameObject _card_hero = GetRoot().transform.FindChild(GetTabString(curState) + "heroShow/mode").gameObject;
            Quaternion rot = Quaternion.identity;
            rot.eulerAngles = new Vector3(0, 135, 0);
            _card_hero.transform.localRotation = rot;

            GameObject _3DRoleObject =GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			last3DroleObject = _3DRoleObject;
           
            _3DRoleObject.transform.parent = _card_hero.transform;

            _3DRoleObject.transform.localScale = Vector3.one;
            _3DRoleObject.transform.localPosition = Vector3.zero;
            _3DRoleObject.transform.localRotation = Quaternion.identity;

            float scaleSection = 30.0f;
            // Scales the holder by 30 while the model keeps a unit local scale, so the holder sets
            // the displayed size.
            _card_hero.transform.localScale = new Vector3(scaleSection, scaleSection, scaleSection);
        }

        protected virtual void OnArrow(GameObject go, UnityEngine.Object obj, string command)
        {

            // With 3 roles, pressing "right" on page 1 moves to page 2, which reaches `Count - 1`
            // and disables the right button. Pressing "left" on page 1 reaches 0 and disables the
            // left button. Each press also re-enables the opposite arrow.
            if (command.Equals("left"))
            {
                UIButton arrowButtonRight = GetRoot().transform.FindChild(CommonDetailsStr+"Button/right").gameObject.GetComponent<UIButton>();
                if (!arrowButtonRight.isEnabled)
                    arrowButtonRight.isEnabled = true;
                page -= 1;
                if (page <= 0)
                {
                    page = 0;
                    UIButton arrowButtonLeft = GetRoot().transform.FindChild(CommonDetailsStr+"Button/left").gameObject.GetComponent<UIButton>();
                    arrowButtonLeft.isEnabled = false;
                }              

            }
            else if (command.Equals("right"))
            {
                UIButton arrowButtonLeft = GetRoot().transform.FindChild(CommonDetailsStr+"Button/left").gameObject.GetComponent<UIButton>();
                if (!arrowButtonLeft.isEnabled)
                    arrowButtonLeft.isEnabled = true;
                page += 1;
                if (page >= LocalUserData.GetInstance().roleDatas.Count - 1)
                {
                    page = LocalUserData.GetInstance().roleDatas.Count - 1;
                    UIButton arrowButtonRight = GetRoot().transform.FindChild(CommonDetailsStr+"Button/right").gameObject.GetComponent<UIButton>();
                    arrowButtonRight.isEnabled = false;
                }
            }
            // Redraws only the role-dependent parts; tab highlight and content visibility stay as
            // they are.
            updataUI_soldier(); 
            updataUI_property();  
        }

        public void updataUI_property_LevelUp()
        {
            updateUI_property_attribute();
            UILabel currentTabLabel = null;
            RoleData rd = LocalUserData.GetInstance().roleDatas[Page];
        }

        private void OnClickOk_levelUp(GameObject go, UnityEngine.Object obj, string command)
        {
            RoleData rd = LocalUserData.GetInstance().roleDatas[Page];
            card_list.card_list_data unitItem;
            // Applies one level of level-up to the current page's role through
            // `ProcessLevelUp_Card` by reference, then redraws.
            Formula_cs.ProcessLevelUp_Card(ref rd, out unitItem, 1);
            updataUI_soldier();
            updataUI_property();
        }

        public void updataUI_property_Evolve()
        {
            updateUI_property_attribute();
            UILabel currentTabLabel = null;
            RoleData rd = LocalUserData.GetInstance().roleDatas[Page];
        }
        /// <summary>
        /// Redraws the current role's views, then loads the glow effect synchronously and spawns
        /// it.
        /// </summary>
        private void OnClickOk_evolve(GameObject go, UnityEngine.Object obj, string command)
        {
            RoleData rd = LocalUserData.GetInstance().roleDatas[Page];

            //重新刷新兵营数据

            updataUI_soldier();
            updataUI_property();

            // add evolve effect
            var back_asset = IResFact.Inst().LoadAssetImmediately("Effect/back_glow.prefab", true);
            // The effect is placed at the root's `heroShow/effect` node without any tab prefix. It
            // is then parented there at a fixed local offset and scale.
            GameObject effect = GameObject.Instantiate(back_asset.Asset, root.transform.Find("heroShow/effect").position, Quaternion.identity) as GameObject;
            effect.transform.parent = root.transform.Find("heroShow/effect").transform;
            effect.transform.localPosition = new Vector3(0f, 200f, 50f);
            effect.transform.localScale = new Vector3(500f, 500f, 500f);

            
        }
    }
}
