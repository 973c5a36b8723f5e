/*
 * Base frame for editing a five-slot battle formation: it rebuilds a map from formation slot to
 * role, adds up combat force and sends slot-swap requests to the server. InitBattleTeam clears the
 * slot roots, fills formDic keyed by each role's page, draws each card through ReFreshCard and
 * sums totalForce. ReFreshUIPoker reads formDic and totalForce, so it must run after
 * InitBattleTeam. Picking a role in the list goes OnSelectItem → OnSelectedLeader → ChangeLegion
 * for curSelectedBtnId. On a server OK the local formation is updated and LoadFormCard reloads.
 * Subclasses supply the slot and label paths, ReFreshCard and LoadFormCard.
 */
namespace Welvavex.Logic.UI.Frame
{
    using System;
    using System.Collections.Generic;

    using Welvavex.Base.Db;
    using Welvavex.Base.Event;
    using Welvavex.Base.MLan;
    using Welvavex.Base.NetWork;
    using Welvavex.Base.UI;
    using Welvavex.Base.Util;
    using Welvavex.Logic.UData;

    using SimpleJson;

    using UnityEngine;

    public class CommonChangeRoleFrame : NeedForRoleFrame
    {
        public const string prefab_WhiteCardPath = "UI/Prefab/Icon/White_Prefab.prefab";
        public const string prefab_GreenCardPath = "UI/Prefab/Icon/Green_Prefab.prefab";
        public const string prefab_BlueCardPath = "UI/Prefab/Icon/Blue_Prefab.prefab";
        public const string prefab_PupleCardPath = "UI/Prefab/Icon/Purple_Prefab.prefab";

        /// <summary>
        /// Hand computed from the current formation, cached by GetShowHand each time it runs.
        /// </summary>
        protected EShowHand texasPoker;
        /// <summary>
        /// Reset and rebuilt by InitBattleTeam as the sum of each role's force plus building power,
        /// then shown by ReFreshUIPoker.
        /// </summary>
        protected int totalForce;

        //formId  rd
        protected Dictionary<int, RoleData> formDic = new Dictionary<int, RoleData>();
        private bool closeCurFrame = true;

        public CommonChangeRoleFrame(int id)
            : base(id)
        {
        }

        public override bool mCloseCurFrame
        {
            get
            {
                return this.closeCurFrame;
            }
            set
            {
                this.closeCurFrame = value;
            }
        }

        /// <summary>
        /// Button handler whose command text carries the slot index; the parsed index is handed to
        /// OnClickEmptyBtn, and a command of "-9" is ignored.
        /// </summary>
        public virtual void ChangeLegion(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            int index = -9;
            int.TryParse(command, out index);
            if (index == -9)
            {
                return;
            }
            this.OnClickEmptyBtn(index);
        }

        /// <summary>
        /// 获取可选择的队员
        /// </summary>
        protected override void SetRoleListFrameSelected(out Dictionary<int, RoleData> rdDic)
        {
            // Hands over the formDic reference itself, so the list frame sees the same slot map
            // this frame rebuilds.
            rdDic = this.formDic;
        }

        /// <summary>
        /// 换上当前选中
        /// </summary>
        public override RoleListFrame.ESelectState OnSelectItem(GridContentUserData selectedItem)
        {
            // The cast throws if the grid item is not a UserDataForCardList.
            UserDataForCardList uds = (UserDataForCardList)selectedItem;
            return OnSelectedLeader(uds);
        }

        public override RoleListFrame.ESelectState OnSelectedLeader(GridContentUserData item)
        {
            UserDataForCardList uds = (UserDataForCardList)item;
            ELogicErrorCode ret = ELogicErrorCode.eSucceed;
            // A non-success code doubles as a localized text id for the tip; the list stays open
            // and eFalse is returned.
            if ((ret = IsRoleDataInForm(uds)) != ELogicErrorCode.eSucceed)
            {
                MessageBox.Show(MLangMgr.Inst().GetText((int)ret), EMsgBoxType.eTips, null, null);
                return RoleListFrame.ESelectState.eFalse;
            }
            // Swaps into the slot the user opened the list from, with autoChange false so the
            // cards reload on success; BackFrame runs at once, before the server replies.
            ChangeLegion(this.curSelectedBtnId, uds.roleData, false);
            GUIFrameMgrFactory.GetInstance().BackFrame();
            return RoleListFrame.ESelectState.eTrue;
        }

