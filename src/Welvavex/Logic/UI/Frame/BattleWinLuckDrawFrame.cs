/*
 * Runs the lucky draw screen shown after a won battle. The layout prefab loads asynchronously, and
 * activation sets the two navigation buttons to their off state while the four face-down card
 * buttons stay clickable. A card click comes through the GUI event table and sends the stage and
 * the chosen index to the server. A successful reply swaps which buttons are usable, fills card
 * fronts with rewards and schedules timed card animations. When RoleTo3D or CardToSoul is set, the
 * timeline also plays a card effect and swaps the chosen card's front for a 3D card prefab and
 * hero model loaded in two further asynchronous steps, all addressed through the shared
 * selectCardIndex.
 */
using System;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;
using SimpleJson;
using Welvavex.Base.Time;
using Welvavex.Base.MLan;
using Welvavex.Logic.Shop;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class BattleWinLuckDrawFrame : BattleResultFrame
    {
        #region battle win lucky draw
        private string cardsPath = "card/GachaCard";
        GameObject go_victory_effect = null;
        bool RoleTo3D = false;
        bool CardToSoul = false;
        int SoulNum = 0;
        int maxCardCount = 4;
        int resultTimerId = -1;
        /// <summary>
        /// The first two entries are navigation buttons and the other four are card-back buttons
        /// for slots 1 to 4; InitFrameGo gives entries from index 2 on the opposite enable state of
        /// the first two.
        /// </summary>
        private string[] nextBtnPath = new String[]
        {
            "background/Button/Next_button",
            "background/Button/GoHome_button",
            "card/GachaCard1/GachaCard_ForeFrame/CardBack/Button",
            "card/GachaCard2/GachaCard_ForeFrame/CardBack/Button",
            "card/GachaCard3/GachaCard_ForeFrame/CardBack/Button",
            "card/GachaCard4/GachaCard_ForeFrame/CardBack/Button",
        };
        /// <summary>
        /// These arrays are parallel to nextBtnPath and filled lazily on the first InitFrameGo
        /// call. The stored colors are the sprites' colors at that first call, and later calls
        /// restore them.
        /// </summary>
        BoxCollider[] box = new BoxCollider[6];
        Color[] enableColor = new Color[6];

        /// <summary>
        /// Bounds the 1-based loops over card slots, matching the GachaCard1 to GachaCard4 paths.
        /// </summary>
        private const int GACHA_CARD_NUM = 4;
        //点击了第几张牌，现默认点击了第一张基数         
        private int selectCardIndex = 1;
        //点中牌的cardRoleData
        private RoleData selectCardRoleData;
        //将点中牌的3DROLE给FindChild中
        private GameObject role;
        #endregion
        public BattleWinLuckDrawFrame(int id) : base(id)
        {
            nn = GUIFrameID.eBattleWinLuckyDraw;
        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override void OnActive()
        {
            base.OnActive();
            // Subscribing here and unsubscribing in OnDeactive keeps the handler from stacking up
            // across repeated activations.
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLuckyDrawClick] += OnLuckyDrawClick;
            // Passing false sets the navigation buttons to their off state and leaves the cards
            // clickable, so the player must pick a card first. This relies on the root already
            // being set by OnLoadFinished.
            InitFrameGo(GetRoot(), false);
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLuckyDrawClick] -= OnLuckyDrawClick;
            if(go_victory_effect!=null)
            {
                UnityEngine.Object.Destroy(go_victory_effect);
            }
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is named by a string, so OnLoadFinished must keep exactly this name.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/LuckyDraw.prefab", this, "OnLoadFinished");
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            this.SetRoot(gameObject);
        }   
        /// <summary>
        /// For indices 0 and 1 the state is enable itself, and for card buttons it is inverted.
        /// With enable false, both navigation sprites turn dark grey (0.2, 0.2, 0.2) and lose their
        /// colliders unless SysUtil.isSingle is set; the cards keep their cached color and stay
        /// clickable. A path that FindChild cannot resolve throws when .gameObject is read.
        /// </summary>
        private void InitFrameGo(GameObject root, bool enable)
        {
            int len = nextBtnPath.Length;
            for (int i = 0; i < len; i++)
            {
                bool en = enable;
                GameObject fdbtnGo = root.transform.FindChild(nextBtnPath[i]).gameObject;
                UISprite sprite = fdbtnGo.GetComponentInChildren(typeof(UISprite)) as UISprite;
                if (i > 1)
                {
                    en = !enable;
                }
                // Caching only on the first pass means a sprite already dimmed later is never
                // recorded as its enabled color.
                if (null == box[i])
                {
                    box[i] = fdbtnGo.GetComponent(typeof(BoxCollider)) as BoxCollider;
                    enableColor[i] = sprite.color;
                }
                if (!en)
                {
                    sprite.color = new Color(0.2f, 0.2f, 0.2f);
                    //强引导期间所有的都得是可点击的
                    if (SysUtil.isSingle)
                    {
                        // In single mode a dimmed button keeps its collider on and only looks
                        // disabled.
                        box[i].enabled = true;
                    }
                    else
                    {
                        box[i].enabled = false;
                    }
                }
                else
                {
                    sprite.color = enableColor[i];
                    box[i].enabled = true;
                }
            }            
        }
        private void OnLuckyDrawClick(GameObject go, UnityEngine.Object obj, String command)
        {
            // Input stays blocked until the server reply arrives. The callback lifts the block on
            // both success and error.
            UIUtil.BlockScreenForWaiting(true);
            // The command string carries the 1-based slot number of the clicked card; a
            // non-numeric command makes int.Parse throw.
            selectCardIndex = int.Parse(command);
            // The chosen card starts moving down at once, before the server has answered.
            PlayAnimation("gachaCard_down", "card/GachaCard" + selectCardIndex + "/GachaCard", false);
            //向server请求剩下的三张牌
            CTSpveGacha ctsToGetThreeCard = new CTSpveGacha();
            ctsToGetThreeCard.MapID = BattleData.GetInstance().CurStageMapID;
            ctsToGetThreeCard.StageID = BattleData.GetInstance().StageID;
            ctsToGetThreeCard.ClickIndex = selectCardIndex;
            SocketClient.ShareInstance().SendMsg(ctsToGetThreeCard, (JsonObject jd) =>
            {
                STCpveGacha stcThreeCard = new STCpveGacha();
                stcThreeCard.Parse(jd);
                UIUtil.BlockScreenForWaiting(false);
                if (stcThreeCard.code == ErrorCode.OK)
                {
                    showGacha(stcThreeCard);                    
                }
                else
                {
                    // On error the code goes out as a "nethint" event. No rewards or animations
                    // are shown, and the buttons keep their pre-click state.
                    Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("nethint", stcThreeCard.code);
                }
                return;
            });
        }
        /// <summary>
        /// Items map to slots by position: item 0 goes to GachaCard1, item 1 to GachaCard2, and so
        /// on, regardless of which slot was clicked.
        /// </summary>
        public void showGacha(STCpveGacha stc)
        {
            // Passing true reverses the earlier state: navigation buttons are restored and all
            // four card buttons are dimmed so no second card can be drawn.
            InitFrameGo(GetRoot(), true);
            int len = stc.Items.Count;
            for (int i = 0; i < len; i++)
            {
                ShowItem(stc.Items[i], i + 1);
            }
            ShowGachaResultAnimation();    
        }
        
        private void ShowItem(itemInfo aItemInfo, int idxCard)
        {
            switch ((EItemType)aItemInfo.type)
            {
                case EItemType.eCard:
                    ShowCard(aItemInfo, idxCard);
                    break;
                case EItemType.eRune:
                    ShowRune(aItemInfo, idxCard);
                    break;
                case EItemType.eEquip:
                    ShowEquip(aItemInfo, idxCard);
                    break;
                default:
                    // An unknown type fails the assert and leaves that slot's front unchanged.
                    Logger.Assert(false, "error! Unknown itemInfo.type=" + aItemInfo.type);
                    break;
            }
        }
        private void ShowRune(itemInfo item, int idxCard)
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }
            // A missing root or slot path makes this return silently, so an item index beyond the
            // four slots is simply not shown.
            Transform parent = root.transform.Find("card/GachaCard" + idxCard + "/GachaCard/CardFore");
            if (null == parent)
            {
                return;
            }         
            GameObject card = UICommonUtil.MakeRuneCard(item.item_id, item.num, parent.gameObject);
            // The rune card is parented to the card front and offset -60 on local z.
            card.transform.localPosition = new Vector3(0f, 0f, -60f);
            card.transform.localScale = Vector3.one;
        }
        private void ShowEquip(itemInfo item, int idxCard)
        {            
        }
        private void ShowCard(itemInfo aItemInfo, int idxCard)
        {
        }
        #region show result animation
        /// <summary>
        /// All timers start together, so each delay counts from the reply. At 400 ms the chosen
        /// card rises. At 1000 ms the others go down, plus the card effect if a flag is set. At
        /// 2000 ms the others slowly rise. At 2500 ms the role swap and soul tip run when their
        /// flags allow. Each Create overwrites timerId, and none of the ids is kept afterward.
        /// </summary>
        private void ShowGachaResultAnimation()
        {
            int timerId = -1;
            TimerFactory.GetInstance().Create(400, PlayAnimForClickCard, out timerId, false, false);
            TimerFactory.GetInstance().Start(timerId);
            if (RoleTo3D || CardToSoul)
            {
                TimerFactory.GetInstance().Create(1*1000, CardEffect, out timerId, false, false);
                TimerFactory.GetInstance().Start(timerId);
            }

            TimerFactory.GetInstance().Create(1*1000, PlayDrawOutAnimForOtherCard, out timerId, false, false);
            TimerFactory.GetInstance().Start(timerId);
            TimerFactory.GetInstance().Create(2*1000, PlayDrawInAnimForOtherCard, out timerId, false, false);
            TimerFactory.GetInstance().Start(timerId);
            if (RoleTo3D || CardToSoul)
            {
                TimerFactory.GetInstance().Create(2500, Card2Role, out timerId, false, false);
                TimerFactory.GetInstance().Start(timerId);
            }
            if (CardToSoul)
            {
                TimerFactory.GetInstance().Create(2500, Card2SoulTips, out timerId, false, false);
                TimerFactory.GetInstance().Start(timerId);
            }
        }
        void Card2SoulTips()
        {
            // The localized text is joined with "X" and SoulNum, so a SoulNum of 5 appends "X5".
            MessageBox.Show(MLangMgr.Inst().GetText(101041) + "X" + SoulNum.ToString(), EMsgBoxType.eTips);
        }
        //将一张卡牌转化为3DRole模型展示出来
        void Card2Role()
        {
            // The first child of the chosen card's front, where an item was placed, is destroyed
            // before the 3D card prefab is requested. OnLoad3DCardFinished then fills the slot.
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }
            Transform parent = root.transform.Find("card/GachaCard" + selectCardIndex + "/GachaCard/CardFore");
            if (parent.childCount > 0)
            {
                UnityEngine.Object.Destroy(parent.GetChild(0).gameObject);
            }
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/3DCard.prefab", this, "OnLoad3DCardFinished");
        }
        protected void OnLoad3DCardFinished(string name, AssetRef asset)
        {
            // The instance is kept in role because OnLoad3DRoleFinished later looks up
            // heroShow/mode under it.
            role = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }          
            Transform parent = root.transform.Find("card/GachaCard" + selectCardIndex + "/GachaCard/CardFore");

            role.transform.parent = parent;
            role.transform.localPosition = new Vector3(0f, 0f, 0f);           
            role.transform.localScale = Vector3.one;
            // From here on selectCardRoleData must be non-null; its card info supplies the number,
            // suit, level, grade and combat power.
            role.transform.FindChild("CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(selectCardRoleData.cardInfoData.number);
            int suits = selectCardRoleData.cardInfoData.suits;
            //花色
            role.transform.FindChild("CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suits);
            string attributesIcon = string.Empty;
            string attributesHuiIcon = string.Empty;

            // Suits 1 to 4 each pick an icon pair, and any other value leaves both names empty.
            if (suits == 1)
            {
                attributesIcon = "icon_sheld1";
                attributesHuiIcon = "dimond_gray";
            }
            else if (suits == 2)
            {
                attributesIcon = "icon_arrow1";
                attributesHuiIcon = "club_gray";
            }
            else if (suits == 3)
            {
                attributesIcon = "icom_magic1";
                attributesHuiIcon = "heart_gray";
            }
            else if (suits == 4)
            {
                attributesIcon = "icon_sword1";
                attributesHuiIcon = "spade_gray";
            }
          
            //等级
            role.transform.FindChild("propertyInfo/Stars/level_Num").gameObject.GetComponent<UILabel>().text = selectCardRoleData.cardListData.level.ToString();
            //星级

            int aLeastStarNum = selectCardRoleData.cardListData.grade;

            string aStarTemp = string.Empty;
            // Every star is first switched on, so a previously hidden star does not stay hidden.
            for (int i = 1; i <= 5; i++)
            {
                role.transform.FindChild("propertyInfo/Stars/star" + i).gameObject.SetActiveRecursively(true);
            }
            // This hides stars from star5 downward, 5 minus grade times. For grade 3, i=0 hides
            // star5 and i=1 hides star4, leaving star1 to star3; grade 5 hides none.
            for (int i = 0; i < 5 - aLeastStarNum; i++)
            {
                aStarTemp = (5 - i).ToString();
                role.transform.FindChild("propertyInfo/Stars/star" + aStarTemp).gameObject.SetActiveRecursively(false);
            }
            //战斗力
            role.transform.FindChild("Card/title/fight_text").gameObject.GetComponent<UILabel>().text = Formula_cs.GetCombatPower(selectCardRoleData,Role.CoDef.ETeamType.eHero).ToString();

            // The hero model loads in a second asynchronous step keyed by avatar_name, and its
            // callback uses role from the previous step.
            string resPath = "Role/prefab/" + selectCardRoleData.roleHeroInfo.avatar_name + ".prefab";
            IResFact.Inst().LoadAssetAsync(resPath, this, "OnLoad3DRoleFinished");
           
        }
        public virtual void OnLoad3DRoleFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            // The holder node is rotated to 135 degrees yaw, and the model is reset to identity
            // inside it, so the holder sets the displayed angle.
            GameObject parent = role.transform.FindChild("heroShow/mode").gameObject;
            Quaternion rotation = Quaternion.identity;
            rotation.eulerAngles = new Vector3(0f, 135f, 0f);
            parent.transform.localRotation = rotation;
            GameObject instanceDefaultResource = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity)
                                 as GameObject;
            // The NavMeshAgent is removed so the menu copy has no navigation component.
            UnityEngine.Object.Destroy(instanceDefaultResource.GetComponent<UnityEngine.NavMeshAgent>());
            instanceDefaultResource.transform.parent = parent.transform;

            instanceDefaultResource.transform.localScale = Vector3.one;
            instanceDefaultResource.transform.localPosition = Vector3.zero;
            instanceDefaultResource.transform.localRotation = Quaternion.identity;
            
            // The menu scale factor replaces the unit scale set just above.
            float scale = selectCardRoleData.roleHeroInfo.scale_factor_menu;
            instanceDefaultResource.transform.localScale = new Vector3(scale, scale, scale);
            instanceDefaultResource.layer = (int)Role.CoDef.EUnityLayer.MenuUI;
            // Setting a GameObject's layer does not change its children, so each transform in the
            // hierarchy is moved to MenuUI one by one.
            Transform[] allChildTransforms = instanceDefaultResource.GetComponentsInChildren<Transform>();
            //遍历每个子节点；
            for (int i = 0; i < allChildTransforms.Length; i++)
            {
                allChildTransforms[i].gameObject.layer = (int)Role.CoDef.EUnityLayer.MenuUI;
            }

            // The component is added by type name as a string, so the class name must match
            // exactly.
            instanceDefaultResource.AddComponent("RoleAnimationMonoHandler");            
        }
        private void CardEffect()
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }
            // A missing CardEffect node skips the effect. Creating the effect is left to whatever
            // handles the sent event.
            Transform parent = root.transform.Find("card/GachaCard" + selectCardIndex + "/GachaCard/CardEffect");
            if (null != parent)
            {
                //增加特效
                Event_TowerOrRoleLevelupOrEvolve aEvent = new Event_TowerOrRoleLevelupOrEvolve();
                aEvent.effect_name = "Effect/FX_UI_004.prefab";
                aEvent.root_transform= parent;
                Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(aEvent);

            }

        }
        private void PlayAnimForClickCard()
        {
            if (null != GetRoot())
            {
                PlayAnimation("gachaCard_up", "card/GachaCard" + selectCardIndex + "/GachaCard", false);
            }
        }
        /// <summary>
        /// This loops over every slot except selectCardIndex, so exactly three cards animate for a
        /// valid 1 to 4 selection.
        /// </summary>
        private void PlayDrawOutAnimForOtherCard()
        {
            if (null != GetRoot())
            {
                for (int i = 1; i <= GACHA_CARD_NUM; i++)
                {
                    //除去第一张，转生消失，其余三张卡牌乱飞的特效
                    if (i != selectCardIndex)
                    {
                        PlayAnimation("gachaCard_down", "card/GachaCard" + i + "/GachaCard", false);
                    }
                }
            }
        }
        private void PlayDrawInAnimForOtherCard()
        {
            if (null != GetRoot())
            {
                for (int i = 1; i <= GACHA_CARD_NUM; i++)
                {
                    //除去第一张，转生消失，其余三张卡牌乱飞的特效
                    if (i != selectCardIndex)
                    {
                        PlayAnimation("gachaCard_slowUp", "card/GachaCard" + i + "/GachaCard", false);
                    }
                }
            }
        }


        #endregion
    }
}
