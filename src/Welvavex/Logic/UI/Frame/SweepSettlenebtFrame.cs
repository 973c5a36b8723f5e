/*
 * Plays the result of a sweep one round at a time, using SweepInfoData.sweepList and callbacks
 * from QuickCallAnim components. CallTweenPos advances itemIndex and appends a round row through
 * AddItem, or an end row once the rounds are used up. OnReFreshSweepItem, the refresh callback,
 * fills the row and plays the Box_By pop animation. That animation's callback, AddAnimIdex, steps
 * animidex through the round's items, creating one card per call through CreateItem, and each
 * card's own animation calls AddAnimIdex again. When the items run out, AddAnimIdex starts the
 * parent tween, whose completion calls CallTweenPos for the next round. itemIndex, animidex,
 * goParent and quickItem are shared across this chain, so it has to start from OnActive.
 */
using System;
using System.Linq;
using Welvavex.Base.UI;
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Row data handed to AddItem. num, times and content are set only for a round with at least
    /// one item; the refresh callback reads the round from sweepList[itemIndex] instead.
    /// </summary>
    public class SweepSettlenebtData : GridContentUserData
    {
        public int id;
        public int num;
        public string times = string.Empty;
        public int content;
    }

    public class SweepSettlenebtFrame : ListFrameBase
    {
        /// <summary>
        /// The Fight grid that rows are moved into. It also carries the QuickCallAnim tween that
        /// leads to the next round.
        /// </summary>
        private GameObject goParent;
        /// <summary>
        /// The most recently added round row, whose Item/ItemN slots CreateItem fills.
        /// </summary>
        private GameObject quickItem;
        
        private float tweenHigt;
        private float delayTime;

        /// <summary>
        /// Current round in sweepList. It is -1 until the first CallTweenPos.
        /// </summary>
        public int itemIndex = -1;
        /// <summary>
        /// Index of the last card shown in the current round. It is -1 before the first card and
        /// goes back to -1 when the round ends.
        /// </summary>
        public int animidex = -1;

        public string itemPath = "UI/Prefab/Layer_Background/QuickFight.prefab";
        public string itemEndPath = "UI/Prefab/Layer_Background/QuickFight_end.prefab";

        private string curItemPath = string.Empty;
        private string animName = "QuickFightPop";
        
        public SweepSettlenebtFrame(int id) : base(id) { }

        public override void OnInitOnce()
        {
            framePrefabFile = "UI/Prefab/Layer_Background/QuickFightResult.prefab";
            listerPrefabFile = "UI/Prefab/Layer_Background/QuickFightResultScroll.prefab";

            //以下两个路径是相对framePrefabFile的。
            topLeftGoPath = "main/TopLeft";
            bottomRightGoPath = "main/BottomRight";
            base.OnInitOnce();
        }


        /// <summary>
        /// 配合动画调用
        /// </summary>
        public void AddAnimIdex()
        {

            // Each call comes from a finished pop animation. For a round with 3 items, animidex
            // goes 0, 1, 2, creating Item1 to Item3, and the fourth call resets it and starts the
            // tween.
            animidex++;

            // A round without items shows the ItemNone label with text 101129.
            if (0 >= SweepInfoData.GetInstance().sweepList[itemIndex].items.Count || null == SweepInfoData.GetInstance().sweepList[itemIndex].items)
            {
                UILabel itemLabel = (quickItem.transform.FindChild("ItemNone/ItemLable")).GetComponent<UILabel>();
                itemLabel.enabled = true;
                itemLabel.text = MLangMgr.Inst().GetText(101129);
            }

            if (animidex < SweepInfoData.GetInstance().sweepList[itemIndex].items.Count)
            {
                CreateItem(animidex);
            }
            else
            {
                animidex = -1;
                // Rounds after the first tween by 166 - 9 = 157, and the first round tweens by 0.
                // Both use a delay of 0.5.
                if (itemIndex >= 1)
                {
                    tweenHigt = 166.0f;

                    tweenHigt -= 9;

                    delayTime = 0.5f;
                }
                else
                {
                    tweenHigt = 0.0f;
                    delayTime = 0.5f;
                }

                QuickCallAnim qTween = goParent.GetComponent<QuickCallAnim>();
                // The completion callback is set before the tween starts, so the next round
                // follows it.
                qTween.pQuickTweenEvent = CallTweenPos;
                qTween.TweenBegin(tweenHigt, delayTime);
            }

        }

        /// <summary>
        /// 配合缓动位置调用
        /// </summary>
        public void CallTweenPos()
        {
            itemIndex++;
            // While rounds remain, the normal row prefab is used and the parent collider is
            // enabled. Past the last round, the end prefab is used, the background collider moves
            // to z -10, the parent collider is disabled and PlayerLvUp runs.
            if (SweepInfoData.GetInstance().sweepList.Count > itemIndex)
            {
                curItemPath = itemPath;

                if (null != goParent)
                {
                    (goParent.transform.parent.GetComponent<BoxCollider>()).enabled = true;
                }
            }
            else
            {
                curItemPath = itemEndPath;
                GetRoot().transform.FindChild("background").GetComponent<BoxCollider>().center = new Vector3(0,0,-10);
                (goParent.transform.parent.GetComponent<BoxCollider>()).enabled = false;

                UtilForFrame.PlayerLvUp(null);
            }

            RefreshSweepList(itemIndex);
        }

        /// <summary>
        ///1. 打开奖励计算面板
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIEventID.QUICK_FIGHT_CLOSE] += CloseSweepFrame;
            // Starts before the first round, so the opening CallTweenPos moves it to 0.
            itemIndex = -1;
            itemIndex = -1;
            curItemPath = itemPath;

            CallTweenPos();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIEventID.QUICK_FIGHT_CLOSE] -= CloseSweepFrame;
        }

        public void CloseSweepFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Closing returns to the previous frame.
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        //加新内容
        private void RefreshSweepList(int i)
        {
            SweepSettlenebtData data = new SweepSettlenebtData();
            if (i < SweepInfoData.GetInstance().sweepList.Count)
            {
                if (0 < SweepInfoData.GetInstance().sweepList[i].items.Count)
                {
                    // Uses index animidex + 1, which is item 0 while animidex is -1, as it is
                    // after a round ends. Past the last round, i equals Count and the data keeps
                    // its defaults.
                    data.num = SweepInfoData.GetInstance().sweepList[i].items[animidex + 1].num;
                    data.times = (SweepInfoData.GetInstance().sweepList[i].index).ToString();
                    data.content = i;
                }
            }           

            AddCardSoul(curItemPath, data, OnReFreshSweepItem);
        }

        public void AddCardSoul(string itemPrefabFile, GridContentUserData aData, UIGridContent.RefreshContentCallback callbacktion)
        {
            this.AddItem(itemPrefabFile, aData, callbacktion, true);
        }

        public void OnReFreshSweepItem(GridContentUserData aData, GameObject itemGo)
        {
            // Each label is set only if the prefab has that child, so the same callback serves
            // both the round row and the end row.
            SweepSettlenebtData data=(SweepSettlenebtData)aData;

            //总共通关多少次
            if (null != itemGo.transform.FindChild("title"))
            {
                itemGo.transform.FindChild("title").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(101128, new String[] { (SweepInfoData.GetInstance().sweepList[itemIndex].index).ToString() });
            }

            //奖励金队
            if (null != itemGo.transform.FindChild("Gold_Num"))
            {
                itemGo.transform.FindChild("Gold_Num").GetComponent<UILabel>().text = (SweepInfoData.GetInstance().sweepList[itemIndex].reward_gold).ToString();
            }

            //奖励经验
            if (null != itemGo.transform.FindChild("Exp_Num"))
            {
                itemGo.transform.FindChild("Exp_Num").GetComponent<UILabel>().text = (SweepInfoData.GetInstance().sweepList[itemIndex].reward_exp).ToString();
            }

            if (null != itemGo.transform.FindChild("ItemNone"))
            {
                (itemGo.transform.FindChild("ItemNone/ItemLable")).GetComponent<UILabel>().enabled = false;
            }
            

            if (null != itemGo.transform.FindChild("Box_By"))
            {
                GameObject boxBy = itemGo.transform.FindChild("Box_By").gameObject;

                QuickCallAnim qTween = (boxBy.transform).GetComponent<QuickCallAnim>();
                // The box's pop animation calls AddAnimIdex, which starts this row's card
                // sequence.
                qTween.pQuickCallEvent = AddAnimIdex;
                Animation anim = boxBy.GetComponent<Animation>();
                anim.Play(animName);
            }
          

            // The row is moved from its list cell into the Fight grid two levels up. It becomes
            // quickItem, and the grid is relaid out.
            goParent = itemGo.transform.parent.parent.FindChild("Fight").gameObject;
            itemGo.transform.parent= goParent.transform;
            quickItem = itemGo;
            
            (goParent.transform.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

        /// <summary>
        /// Fills slot Item(numIndex+1) of quickItem; for example, numIndex 0 fills Item1. The card
        /// is built from the round's item id and count.
        /// </summary>
        public void CreateItem(int numIndex)
        {

            GameObject item = null;
            
            int sweepItmeId = SweepInfoData.GetInstance().sweepList[itemIndex].items[numIndex].item_id;
            int num = SweepInfoData.GetInstance().sweepList[itemIndex].items[numIndex].num;
            
            item = (quickItem.transform.FindChild("Item/Item" + (numIndex + 1))).gameObject;
                        
            // GetItemDataByID decides which callback runs. The first callback switches on
            // card_type 1, 2 or 3, and any other card_type draws nothing.
            Formula_cs.GetItemDataByID(sweepItmeId,
                (obj) =>
                {
                    Base.Db.all_cards_info.all_cards_info_data hdata = (Base.Db.all_cards_info.all_cards_info_data)obj;
                    switch (hdata.card_type)
                    {
                        case 1:
                            {
                                GameObject ret = UICommonUtil.MakeHeroCard(hdata, item);
                                ((ret.transform.FindChild("Label")).gameObject).SetActiveRecursively(false);
                            }
                            break;
                        case 2:

                            {
                                GameObject ret = UICommonUtil.MakeSoulCard(hdata, num, item, true);
                            }
                            break;
                        case 3:
                            {
                                GameObject ret = UICommonUtil.MakeSoldierCard(hdata, num, item, false, true);
                            }
                            break;
                    }
                    return;
                },
                (obj) =>
                {
                    itemInfo data = new itemInfo();
                    data.item_id = sweepItmeId;
                    // Equipment cards and fragments are built with num 0 and type TYPE_EQUIP,
                    // whatever the sweep count.
                    data.num = 0;
                    data.type = (int)(EQuestObjType.TYPE_EQUIP);
                    GameObject ret = UICommonUtil.MakeEquipCardSquare(data, item);
                    ((ret.transform.FindChild("Label")).gameObject).SetActiveRecursively(false);
                    return;
                },
                (obj) =>
                {
                    GameObject ret = UICommonUtil.MakeRuneSquareCard(sweepItmeId, num, item, true);
                    ret.transform.localScale = Vector3.one;
                    return;
                },
                (obj) =>
                {
                    itemInfo data = new itemInfo();
                    data.item_id = sweepItmeId;
                    data.num = 0;
                    data.type = (int)(EQuestObjType.TYPE_EQUIP);
                    GameObject ret = UICommonUtil.MakeEquipFragSquare(data, item);
                    ((ret.transform.FindChild("Label")).gameObject).SetActiveRecursively(false);
                    return;
                },
                (obj) =>
                {
                    GameObject ret = UICommonUtil.MakePeopCard(sweepItmeId, item, 0, true);
                    ((ret.transform.FindChild("Label")).gameObject).SetActiveRecursively(false);
                    return;
                },
             null
                );
            
            // The card's own pop animation calls AddAnimIdex, which chains to the next card or
            // ends the round.
            QuickCallAnim qTween = (item.transform).GetComponent<QuickCallAnim>();
            qTween.pQuickCallEvent = AddAnimIdex;
            Animation anim = item.GetComponent<Animation>();
            anim.Play(animName);
        }
    }
}