        /// <summary>
        /// True when both are the same reference (including both null) or both have card data with
        /// the same id.
        /// </summary>
        private bool IsLeader(RoleData rd)
        {
            return rd == leaderRd || (rd != null && leaderRd != null &&
        rd.cardListData != null && leaderRd.cardListData != null &&
        rd.cardListData.id == leaderRd.cardListData.id);
        }

        /// <summary>
        /// 更换阵营成员
        /// </summary>
        /// <param name="index"></param>
        /// <param name="rd"></param>
        public virtual void ChangeLegion(int index, RoleData rd, bool autoChange = false)
        {
            // The screen stays blocked until the reply arrives; the callback unblocks it on both
            // success and error.
            UIUtil.BlockScreenForWaiting(true);
            CTSexchangeCardInForm req = new CTSexchangeCardInForm();
            // When no role is given, -1 is sent as the card index.
            req.CardIndex = (rd == null) ? -1 :  rd.cardListData.id;
            req.FormPos = index;
            
            Logger.LogMsg("cardIndex :" + req.CardIndex + " formPosId : " + index);
            if (rd != null)
            {
                // The local role is marked used and moved to the slot before the server answers; a
                // failed reply does not undo this.
                rd.cardListData.used_by = 1;
                rd.page = index;
            }
            
            SocketClient.ShareInstance().SendMsg(req, (JsonObject jd) =>
            {
                UIUtil.BlockScreenForWaiting(false);
                STCexchangeCardInForm rsp = new STCexchangeCardInForm();
                rsp.Parse(jd);
                if (rsp.code == ErrorCode.OK)
                {
                    Logger.LogMsg(" CTSexchangeCardInForm Succed! ");
                    // Response forms are passed as attack then defense.
                    Formula_cs.ChangeLegionInPlayerForm(index, rd, new playerForm[] { rsp.AttForm, rsp.DefForm });
                    // Automatic changes skip the reload, leaving refresh to the caller.
                    if(!autoChange)
                        LoadFormCard();
                }
                else
                {
                    // Failure codes go out as a "nethint" event instead of a message box here.
                    EventSystem.Instance().DispatchEvent("nethint", rsp.code);
                }
            });
        }

