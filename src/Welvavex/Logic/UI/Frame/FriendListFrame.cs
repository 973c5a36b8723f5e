/*
 * A social screen that lists friends on the right and shows one selected friend's details on the
 * left. ReFresh, run on activation and on refresh events, rebuilds the scroll list sorted by show
 * force and refills the left panel. A click on a list row raises a select event whose message is
 * that friend's player id; the frame looks the friend up in SocialData and redraws the left panel.
 * The friend's 3D model loads asynchronously, and OnLoad3DRoleFinished reads the roleInfoData
 * stored when the load started. Giving energy sends a request and marks the friend as gifted at
 * once, and the scroll and the model object are destroyed on deactivation or release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Logic.UData;
using Welvavex.Base.UI;
using SimpleJson;
using Welvavex.Base.NetWork;
using Welvavex.Base.MLan;
using Welvavex.Base.Event;
using Welvavex.Base.Util;
using Welvavex.Base.Res;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.UI.Frame {
    public class FriendListFrame : GUIFrameDefaultImpl, TabContentFrameBase {

        /// <summary>
        /// Folder prefix for the 3D model prefabs; ReFreshFriendHero appends the role's avatar_name
        /// and ".prefab".
        /// </summary>
        protected const string prefab_3dRolepath = "Role/prefab/";
        protected AssetRef assetRef = null;
        private role_info.role_info_data roleInfoData;
        private card_info.card_info_data cardInfoData;
        /// <summary>
        /// The model currently shown, destroyed before the next one is attached so only one model
        /// is shown at a time.
        /// </summary>
        protected UnityEngine.GameObject last3DroleObject = null;
        protected TabWidgets tabWidget;
        private string Scroll_Prefab = "UI/Prefab/Layer_Background/Social/FriendRootScrolllist.prefab";
        private string Friend_Prefab = "UI/Prefab/Layer_Background/Social/FriendScroll.prefab";

        /// <summary>
        /// Quality effect object passed by ref to UtilForFrame, and destroyed in OnRelease.
        /// </summary>
        public GameObject effect_quality;
        public FriendListFrame(int id)
            : base(id) {


        }
        public override void OnRelease()
        {
            // The scene objects made by this frame are destroyed before the base release, and the
            // frame asset is released last.
            if (effect_quality != null)
            {
                GameObject.Destroy(effect_quality);
            }
            if (null != scroll)
            {
                GameObject.Destroy(scroll);
            }
            base.OnRelease();
            if (assetRef != null)
            {
                assetRef.Release();
                assetRef = null;
            }

        }

            /// <summary>
            /// 开始展示
            /// </summary>
            public override void OnActive()
            {
                base.OnActive();
           
                
                // Each subscription here has a matching removal in OnDeactive.
                GUIEventMgr.funcs[(int)EventType.FriendList_Select] += OnFriendlistSelect;
                GUIEventMgr.funcs[(int)EventType.GiveFriend] += OnGivePowerToFriend;
                GUIEventMgr.funcs[(int)EventType.DeleteFriend] += OnDeleteFriend;
                // A friend refresh event from the shared event system rebuilds the whole screen
                // through CallbackReFresh.
                IEventFactory.GetInstance().RegisterEvent(EventTypeEnum.PlayerFriendRefresh.ToInt(),CallbackReFresh);
               
                GUIEventMgr.EventRefreshUICB += this.ReFresh;
                // Builds the screen at once instead of waiting for the first refresh event.
                ReFresh();
            }

            /// <summary>
            /// 退出展示
            /// </summary>
            public override void OnDeactive()
            {
                GUIEventMgr.funcs[(int)EventType.FriendList_Select] -= OnFriendlistSelect;
                GUIEventMgr.funcs[(int)EventType.GiveFriend] -= OnGivePowerToFriend;
                GUIEventMgr.funcs[(int)EventType.DeleteFriend] -= OnDeleteFriend;
                IEventFactory.GetInstance().UnregisterEvent(EventTypeEnum.PlayerFriendRefresh.ToInt(), CallbackReFresh);
               
                GUIEventMgr.EventRefreshUICB -= this.ReFresh;
                Debug.Log("friendlist DeActive ");
                // The list is destroyed and the field nulled, so the next ReFresh builds a new
                // one.
                if (null != scroll)
                {
                    GameObject.Destroy(scroll);
                    scroll = null;
                }

                
                base.OnDeactive();
            }

            /// <summary>
            /// 界面刷新
            /// </summary>
            public void ReFresh()
            {
                Logger.LogMsg("ReFresh RoleAttribute");
                // The tab host is set through SetWidget and may be absent, so it is refreshed only
                // when present.
                if (null != tabWidget)
                {
                    tabWidget.ReFreshSomething();
                }
                // The list is rebuilt before the left panel is filled.
                ReFreshFriend();
                ReFreshFriendHero();
            }
            /// <summary>
            /// Left empty: the frame keeps no reference to its tab host frame.
            /// </summary>
            public void SetTabBaseFrame(GUIFrame frame)
            {
            }
            public void SetWidget(TabWidgets aWidget)
            {
                tabWidget = aWidget;
            }
            /// <summary>
            /// 加载好了asset
            /// </summary>
            public override void OnLoadAsset()
            {
                base.OnLoadAsset();
                // The callback is named by string, so renaming OnLoadFinished would stop it being
                // called.
                Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Social/FriendList.prefab", this, "OnLoadFinished");
            }

            /// <summary>
            /// prefab加载完成之后的处理
            /// </summary>
            /// <param name="name"></param>
            /// <param name="asset"></param>
            /// 
            protected virtual void OnLoadFinished(string name, AssetRef asset)
            {
                GameObject obj = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                // The added reference is held in assetRef and released in OnRelease.
                asset.AddRef();
                assetRef = asset;
                SetRoot(obj);
            }


            //获得列表第一项
        private void ReFreshFriendHero(string id = null)
        {

            // Without an id, the lookup in SocialData decides which friend is shown; if it yields
            // null, the left panel keeps whatever it showed before.
            selectFriend = SocialData.Get().getFrindbyId(id);
            if(selectFriend == null)
                return;

            //3d hero
            Transform changeTrans = GetRoot().transform.FindChild("Button");

            if (changeTrans != null && changeTrans.gameObject!=null && changeTrans.gameObject.GetComponent<BtnMonoHandler>()!= null)
            {
                // The button's message becomes the friend's player id, so its event identifies the
                // selected friend.
                changeTrans.gameObject.GetComponent<BtnMonoHandler>().EventMsg = selectFriend.player_id.ToString();
            }

            int show_hero_id = selectFriend.show_hero_id;
            // Stored in a field because OnLoad3DRoleFinished reads its scale factor when the model
            // finishes loading.
            roleInfoData = Formula_cs.GetRoleInfo(show_hero_id);
            string avatar_name = roleInfoData.avatar_name;

            string role_path = prefab_3dRolepath + avatar_name + ".prefab";
            // Loads the model asynchronously, so the text fields below are filled before the model
            // appears.
            IResFact.Inst().LoadAssetAsync(role_path, this, "OnLoad3DRoleFinished");

            //主卡牌
            int show_card_id = selectFriend.show_card_id;
            // The main card's suit and number come from card data looked up by the friend's
            // show_card_id.
            cardInfoData = Formula_cs.GetCardInfo(show_card_id);

            int suits = cardInfoData.suits;                        //花色
            int number = cardInfoData.number;                      //点数
            string suit_Icon = string.Empty;
            string suit_Icon1 = string.Empty;
            if (suits == (Int32)GeneralModel.SuitTypes.SHELD)
            {
                suit_Icon = "icon_sheld1";
                suit_Icon1 = "dimond_gray";
            }
            else if (suits == (Int32)GeneralModel.SuitTypes.ARROW)
            {
                suit_Icon = "icon_arrow1";
                suit_Icon1 = "club_gray";
            }
            else if (suits == (Int32)GeneralModel.SuitTypes.MAGIC)
            {
                suit_Icon = "icom_magic1";
                suit_Icon1 = "heart_gray";
            }
            else if (suits == (int)GeneralModel.SuitTypes.SWORD)
            {
                suit_Icon = "icon_sword1";

                suit_Icon1 = "spade_gray";
            }

            // The suit sprite name comes from CardUtils.ConvertSuits4id and the number text from
            // Formula_cs.ConvertCardNumber.
            root.transform.FindChild("left/CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suits);
            root.transform.FindChild("left/CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(number);


            //星级与等级
            int starNum = selectFriend.star;
            string starname = string.Empty;
            // Stars above starNum are hidden from the top down. For example, star = 3 hides star5
            // and star4. All stars are turned back on first, so an earlier friend's cut does not
            // carry over.
            for (int i = 1; i <= 5; i++)
            {
                root.transform.FindChild("left/Stars/star" + i.ToString()).gameObject.SetActiveRecursively(true);
            }
            // Zero stars hides all five; a star count above five makes the count negative, so
            // nothing is hidden.
            for (int i = 0; i < (5 - starNum); i++)
            {
                starname = (5 - i).ToString();
                root.transform.FindChild("left/Stars/star" + starname).gameObject.SetActiveRecursively(false);
            }
            root.transform.FindChild("left/Stars/level_Num").gameObject.GetComponent<UILabel>().text = selectFriend.level.ToString();

            //展示力
            root.transform.FindChild("left/Card/title/fight_text").gameObject.GetComponent<UILabel>().text = selectFriend.show_force.ToString();

            //名称
            root.transform.FindChild("left/army_info/hero_name1").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(roleInfoData.role_name);

            //技能介绍
            root.transform.FindChild("left/army_info/Skill/Skill_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID(roleInfoData.skill_id).skill_icon;
            // The skill text depends on the friend's star count; the description is resolved
            // against the extended data first, then against its skillData.
            skill_active_info_data_Extend sei = Formula_cs.GetActiveSkillByIDAndStar(roleInfoData.skill_id, selectFriend.star);
            string descr = MLangMgr.Inst().GetTextById(sei.skill_description, sei);
            root.transform.FindChild("left/army_info/Skill/skill_txt").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(descr, sei.skillData);
            //牌的颜色级别表示
            UtilForFrame.SetCardColorByGradeFriends(root, selectFriend.quality);

            // The effect is passed by ref so the helper can replace it, and OnRelease can destroy
            // whatever object it holds last.
            UtilForFrame.MakeFriendsEffectByQuality(root, ref effect_quality, selectFriend.quality);
        }

        /// <summary>
        /// Friend currently shown on the left; set by ReFreshFriendHero and read by OnToFriendInfo.
        /// </summary>
        private playerFriend selectFriend;



        /// <summary>
        /// Orders friends by show_force from highest to lowest; equal forces return 1, not 0.
        /// </summary>
        public int FriendListSort(playerFriend pf1, playerFriend pf2) {

            if (pf1.show_force > pf2.show_force)
                return -1;
            else
                return 1;
            
        }

        /// <summary>
        /// Root of the friend scroll list, rebuilt on every ReFreshFriend.
        /// </summary>
        private GameObject scroll;
        //创建好友列表
        private void ReFreshFriend(Welvavex.Base.Event.EventBase eb = null) 
        {
            // The previous list is destroyed so a rebuild never leaves two lists on screen.
            if (null != scroll)
            {
                GameObject.Destroy(scroll);
            }
            // Sorts the shared friend list itself, so other readers of SocialData also see the new
            // order.
            SocialData.Get().friend.Sort(FriendListSort);
            List<playerFriend> playerFriendList = SocialData.Get().friend;

            // With no friends, the count shows "0" and the empty tips replace the left panel, and
            // no scroll is built.
            if(playerFriendList.Count <= 0)
            {
                ShowEmptyTips(true);
                //设置好友人数
                GetRoot().transform.FindChild("right/num").gameObject.GetComponent<UILabel>().text = "0";
                return;
            }

            //设置好友人数
            GetRoot().transform.FindChild("right/num").gameObject.GetComponent<UILabel>().text = SocialData.Get().friend.Count.ToString();

            ShowEmptyTips(false);
            // Loaded synchronously, because the list is filled in the same call.
            AssetRef asset = IResFact.Inst().LoadAssetImmediately(Scroll_Prefab, true);

           scroll = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as UnityEngine.GameObject;


            GameObject anchor = scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor anchorCom = anchor.GetComponent<UIAnchor>();
            Camera camera = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            // The anchor and the viewport both use the default UI camera, so the list lines up
            // with the rest of the UI.
            anchorCom.uiCamera = camera;


            GameObject offset = anchor.transform.FindChild("Offset").gameObject;

            GameObject viewCamera = anchor.transform.FindChild("View Camera").gameObject;

            UIViewport viewPort = viewCamera.GetComponent<UIViewport>();
            viewPort.sourceCamera = camera;


            GameObject drag = root.transform.FindChild("right").gameObject;
            UIDragCamera dragCom = drag.GetComponent<UIDragCamera>();

            UIDraggableCamera draggableCameraCom = viewCamera.GetComponent<UIDraggableCamera>();
            // Dragging on the right panel moves the list's view camera.
            dragCom.draggableCamera = draggableCameraCom;

            // The viewport is bounded by the TopLeft and BottomRight markers under the right
            // panel, so the list shows only inside that area.
            viewPort.topLeft = drag.transform.FindChild("TopLeft");
            viewPort.bottomRight = drag.transform.FindChild("BottomRight");

            foreach (playerFriend pf in playerFriendList) {
                //添加的内容
                Welvavex.Base.Res.AssetRef AssetRefItem = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(Friend_Prefab, true);
                UnityEngine.GameObject friendGo = GameObject.Instantiate(AssetRefItem.Asset,Vector3.zero,Quaternion.identity) as UnityEngine.GameObject;



                UICheckbox friendRadio = friendGo.GetComponent<UICheckbox>();
                // All rows share one radio root, so checking one row unchecks the others.
                friendRadio.radioButtonRoot = offset.transform;



                // Rows go under Offset with unit scale and zero position; the UITable repositions
                // them after the loop.
                friendGo.transform.parent = offset.transform;
                friendGo.transform.localScale = UnityEngine.Vector3.one;

                friendGo.transform.localPosition = UnityEngine.Vector3.zero;

                UIDragCamera dragChild = friendGo.GetComponent<UIDragCamera>();
                // Each row also drives the view camera, so the list scrolls when the drag starts
                // on a row.
                dragChild.draggableCamera = draggableCameraCom;

                //赋值按钮eventmsg
                friendGo.GetComponent<BtnMonoHandler>().EventMsg = pf.player_id;
                // A click on a row raises eFriendSelect with the row's player id.
                friendGo.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eFriendSelect;
                // A nonzero gift shows the given sprite and leaves the give button unwired.
                // Otherwise the give sprite is shown, and the button raises eGivePowerToFriend
                // with the player id.
                if (pf.gift != 0)
                {
                    friendGo.transform.FindChild("GiveButton/social_gavesta").gameObject.active = true;
                    friendGo.transform.FindChild("GiveButton/social_givesta").gameObject.active = false;
                }
                else
                {
                    friendGo.transform.FindChild("GiveButton/social_gavesta").gameObject.active = false;
                    friendGo.transform.FindChild("GiveButton/social_givesta").gameObject.active = true;
                    BtnMonoHandler index_handle = friendGo.transform.FindChild("GiveButton").GetComponent<BtnMonoHandler>();
                    index_handle.eventID = GUIFrameEventID.eGivePowerToFriend;
                    index_handle.EventMsg = pf.player_id;
                }

                // Each row shows the friend's level and name.
                friendGo.transform.FindChild("level").gameObject.GetComponent<UILabel>().text = pf.level.ToString();
                ((friendGo.transform.FindChild("name").gameObject.GetComponent(typeof(UILabel))) as UILabel).text = pf.player_name;

                //头像
                int quality = pf.quality;
                string quality_name = string.Empty;
                // Each of the four qualities maps to a small frame sprite name.
                if (quality == (Int32)Role.CoDef.EQuality.eWhite)
                {
                    quality_name = "card_white_s";
                }
                else if (quality == (Int32)Role.CoDef.EQuality.eGreen)
                {
                    quality_name = "card_green_s";
                }
                else if (quality == (Int32)Role.CoDef.EQuality.eBlue)
                {
                    quality_name = "card_blue_s";
                }
                else if (quality == (Int32)Role.CoDef.EQuality.ePurple)
                {
                    quality_name = "card_purple_s";
                }


                UITextureWrap imgFace = ((friendGo.transform.Find("Friend_Icon/Army_Icon")).GetComponent("UITextureWrap")) as UITextureWrap;
                // The head icon comes from the icon name of the friend's show hero, at large size.
                imgFace.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(pf.show_hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);

            }

            UITable table = offset.GetComponent<UITable>();
            // Lays out the rows once all of them are under Offset.
            table.Reposition();            

        
            // The list sits at z -10 under its parent.
            scroll.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -10f);
            // The anchor is scaled by the resolution factors on x and y; z stays 1.
            anchor.transform.localScale = new UnityEngine.Vector3(assetResoType.resolutionScale.x, assetResoType.resolutionScale.y, 1);
        }

        /// <summary>
        /// 如果左侧列表为空，显示提示
        /// </summary>
        void ShowEmptyTips(bool showEmpty)
        {
            // Returns quietly when the frame prefab has not been instantiated yet.
            if (null == GetRoot())
            {
                return;
            }

            // The left panel and the button hide while the empty text shows, and the reverse when
            // friends exist.
            GetRoot().transform.FindChild("left").gameObject.SetActiveRecursively(!showEmpty);
            GetRoot().transform.FindChild("Button").gameObject.SetActiveRecursively(!showEmpty);
            GetRoot().transform.FindChild("EmptyLeft").gameObject.SetActiveRecursively(showEmpty);
        }

        /// <summary>
        /// 点击列表中的某一项
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command">发生事件源, 一个PlayerID</param>
        private void OnFriendlistSelect(GameObject go, UnityEngine.Object obj, string command) {

            // The command is the player id from the clicked row.
            ReFreshFriendHero(command);
        }

        private void OnDeleteFriend(GameObject go, UnityEngine.Object obj, string command)
        {

            // Only asks SocialData to delete the friend; this method does not redraw the list
            // itself.
            SocialData.Get().deleteFriend(command);
        
        
        }

        /// <summary>
        /// Refresh events from the event system rebuild the whole screen.
        /// </summary>
        public void CallbackReFresh(Base.Event.EventDataBase eventid)
        {
            ReFresh();
        }


        private static Action<JsonObject> og;

        /// <summary>
        /// 给好友赠送体力
        /// </summary>
        /// <param name="go">button对应的GameObject</param>
        /// <param name="obj"></param>
        /// <param name="command">送体力的对象的PlayerID</param>
        private void OnGivePowerToFriend(GameObject go, UnityEngine.Object obj, string command) 
        {
            CTSgiftEnergy req = new CTSgiftEnergy();
            // The command is the receiving friend's player id.
            req.PlayerId = command;
            // The reply is parsed but the screen is not changed from it.
            SocketClient.ShareInstance().SendMsg(req, (JsonObject jd) => 
            {
                STCgiftEnergy stc = new STCgiftEnergy();
                stc.Parse(jd);
            });

            // The local friend is marked as gifted and the button switched to its given sprite at
            // once, before any reply. go is the give button that holds both sprites.
            playerFriend store = SocialData.Get().getFrindbyId(command);
            if (store != null)
            {
                go.transform.FindChild("social_gavesta").gameObject.active = true;
                go.transform.FindChild("social_givesta").gameObject.active = false;
                store.gift = 1;
            }
        }


        private void OnToFriendInfo(GameObject go, UnityEngine.Object obj, string command)
        {
            if (selectFriend == null)
            {
                return;
            }
            // Dispatches the selected friend on the "friendInfo" event; nothing is sent when no
            // friend has been selected.
            EventSystem.Instance().DispatchEvent("friendInfo",selectFriend);
        }

        public virtual void OnLoad3DRoleFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            // The previous model is destroyed first, so switching friends keeps a single model
            // under the mode node.
            if (null != last3DroleObject)
            {
                GameObject.Destroy(last3DroleObject);
            }
            GameObject rootGo = GetRoot().transform.FindChild("left/heroShow/mode").gameObject;
            GameObject obj = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;

            // The navigation agent is removed from the display model.
            GameObject.Destroy(obj.GetComponent<NavMeshAgent>());

            last3DroleObject = obj;

            obj.transform.parent = rootGo.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;


            // Reads roleInfoData as it is when the load finishes, so selecting another friend
            // before then changes which scale is used.
            float scale = roleInfoData.scale_factor_menu;
            obj.transform.localScale = new Vector3(scale, scale, scale);

            // Setting a layer on one object does not change its children, so every transform in
            // the model is moved to the same layer.
            obj.layer = 9;
            foreach (Transform tran in obj.GetComponentsInChildren<Transform>())
            {
                tran.gameObject.layer = 9;
            }

            /** 挂载人物动画挂载脚本 */
            obj.AddComponent("RoleAnimationMonoHandler");
            // The model's EffectBlood child is destroyed at once; when none exists, an assert is
            // logged.
            EffectBlood eBlood = obj.GetComponentInChildren(typeof(EffectBlood)) as EffectBlood;
            if (null != eBlood)
            {
                GameObject.DestroyImmediate(eBlood.gameObject);
            }
            else
            {
                Logger.Assert(false, " eBlood is null!!! ");
            }
        }
    }
}
