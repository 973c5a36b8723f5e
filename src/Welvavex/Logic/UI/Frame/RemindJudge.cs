/*
 * Supplies the judge callbacks behind red-dot reminders. Each Register method hands methods to the
 * shared RemindShow instance under ERemindType keys, and its UnRegister partner removes the same
 * keys. A judge takes an IRemindParam and returns 1 (for mail, a count) when something needs
 * attention, and 0 otherwise. Aggregate judges OR smaller ones together or stop at the first hit,
 * and slot judges nest: HomeForm checks slots 1 to 5 through HeroPos, which checks equipment slots
 * 1 to 6 through EquipPos. The parameter classes carry the role, slot or equipment position to
 * examine.
 */
using System.Collections.Generic;
using Welvavex.Logic.UData;
using Welvavex.Base.Util;
using Welvavex.Logic.UI;
using System;

namespace Welvavex.Logic.UI.Frame
{
    public class RemindJudge
    {
        /// <summary>
        /// Created lazily by GetInstance. The private constructor stops other code from making a
        /// second instance.
        /// </summary>
        private static RemindJudge instance;
        private RemindJudge() { }

        #region 首页小红点同时注册
        /// <summary>
        /// eHomeForm is also registered by RegisterRemindJudge_HomeForm with the same HomeForm
        /// callback. Both unregister methods remove that key.
        /// </summary>
        public void RegisterRemindJudge_Home()
        {
            // Each call fetches the RemindShow instance from the factory. The ERemindType key
            // decides which red dot this judge feeds.
            RemindShowFactory.GetPromptShow().Register(ERemindType.eHome, new RemindShow.RemindJudgeCb(HomeRemind));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eHomeArmy, new RemindShow.RemindJudgeCb(HomeArmyRemind));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eHomeQuest, new RemindShow.RemindJudgeCb(HomeQuestRemind));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eHomeDailyQuest, new RemindShow.RemindJudgeCb(HomeDailyQuestRemind));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eMail, new RemindShow.RemindJudgeCb(NewMailRemind));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eSign, new RemindShow.RemindJudgeCb(HomeSignRemind));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eHomeForm, new RemindShow.RemindJudgeCb(HomeForm));
        }

        public void UnRegisterRemindJudge_Home()
        {
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eHome);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eHomeArmy);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eHomeQuest);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eHomeDailyQuest);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eMail);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eSign);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eHomeForm);
        }
        #endregion

        #region 征将小红点同时注册
        public void RegisterRemindJudge_RoleList()
        {
            RemindShowFactory.GetPromptShow().Register(ERemindType.eRoleList, new RemindShow.RemindJudgeCb(RemindRoleList));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eSoul2Hero, new RemindShow.RemindJudgeCb(RemindSoulList));
        }

        public void UnRegisterRemindJudge_RoleList()
        {
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eRoleList);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eSoul2Hero);
        }
        #endregion

        #region 角色属性同时注册
        public void RegisterRemindJudge_Attr()
        {
            RemindShowFactory.GetPromptShow().Register(ERemindType.eAddSoldier, new RemindShow.RemindJudgeCb(AddSoldierRemind));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eRoleLevelUp, new RemindShow.RemindJudgeCb(LevelUpRemind));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eRoleEvolve, new RemindShow.RemindJudgeCb(EvolveRemind));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eRoleGrowStar, new RemindShow.RemindJudgeCb(GrowStarRemind));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eRoleLevelUp_Tab, new RemindShow.RemindJudgeCb(RoleLevelUp_Tab));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eRoleEvolve_Tab, new RemindShow.RemindJudgeCb(RoleEvolve_Tab));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eRoleAddSoldier_Tab, new RemindShow.RemindJudgeCb(RoleAddSoldier_Tab));
            RemindShowFactory.GetPromptShow().Register(ERemindType.eRoleGrowStar_Tab, new RemindShow.RemindJudgeCb(RoleGrowStar_Tab));
        }

        public void UnRegisterRemindJudge_Attr()
        {
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eAddSoldier);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eRoleLevelUp);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eRoleEvolve);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eRoleGrowStar);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eRoleLevelUp_Tab);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eRoleEvolve_Tab);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eRoleAddSoldier_Tab);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eRoleGrowStar_Tab);
        }
        #endregion       

        #region 首页战阵同时注册
        public void RegisterRemindJudge_HomeForm()
        {
            RemindShowFactory.GetPromptShow().Register(ERemindType.eHomeForm, new RemindShow.RemindJudgeCb(HomeForm));
        }

        public void UnRegisterRemindJudge_HomeForm()
        {
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eHomeForm);
        }

        /// <summary>
        /// Ignores param and probes hero slots 1 to 5 in order. It returns 1 at the first slot
        /// HeroPos flags, without checking later slots, and 0 if none is flagged.
        /// </summary>
        public int HomeForm(IRemindParam param)
        {
            int r1 = HeroPos(new HeroPosRemindParam(1));
            if (r1 == 1) return 1;

            int r2 = HeroPos(new HeroPosRemindParam(2));
            if (r2 == 1) return 1;

            int r3 = HeroPos(new HeroPosRemindParam(3));
            if (r3 == 1) return 1;

            int r4 = HeroPos(new HeroPosRemindParam(4));
            if (r4 == 1) return 1;

            int r5 = HeroPos(new HeroPosRemindParam(5));
            if (r5 == 1) return 1;

            return 0;
        }
        #endregion

        #region 战阵英雄位同时注册
        public void RegisterRemindJudge_Form()
        {
            // HeroPos casts its parameter to HeroPosRemindParam, so eForm must be judged with one.
            // Any other parameter type throws InvalidCastException.
            RemindShowFactory.GetPromptShow().Register(ERemindType.eForm, new RemindShow.RemindJudgeCb(HeroPos));
        }

        public void UnRegisterRemindJudge_Form()
        {
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eForm);
        }
        #endregion

        #region 出战界面的阵上英雄位同时注册
        public void RegisterRemindJudge_FormBeforeBattle()
        {
            RemindShowFactory.GetPromptShow().Register(ERemindType.eFormBeforeBattle, new RemindShow.RemindJudgeCb(HeroPosBeforeBattle));
        }

        public void UnRegisterRemindJudge_FormBeforeBattle()
        {
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eFormBeforeBattle);
        }
        #endregion

        /// <summary>
        /// Treats hero_id as a formation page number. If no battle-team role has that page, the
        /// slot is empty, and the result is 1 when any role has has_card 1 and used_by 0. If the
        /// slot is filled, the result is 1 when EquipPos flags any of equipment positions 1 to 6
        /// for that page.
        /// </summary>
        public int HeroPos(IRemindParam param)
        {
            HeroPosRemindParam rp = (HeroPosRemindParam)param;
            int pk = rp.hero_id;
            //查看是否有可上阵的武将
            List<RoleData> list = Formula_cs.GetBattleTeam();
            // Set when a battle-team role's page equals the slot number being judged.
            bool isExit = false;
            foreach (RoleData role in list)
            {
                if (role.page == pk)
                {
                    isExit = true;
                    break;
                }
            }
            if (isExit == false)
            {
                // Example: slot 3 is empty and one role has has_card 1 and used_by 0, so 1 is
                // returned at once. If no role qualifies, 0 is returned and equipment is never
                // checked.
                foreach (KeyValuePair<int,RoleData> item in LocalUserData.GetInstance().roleDatasDic){

                    if (item.Value.cardListData.used_by == 0 && item.Value.cardListData.has_card == 1)
                    {
                        UnityEngine.Debug.Log("Role Id : " + item.Value.cardListData.card_id);
                        return 1;
                    }
                }
                return 0;
            }
            //查看是否有可装备的装备
            int e1 = EquipPos(new EquipPosRemindParam(pk,1));
            if (e1 == 1) return 1;

            int e2 = EquipPos(new EquipPosRemindParam(pk,2));
            if (e2 == 1) return 1;

            int e3 = EquipPos(new EquipPosRemindParam(pk,3));
            if (e3 == 1) return 1;

            int e4 = EquipPos(new EquipPosRemindParam(pk,4));
            if (e4 == 1) return 1;

            int e5 = EquipPos(new EquipPosRemindParam(pk,5));
            if (e5 == 1) return 1;

            int e6 = EquipPos(new EquipPosRemindParam(pk,6));
            if (e6 == 1) return 1;

            return 0;
        }

        /// <summary>
        /// 出战界面的阵上武将
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public int HeroPosBeforeBattle(IRemindParam param)
        {
            // Uses the same empty-slot test as HeroPos, but a filled slot always yields 0 because
            // equipment is not examined here.
            HeroPosRemindParam rp = (HeroPosRemindParam)param;
            int pk = rp.hero_id;
            //查看是否有可上阵的武将
            List<RoleData> list = Formula_cs.GetBattleTeam();
            bool isExit = false;
            foreach (RoleData role in list)
            {
                if (role.page == pk)
                {
                    isExit = true;
                    break;
                }
            }
            if (isExit == false)
            {
                foreach (KeyValuePair<int, RoleData> item in LocalUserData.GetInstance().roleDatasDic)
                {

                    if (item.Value.cardListData.used_by == 0 && item.Value.cardListData.has_card == 1)
                    {
                        UnityEngine.Debug.Log("Role Id : " + item.Value.cardListData.card_id);
                        return 1;
                    }
                }
            }

            return 0;
        }

        #region 装备位同时注册
        public void RegisterRemindJudge_Equip()
        {
            RemindShowFactory.GetPromptShow().Register(ERemindType.eEquipPos, new RemindShow.RemindJudgeCb(EquipPos));
            // eQuickPos is judged by HeroPos, not EquipPos, so it needs a HeroPosRemindParam.
            RemindShowFactory.GetPromptShow().Register(ERemindType.eQuickPos, new RemindShow.RemindJudgeCb(HeroPos));
        }

        public void UnRegisterRemindJudge_Equip()
        {
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eEquipPos);
            RemindShowFactory.GetPromptShow().UnRegister(ERemindType.eQuickPos);
        }
        #endregion

        /// <summary>
        /// Returns 0 while the position's feature is locked. Otherwise it returns 1 when an item
        /// with cid 0 in NewList beats the quality of the first item in list, or, when list is
        /// empty, when NewList holds any item with cid 0. Every other case returns 0.
        /// </summary>
        public int EquipPos(IRemindParam param)
        {
            EquipPosRemindParam rp = (EquipPosRemindParam)param;
            int pk = rp.hero_id;
            int equit_id = rp.equip_id;
            // An equip_id outside 1 to 6 matches no branch, so it skips the unlock check and goes
            // straight to the lookup.
            bool IsFinish = true;
            if (equit_id ==1)
            {
                if (UICommonUtil.UnlockNewFeature((EHomeFeature.eEquipmentPos1)) == false)
                {
                    IsFinish = false;
                }
            }
            else if (equit_id == 2)
            {
                if (UICommonUtil.UnlockNewFeature((EHomeFeature.eEquipmentPos2)) == false)
                {
                    IsFinish = false;
                }
            }
            else if (equit_id == 3)
            {
                if (UICommonUtil.UnlockNewFeature((EHomeFeature.eEquipmentPos3)) == false)
                {
                    IsFinish = false;
                }
            }
            else if (equit_id == 4)
            {
                if (UICommonUtil.UnlockNewFeature((EHomeFeature.eEquipmentPos4)) == false)
                {
                    IsFinish = false;
                }
            }
            else if (equit_id == 5)
            {
                if (UICommonUtil.UnlockNewFeature((EHomeFeature.eEquipmentPos5)) == false)
                {
                    IsFinish = false;
                }
            }
            else if (equit_id == 6)
            {
                if (UICommonUtil.UnlockNewFeature((EHomeFeature.eEquipmentPos6)) == false)
                {
                    IsFinish = false;
                }
            }

            if (IsFinish == false)
            {
                //功能未能解锁，不影响下一级，因为每个装备栏都会判断是否能解锁。
                return 0;
            }

            // list is queried with hero key pk. NewList is the same position queried with key 0,
            // and its entries are filtered below by equipNet.cid == 0.
            List<Welvavex.Logic.PlayerPackage.IPackageItem> list = LocalUserData.GetInstance().mPlayerPackageData.GetSamePosEquip((EequipType)equit_id, pk);
            List<Welvavex.Logic.PlayerPackage.IPackageItem> NewList = LocalUserData.GetInstance().mPlayerPackageData.GetSamePosEquip((EequipType)equit_id, 0);
            EquipData ed;
            if (list != null && 0 < list.Count)//是否有装备
            {

                // Only the first item in list sets the baseline quality. Example: baseline 3 plus
                // a NewList item of quality 4 with cid 0 gives 1, while items of quality 3 or
                // lower give 0.
                ed = (EquipData)list[0].GetData(); //武将装备装备中的品质
                int quality = ed.equip_Info.quality;
                for (int i = 0; i < NewList.Count; i++)//是否有比该武将品质更高的装备
                {
                    ed = (EquipData)NewList[i].GetData();                   
                    if (ed != null && (ed.equipNet.cid == 0) && (ed.equip_Info.quality > quality))
                    {
                        return 1;
                    }                  
                }

            }
            else
            {
                // With list null or empty, any NewList item with cid 0 is enough for 1. A null or
                // empty NewList falls through to 0.
                if (NewList != null && 0 < NewList.Count)
                {
                    for (int i = 0; i < NewList.Count; i++)
                    {
                        ed = (EquipData)NewList[i].GetData();
                        if (ed != null && ed.equipNet.cid == 0)
                        {
                            return 1;
                        }
                    }
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// ORs four judges, so any nonzero part lights the home dot. NewMailRemind returns a count,
        /// so the result can exceed 1, for example 2 | 1 = 3. GrowStarRemind returns 0 for a null
        /// param and otherwise casts it to RoleRemindParam.
        /// </summary>
        public int HomeRemind(IRemindParam param)
        {
            int remind1 = EvolveRemind_Home(param);
            int remind2 = GrowStarRemind(param);
            int remind3 = NewMailRemind(param);
            int remind4 = HomeDailyQuestRemind(param);
            return remind1 | remind2 | remind3 | remind4;
        }

        /// <summary>
        /// All five judges run before the OR. Each one scans and logs even when an earlier judge
        /// has already found something.
        /// </summary>
        int HomeArmyRemind(IRemindParam param)
        {
            int remind0 = LevelUpRemind_Home(param);
            int remind1 = AddSoliderRemind_Home(param);
            int remind2 = EvolveRemind_Home(param);
            int remind3 = GrowStarRemind_Home(param);
            int remind4 = CallHero_Home(param);
            Logger.LogMsg("Home Army Remind  evolve :" +  remind2.ToString() + " GrowStar : " + remind3.ToString());
            return remind4 | remind0 | remind1| remind2 | remind3;
        }

        /// <summary>
        /// Counts unread mails plus unread intelligence entries, both compared against
        /// EMailReadState.eNotRead. For example, 2 unread mails and 1 unread entry give 3.
        /// </summary>
        int NewMailRemind(IRemindParam param)
        {
            int amount = 0;
            foreach (Mail item in LocalUserData.GetInstance().mails)
            {
                if (item.mail.isread == (int)EMailReadState.eNotRead)
                {
                    amount++;
                }
            }
            foreach (IntelligenceData item in LocalUserData.GetInstance().intelligenceLists)
            {
                if (item.Intelligence_data.isread == (int)EMailReadState.eNotRead)
                {
                    amount++;
                }
            }
            return amount;
        }

        /// <summary>
        /// Returns 1 when Formula_cs.MissionDone reports true, and 0 otherwise.
        /// </summary>
        int HomeQuestRemind(IRemindParam param)
        {
            if(Formula_cs.MissionDone())
                return 1;
            return 0;
        }

        /// <summary>
        /// Once the feature is unlocked, the value from DailyMissionDone is returned unchanged, so
        /// it may be more than a 0/1 flag.
        /// </summary>
        int HomeDailyQuestRemind(IRemindParam param)
        {
            if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eDailyQuest))//如果功能为解锁返回0
            {
                return 0;
            }
            int result = 0;
            result = Formula_cs.DailyMissionDone();
            return result; 
        }

        /// <summary>
        /// The sign-in check comes first and returns at once. The activity-quest scan runs only
        /// when today is already signed.
        /// </summary>
        int HomeSignRemind(IRemindParam param)
        {
            //如果今日未签到返回1
            if (LocalUserData.GetInstance().sign.today == (int)EYesOrNo.eNo)
            {
                return 1;
            }

            //activity task
            foreach (KeyValuePair<int, ActivityQuestData> item in LocalUserData.GetInstance().ActivityQuestsDic)
            {
                // Only quests with obj_type 18 are considered. Example: obj_num 5 with done 5
                // gives 1, while done 4 moves on to the next quest.
                if (18 != item.Value.data.obj_type)
                    continue;
                
                if (item.Value.data.obj_num <= item.Value.mission.done)
                {
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Each of these four tab judges forwards to a per-role judge, so a tab key and its button
        /// key follow the same rule.
        /// </summary>
        int RoleLevelUp_Tab(IRemindParam param)
        {
            return LevelUpRemind(param);
        }
        int RoleAddSoldier_Tab(IRemindParam param)
        {
            return AddSoldierRemind(param);
        }
        int RoleGrowStar_Tab(IRemindParam param)
        {
            return GrowStarRemind(param);
        }
        int RoleEvolve_Tab(IRemindParam param)
        {
            return EvolveRemind(param);
        }


        /// <summary>
        /// Skips roles with has_card 1 and returns 1 for the first other role that
        /// CardCoundBeCalled accepts. The log line runs for each such role that fails the check.
        /// </summary>
        int CallHero_Home(IRemindParam param)
        {
            Dictionary<int, RoleData> dic = LocalUserData.GetInstance().roleDatasDic;
            foreach (RoleData item in dic.Values)
            {
                if (item.cardListData.has_card == 1)
                { 
                    continue;
                }

                if (Formula_cs.CardCoundBeCalled(item))
                {
                    return 1;
                }
                Logger.LogMsg("CallHero Remind_Home");
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 whenever the evolve unlock check sets its out flag, before level-up unlocking
        /// or any role is examined. Otherwise it returns 1 for the first role with has_card 1 whose
        /// CardEnableLevelUp returns 0.
        /// </summary>
        int LevelUpRemind_Home(IRemindParam param)
        {
            //是否有武将能进化
            bool IsFinish = false;
            // The return value of this call is ignored. Only the out flag IsFinish decides the
            // early return.
            Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroEvolve, out IsFinish);
            if (IsFinish)
                return 0;
            if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroLevelUp))//如果武将升级功能未解锁返回0
            {
                return 0;
            }
            Dictionary<int, RoleData> dic = LocalUserData.GetInstance().roleDatasDic;
            foreach (RoleData item in dic.Values)
            {
                if (item.cardListData.has_card != 1)
                {
                    continue;
                }

                if(Formula_cs.CardEnableLevelUp(item) == 0)
                {
                    Logger.LogMsg("LevelUpRemind_Home");
                    return 1;
                }            
            }
            return 0;
        }
        //进化
        int EvolveRemind_Home(IRemindParam param)
        {
            // After the unlock check, returns 1 for the first role with has_card 1 that
            // CardCoundBeEvolved accepts. It logs the same message as the level-up scan.
            if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroEvolve))//功能是否解锁
            {
                return 0;
            }
            Dictionary<int, RoleData> dic = LocalUserData.GetInstance().roleDatasDic;
            foreach (RoleData item in dic.Values)
            {
                if (item.cardListData.has_card != 1)
                {
                    continue;
                }
                if (Formula_cs.CardCoundBeEvolved(item))
                {
                    Logger.LogMsg("LevelUpRemind_Home");
                    return 1;
                }
            }
            return 0;
        }
        //升星
        int GrowStarRemind_Home(IRemindParam param)
        {
            if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroGrowStar))//功能是否解锁
            {
                return 0;
            }

            // Unlike the level-up and evolve scans, roles here are not filtered by has_card. Null
            // entries are skipped, and a CanCardGrowStar result of 0 counts as a hit.
            Dictionary<int, RoleData> dic = LocalUserData.GetInstance().roleDatasDic;
            foreach (RoleData item in dic.Values)
            {
                if (item == null) continue;
                if (Formula_cs.CanCardGrowStar(item) == 0)
                {
                    return 1;
                }
             }
             return 0;
        }
        //加兵
        int AddSoliderRemind_Home(IRemindParam param)
        {
            if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroAddSoldier))//如果加兵功能还未解锁返回0
            {
                return 0;
            }
            Dictionary<int, RoleData> dic = LocalUserData.GetInstance().roleDatasDic;
            // Returns 1 if CardEnableAddSoldier returns 0 for any non-null role, otherwise 0.
            foreach (RoleData item in dic.Values)
            {
                if (item == null) continue;
                if (Formula_cs.CardEnableAddSoldier(item) != 0)
                {
                    continue;
                }
                return 1;
            }            
            return 0;
        }

        /// <summary>
        /// This per-role aggregate needs a RoleRemindParam. Each part returns 0 for a null param,
        /// so a null param yields 0.
        /// </summary>
        int RemindRoleList(IRemindParam param)
        {

            int r1 = LevelUpRemind_List(param);
            int r2 = EvolveRemind(param);
            int r3 = AddSoldierRemind(param);
            int r4 = GrowStarRemind(param);
            return r1 | r2 | r3 | r4;
        }

        /// <summary>
        /// Always returns 1, so the eSoul2Hero dot is lit whenever it is judged.
        /// </summary>
        int RemindSoulList(IRemindParam param)
        {
            return 1;
        }

        /// <summary>
        /// Same as LevelUpRemind, except that it first returns 0 while the evolve check's out flag
        /// is set.
        /// </summary>
        int LevelUpRemind_List(IRemindParam param)
        {
            //是否有武将能进化
            bool IsFinish = false;
            Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroEvolve, out IsFinish);
            if (IsFinish)
                return 0;

            if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroLevelUp))//如果武将升级功能未解锁返回0
            {
                return 0;
            }
            if (param == null)
                return 0;
            // A parameter of any other IRemindParam type makes this cast throw
            // InvalidCastException.
            RoleRemindParam roleparam = (RoleRemindParam)param;
            RoleData rd = roleparam.rd;
            if (Formula_cs.CardEnableLevelUp(rd) !=0)
            {
                return 0;
            }
            Logger.LogMsg("LevelUpRemind");
            return 1;
        }
        int LevelUpRemind(IRemindParam param)
        {
            if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroLevelUp))//如果武将升级功能未解锁返回0
            {
                return 0;
            }
            if (param == null)
                return 0;
            RoleRemindParam roleparam = (RoleRemindParam)param;
            RoleData rd = roleparam.rd;
            // A CardEnableLevelUp result of 0 counts as able to level up. Any other value returns
            // 0.
            if (Formula_cs.CardEnableLevelUp(rd) != 0)
            {
                return 0;
            }
            Logger.LogMsg("LevelUpRemind");
            return 1;
        }
        //进化
        int EvolveRemind(IRemindParam param)
        {
            // The remaining per-role judges follow the same order: feature unlock check, null
            // param returns 0, cast to RoleRemindParam, then one Formula_cs test on the role.
            if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroEvolve))//功能是否解锁
            {
                return 0;
            }
            if (param == null)
                return 0;
            RoleRemindParam roleparam = (RoleRemindParam)param;
            RoleData rd = roleparam.rd;
            if (Formula_cs.CardCoundBeEvolved(rd) == false)
            {
                return 0;
            }
            Logger.LogMsg("EvolveRemind");
            return 1;
        }
        //升星
        int GrowStarRemind(IRemindParam param)
        {
            if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroGrowStar))//功能是否解锁
            {
                return 0;
            }
            if (param == null)
                return 0;
            RoleRemindParam roleparam = (RoleRemindParam)param;
            RoleData rd = roleparam.rd;
            // A CanCardGrowStar result of 0 counts as a hit. Any other value returns 0.
            if (Formula_cs.CanCardGrowStar(rd) != 0)
            {
                return 0;
            }
            return 1;
        }
        //加兵
        int AddSoldierRemind(IRemindParam param)
        {
            if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroAddSoldier))//如果加兵功能还未解锁返回0
            {
                return 0;
            }

            if (param == null)
                return 0;

            RoleRemindParam roleparam = (RoleRemindParam)param;
            RoleData rd = roleparam.rd;
            // A CardEnableAddSoldier result of 0 counts as a hit. Any other value returns 0.
            if (Formula_cs.CardEnableAddSoldier(rd) != 0)
            {
                return 0;
            }

            return 1;
        }
        /// <summary>
        /// Creates the instance on the first call and returns the same object afterwards. There is
        /// no locking around the null check.
        /// </summary>
        public static RemindJudge GetInstance()
        {
            if (instance == null)
            {
                instance = new RemindJudge();
            }
            return instance;
        }
    }

    /// <summary>
    /// 角色
    /// </summary>
    public class RoleRemindParam: IRemindParam
    {
        /// <summary>
        /// The role examined by the per-role judges, passed unchanged to the Formula_cs checks.
        /// </summary>
        public RoleData rd;
        public RoleRemindParam(RoleData aRd)
        { 
            rd = aRd;
        }
    }
    /// <summary>
    /// 英雄位
    /// </summary>
    public class HeroPosRemindParam : IRemindParam
    {
        /// <summary>
        /// HeroPos compares this with RoleData.page, so it works as a formation slot number;
        /// HomeForm passes 1 to 5.
        /// </summary>
        public int hero_id;
        public HeroPosRemindParam(int _hero_id)
        {
            hero_id = _hero_id;
        }
    }
    /// <summary>
    /// 装备座位
    /// </summary>
    public class EquipPosRemindParam : IRemindParam
    {
        public int hero_id;
        /// <summary>
        /// Equipment position; EquipPos casts it to EequipType and picks the matching unlock
        /// feature, with positions 1 to 6 each having one.
        /// </summary>
        public int equip_id;
        public EquipPosRemindParam(int _hero_id, int _equip_id)
        {
            hero_id = _hero_id;
            equip_id = _equip_id;
        }
    }
}