        //FormId
        public int GetEmptyPos()
        {
            // Collects the occupied pages and returns the first of 1 to 5 not taken, or -1 when
            // all five are full. Example: pages 1, 2 and 4 occupied → 3. Pages outside 1 to 5 do
            // not block a slot.
            List<RoleData> tmp = GetFormTeams();
            Dictionary<int, RoleData> tmpDic = new Dictionary<int, RoleData>();
            tmpDic.Clear();
            foreach (RoleData rd in tmp)
            {
                if (rd == null)
                    continue;
                if (tmpDic.ContainsKey(rd.page))
                    tmpDic[rd.page] = rd;
                else
                    tmpDic.Add(rd.page, rd);
            }

            for (int i = 1; i < 6; ++i)
            {
                if (!tmpDic.ContainsKey(i))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Returns how many non-null roles were placed.
        /// </summary>
        protected virtual int InitBattleTeam()
        {
            this.totalForce = 0;
            this.formDic.Clear();
            List<RoleData> tmpDic = GetFormTeams();

            // formDic and totalForce are already reset here; the assert fires only for a null
            // list, while an empty list returns 0 quietly.
            if (null == tmpDic || 0 >= tmpDic.Count)
            {
                Logger.Assert(null != tmpDic, GetType().ToString() + " rdDic is null!!!");
                return 0;
            }
            //清空根 目录
            if (null != GetRoot())
            {
                // Slot roots use the mGoPath_ChangeBtn format with numbers 1 to 5; a missing child
                // makes .gameObject throw.
                for (int i = 0; i < 5; ++i)
                {
                    GameObject leGoRoot = GetRoot().transform.FindChild(String.Format(mGoPath_ChangeBtn, i + 1)).gameObject;
                    ClearChild(leGoRoot);
                }
            }

            int count = 0;
            foreach (RoleData rd in tmpDic)
            {
                if (rd == null)
                    continue;
                // When two roles share a page, the later one wins in formDic, but both are still
                // drawn, counted and added to totalForce.
                if (formDic.ContainsKey(rd.page))
                {
                    Logger.LogWarning(" duplicat rd.page:" + rd.page);
                    formDic[rd.page] = rd;
                }
                else
                    formDic.Add(rd.page, rd);

                string posRootGo = String.Format(mGoPath_ChangeBtn, rd.page);
                Logger.LogMsg("posRootGo : " + posRootGo);

                if (null != GetRoot())
                {
                    GameObject leGoRoot = GetRoot().transform.FindChild(posRootGo).gameObject;
                    ReFreshCard(leGoRoot, rd);
                }
                totalForce += GetRoleDataForce(rd);
                count++;
            }
            // Building power is added once, after all roles.
            totalForce += Formula_cs.GetPlayerCombatPower_Building();
            Logger.LogMsg("formRd Count : " + count);
            return count;
        }

        protected virtual List<RoleData> GetFormTeams()
        {
            return Formula_cs.GetBattleTeam();
        }

        protected virtual void ClearChild(GameObject rootGo)
        {
            // Removes only the first child; DestroyImmediate makes the removal visible right away,
            // before the new card is added.
            int childCount = rootGo.transform.childCount;
            if (0 < childCount)
            {
                GameObject detroyGo = rootGo.transform.GetChild(0).gameObject;
                if (null != detroyGo)
                {
                    GameObject.DestroyImmediate(detroyGo);
                }
            }
        }

        /// <summary>
        /// Needs formDic and totalForce filled by InitBattleTeam. The hand text shows only when the
        /// feature is unlocked; otherwise the label shows the required level.
        /// </summary>
        protected virtual void ReFreshUIPoker()
        {
            if (null == GetRoot())
                return;
            int showHd = GetShowHand();
            string msg = MLangMgr.Inst().GetText(showHd);

            Transform tran = GetRoot().transform.FindChild(GetPokerTextGoPath());
            UILabel lb = null;
            if (null != tran)
            {
                lb = tran.GetComponent(typeof(UILabel)) as UILabel;
                bool bUnlock = false;
                // unlock_level is read before bUnlock is checked so the locked message can show
                // it.
                feature_unlock_info.feature_unlock_info_data featureEntry = Formula_cs.IsFeatureUnlock(EHomeFeature.eBattleCardFight, out bUnlock);
                int userLevel = featureEntry.unlock_level;

                if (bUnlock)
                {
                    lb.text = msg;
                    // A second label, "patterns_up", receives the bonus line.
                    tran = GetRoot().transform.FindChild("patterns_up");
                    lb = tran.GetComponent(typeof(UILabel)) as UILabel;

                    // Bonuses shown are 40% of the passive skill's values, truncated by the int
                    // cast. Example: 25 → 10, 12 → 4 (4.8 cut down).
                    float balance_rate = 0.4f;
                    EShowHand tx_hand = this.GetShowHandID();
                    skill_passive_info.skill_passive_info_data buff1 = new skill_passive_info.skill_passive_info_data();
                    //buff for formation
                    skill_passive_info.skill_passive_info_data buffData = Formula_cs.GetPassiveSkillByID((int)tx_hand);
                    if (null == buffData)
                    {
                        Logger.Assert(false, "error! skill_passive_info not found id[" + tx_hand + "]");
                        // Returning here also skips the force label update below.
                        return;
                    }
                    buff1.ph_atk_enhance = (int)(buffData.ph_atk_enhance * balance_rate);
                    buff1.ph_def_enhance = (int)(buffData.ph_def_enhance * balance_rate);
                    buff1.mg_atk_enhance = (int)(buffData.mg_atk_enhance * balance_rate);
                    buff1.mg_def_enhance = (int)(buffData.mg_def_enhance * balance_rate);
                    buff1.hp_enhance = (int)(buffData.hp_enhance * balance_rate);

                    // NGUI markup: [0094ff] starts coloured text and [-] ends it.
                    lb.text = "(";
                    lb.text += (MLangMgr.Inst().GetTextByAlias("general_atk") + "[0094ff]+" + buff1.ph_atk_enhance.ToString() + "%[-] ");
                    lb.text += (MLangMgr.Inst().GetTextByAlias("general_matk") + "[0094ff]+" + buff1.mg_atk_enhance.ToString() + "%[-] ");
                    lb.text += (MLangMgr.Inst().GetTextByAlias("general_def") + "[0094ff]+" + buff1.ph_def_enhance.ToString() + "%[-] ");
                    lb.text += (MLangMgr.Inst().GetTextByAlias("general_mdef") + "[0094ff]+" + buff1.mg_def_enhance.ToString() + "%[-] ");
                    lb.text += (MLangMgr.Inst().GetTextByAlias("general_life") + "[0094ff]+" + buff1.hp_enhance.ToString() + "%[-] ");
                    lb.text += ")";
                    // The tutorial appears only on the first visit, and the server is told so it
                    // is not shown again.
                    if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBattleCardFight))
                    {
                        int tutorial_Msg = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eBattleCardFight);
                        UICommonUtil.ShowAssistant(tutorial_Msg, true);
                        UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eBattleCardFight);
                    }
                }
                else
                {
                    lb.text = MLangMgr.Inst().GetTextByAlias("feature_unlock_msg", new string[] { userLevel.ToString() });
                }
            }

            // Force is shown whether or not the feature is unlocked.
            tran = GetRoot().transform.FindChild(GetForceGoPath());
            if (null != tran)
            {
                lb = tran.GetComponent(typeof(UILabel)) as UILabel;
                if (null != lb)
                {
                    lb.text = this.totalForce.ToString();
                }
            }
        }

        protected virtual string GetForceGoPath()
        {
            return string.Empty;
        }

        protected virtual string GetPokerTextGoPath()
        {
            return string.Empty;
        }

        /// <summary>
        /// Renumbers formDic values 1..n in enumeration order, lets UtilForFrame.AddCards add
        /// cards, caches the hand in texasPoker and returns the text id that the second
        /// CalculateShowHand overload gives for it.
        /// </summary>
        protected virtual int GetShowHand()
        {
            Dictionary<int, RoleData> tmp = new Dictionary<int, RoleData>();
            int index = 0;
            foreach (var item in this.formDic)
            {
                tmp.Add(++index, item.Value);
            }
            UtilForFrame.AddCards(tmp);
            this.texasPoker = Formula.CalculateShowHand(tmp, null);
            return Formula.CalculateShowHand(this.texasPoker);
        }

        /// <summary>
        /// Same calculation as GetShowHand without touching texasPoker.
        /// </summary>
        protected EShowHand GetShowHandID()
        {
            Dictionary<int, RoleData> tmp = new Dictionary<int, RoleData>();
            int index = 0;
            foreach (var item in this.formDic)
            {
                tmp.Add(++index, item.Value);
            }
            UtilForFrame.AddCards(tmp);
            return Formula.CalculateShowHand(tmp, null);
        }

        /// <summary>
        /// The equipment refresh fills cardlistData through ref, using the role's page as member
        /// position; the combat power is read from that result.
        /// </summary>
        protected virtual int GetRoleDataForce(RoleData rd)
        {
            card_list.card_list_data cardlistData = null;
            int memPos = rd.page;
            Formula_cs.ReFreshRoleDataWithEquip(rd, ref cardlistData, memPos);
            return Formula_cs.GetCombatPower(cardlistData, rd);
        }

        protected virtual void ReFreshCard(GameObject leGoRoot, RoleData rd)
        {
        }

        public virtual void LoadFormCard()
        {

        }

        /// <summary>
        /// Format string taking the slot number 1 to 5 as {0}.
        /// </summary>
        protected virtual string mGoPath_ChangeBtn
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
