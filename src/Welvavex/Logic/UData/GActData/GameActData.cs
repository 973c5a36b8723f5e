/********************************************************
 *@file     GameActData.cs
 * 
 *@brief    GameActData负责了游戏副本中关于角色属性的信息
 
 
 * *******************************************************/
using System;
using Welvavex.Base.Event;
using Welvavex.Base.Db;

using Welvavex.Base.Util;
using System.Collections;
using Welvavex.Base.NetWork;


namespace Welvavex.Logic.UData.GActData
{
    /// <summary>
    /// Keeps the client's copy of several server-driven game modes: which activities are open, the
    /// Dott trial run, rankings, stage-activity attempt limits and treasure and badge chip
    /// collections. The Dott run state covers player formations by slot, per-card battle status,
    /// enemy status, tower hp, stage id, energy and attempt counts. Server messages come in through
    /// UpdateDottStage, UpdateDottForm, UpdateActStageTimes, UpdateInfoData and IsRemove, which
    /// overwrite fields; queries such as EnableFightDott, GetDottLimitTimes and GetTreaChipInfo
    /// read them back. Static table lookups go through Formula_cs, and the activity dictionaries
    /// load lazily on first access. Several collections stay null until their first write, and some
    /// reads also write: GetCardDottStatusByCardId stores a default status and GetTreaChipInfo adds
    /// placeholder chips.
    /// </summary>
    public class GameActData
    {
        /// <summary>
        /// Stage id value meaning the whole run is cleared; AllClear compares curDottStageId with
        /// it.
        /// </summary>
        public const int DOTTCLEATID = 0;           //  全部通关
        /// <summary>
        /// Stage id value meaning the run has failed; EnableOpenDott returns false while
        /// curDottStageId equals it.
        /// </summary>
        public const int DOTTFAILED = -1;           //  失败

        /// <summary>
        /// Activity type ids the server reported as open; null until the first successful
        /// GetVaildActivityType reply, and IsActVaild treats null as everything open.
        /// </summary>
        private System.Collections.Generic.List<int> vaildActList;
        /// <summary>
        /// 获取活动是否是开启状态
        /// </summary>
        public void GetVaildActivityType(Welvavex.Base.Util.Void_Void getEndCb)
        {
            // The reply is handled asynchronously in the callback, so this method returns before
            // vaildActList changes; callers should wait for getEndCb.
            Welvavex.Base.NetWork.SocketClientFactory.GetInstance().SendMsg(new CTSgetValidActivityType(), (jo) =>
                {
                    STCgetValidActivityType stc = new STCgetValidActivityType();
                    stc.Parse(jo);
                    // On any error code the code is dispatched as a "nethint" event and getEndCb
                    // is not called, leaving the previous list in place.
                    if (stc.code != ErrorCode.OK)
                    {
                        EventSystem.Instance().DispatchEvent("nethint", stc.code);//提示服务器返回错误信息
                        return;
                    }
                    if (vaildActList == null)
                    {
                        vaildActList = new System.Collections.Generic.List<int>();
                    }
                    else
                    {
                        vaildActList.Clear();
                    }
                    // After this assignment the field refers to the reply's own Types list, so
                    // IsActVaild checks exactly the types the server returned.
                    vaildActList = stc.Types;

                    // getEndCb may be null; it runs only after a successful update.
                    if (getEndCb != null) getEndCb();
                });
           
        }
        /// <summary>
        /// 返回活动是否开启
        /// </summary>
        /// <param name="actType">活动类型</param>
        /// <returns></returns>
        public bool IsActVaild(EActivityType actType)
        {
            // Before any reply every activity counts as open; afterwards an activity is open only
            // if its integer value is listed, e.g. a list of 2 and 5 makes type 3 closed.
            if (vaildActList == null)
                return true;
            else
            return vaildActList.Contains((int)actType);
        }


        /// <summary>
        /// Keyed by cardListId with CardBattleStatus values; created on the first
        /// UpdatePlayerBattleInfo call and read by GetCardDottStatusByCardId and
        /// TakeDownDeadLegion.
        /// </summary>
        private SortedList allCards;            //保存 我方卷轴 实时 攻击力、生命值 信息
        /// <summary>
        /// Keyed by slot index. Values are FormListData.
        /// </summary>
        private SortedList dottForms;           //保存 我方方阵

        /// <summary>
        /// Changes only the total; cnt is untouched, so the remaining count from GetDottLimitTimes
        /// moves by the same amount.
        /// </summary>
        public void UpdateDottMaxCount(int maxcount)
        {
            maxCnt = maxcount;
        }

        /// <summary>
        /// The property and the public field curEnergy are the same storage; writing either changes
        /// both.
        /// </summary>
        public float playerBattleEnergy
        {
            get
            {
                return curEnergy;
            }
            set
            {
                curEnergy = value;
            }
        }

        /// <summary>
        /// Energy as a fraction where 1.0 is 100 percent when set through
        /// UpdateDottPlayerEnergy(int); ReSetDottInfo sets it back to 0.
        /// </summary>
        public float curEnergy;

        /// <summary>
        /// Read-only; only UpdateGloryIcon changes the value, which starts at 0.
        /// </summary>
        public int GloryIcon
        {
            get
            {
                return mGloryIcon;
            }
        }

        /// <summary>
        /// Returns the stored list itself, null until UpdateEnemyDottStatus has run once.
        /// </summary>
        public System.Collections.Generic.List<CardBattleStatus> GetEnemyFormStatus()
        {
            return enemyFormStatus;
        }

        /// <summary>
        /// Returns the live SortedList keyed by form idx, so changes made by callers alter this
        /// object's state; null until a form is added.
        /// </summary>
        public SortedList GetDottForms()
        {
            return dottForms;
        }

        #region 远征试炼
        /// <summary>
        /// 更新远征试炼Stage
        /// 玩家方阵， 敌对方阵， 玩家方阵 能量 都在这里更新
        /// </summary>
        /// <param name="pG"></param>
        public void UpdateDottStage(playerGlory pG)
        {
            // A null message only logs an assertion and returns, so all Dott fields keep their
            // previous values.
            if (pG == null)
            {
                Logger.Assert(false, " playerGlory is Null! ");
                return;
            }

            // Each part of the message replaces the matching state in turn: enemy statuses, stage
            // id, player formations, energy, attempt counters and a new tower wrapper.
            UpdateEnemyDottStatus(pG.stageCard);
            UpdateDottStageId(pG.curStage);
            UpdateDottForm(pG.forms);
            UpdateDottPlayerEnergy(pG.energy);
            // cnt is the attempts used and maxCnt the total; GetDottLimitTimes reports maxCnt -
            // cnt as attempts left.
            cnt = pG.cnt;
            maxCnt = pG.maxCnt;
            UpdateTowerInfo(pG.towerInfo);
        }

        /// <summary>
        /// Attempts already used in the current Dott run; ReSetDottInfo adds one.
        /// </summary>
        private int cnt;

        private int maxCnt;

        public void UpdateGloryIcon(int gloryIcon)
        {
            mGloryIcon = gloryIcon;
        }
        /// <summary>
        /// Backing value of GloryIcon, starting at 0.
        /// </summary>
        private int mGloryIcon = 0;//c#   0,1,......
        /// <summary>
        /// 添加 DottForm
        /// 在创建Form时就创建了FormListData，所以FormListData就肯定不为NULL，而CardListData不一定不为NULL，
        /// </summary>
        /// <param name="data"> form_list_skill.form_list.form_list_data格式</param>
        public void AddDottForm(form_list.form_list_data data)
        {
            // The list is created before the null check, so even a rejected call leaves an empty
            // dottForms rather than null.
            if (dottForms == null)
            {
                dottForms = new SortedList();
            }
            if (data == null)
            {
                Logger.Assert(false, "forms find nothing!!!");
                return;
            }

                // Forms are keyed by slot idx; a form whose idx is already present reuses the
                // existing FormListData and overwrites its contents instead of adding an entry,
                // and the duplicate is logged.
                int key = data.idx;
                FormListData fData = null;
                if (dottForms.ContainsKey(key))     //  Test 阶段Server给与相同KEY  2014年11月13日
                {
                   
                    Logger.LogMsg("duplicate idx for DottForms!" + key);
                    fData = (FormListData)dottForms[key];
                } 
                else
                {
                    fData = new FormListData();
                    dottForms.Add(key, fData);
                }

                // The card data is looked up from data.card_id, so cardListData always follows the
                // form row.
                fData.formListData = data;
                //cardListId 是 传入int参数  data.card_id 是 长度为1的String数组；  所以以后者为准
                fData.cardListData = Formula_cs.GetCardListById(data.card_id);
            
        }

        /// <summary>
        /// 更新Dott中 敌对的 4个圣战者 中的 当前作战对象
        /// 用于 更新 AllCard 中的 Card
        /// </summary>
        /// <param name="enemyForms"></param>
        public void UpdateEnemyDottStatus(System.Collections.Generic.List<gloryFormUpdate> enemyForms)
        {
            // A fresh list replaces the old one each time, so statuses from an earlier message
            // never remain; enemyForms must not be null because its Count is read directly.
            System.Collections.Generic.List<CardBattleStatus> eForms = new System.Collections.Generic.List<CardBattleStatus>();
            for (int i = 0, iMax = enemyForms.Count; i < iMax; i++)
            {
                eForms.Add(new CardBattleStatus(enemyForms[i]));
            }
            enemyFormStatus = eForms;

        }

        /// <summary>
        /// 是否可出战，总开关
        /// </summary>
        /// <returns></returns>
        public bool EnableOpenDott()
        {
            // Only the failure id blocks opening; any other stage id, including the all-clear id
            // 0, returns true.
            if (curDottStageId == DOTTFAILED)   //  当前为失败状态
            {
                return false;
            }
            return true;
        }

        public bool Failed()
        {
            // Not failed only when a tower wrapper exists with a non-null gTower whose hp is above
            // zero; before UpdateTowerInfo runs, or with hp 0, this returns true.
            if (GetCurTowerInfo() != null && GetCurTowerInfo().gTower != null &&
                0 < GetCurTowerInfo().gTower.hp)
            {
                return false;
            }
            return true;
        }

        public bool AllClear()
        {
            if (DOTTCLEATID == curDottStageId)
                return true;
            else
                return false;
        }

        public bool EnableFightDott()
        {
            //  该stageId 的 EnemyType 必须为EDottEnemyType.eEnemy
            DottEnemyData curEnemy = GetDottEnemy(GetCurDottStageId());
            // All conditions must hold: the current stage exists in the stage table, it is an
            // eEnemy stage, the stage id is not the failure id, the run is not all clear, and the
            // tower still has hp. With no tower info yet, Failed() is true and this is false.
            bool bBool = curEnemy != null && curEnemy.GetEnemyType() == EDottEnemyType.eEnemy &&
                EnableOpenDott() && !AllClear() && !Failed();

            
            return bBool;
        }


        /// <summary>
        /// 获取出战次数
        /// </summary>
        /// <param name="totalLimit"></param>
        /// <param name="left"></param>
        public void GetDottLimitTimes(out int totalLimit, out int left)
        {
            // Example: maxCnt 5 and cnt 2 give totalLimit 5 and left 3.
            totalLimit = maxCnt;
            left = maxCnt - cnt;
        }

        /// <summary>
        /// 获取当前战役所有stage信息。
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<tve_stage_info.tve_stage_info_data> GetCurAllTveStageInfo()
        {
            System.Collections.Generic.List<tve_stage_info.tve_stage_info_data> datas = new System.Collections.Generic.List<tve_stage_info.tve_stage_info_data>();
            DottEnemyData enemy = null;
            tve_stage_info.tve_stage_info_data data = null;
            // Starts at the current stage and walks upward one id at a time, so stages before the
            // current one are never included.
            int stageId = curDottStageId;
            while (true)
            {
                // GetDottEnemy builds a new DottEnemyData from the stage table on each call; a
                // missing stage ends the walk with an assertion.
                enemy = GetDottEnemy(stageId);
                if (enemy == null)
                {
                    stageId++;
                    Logger.Assert(false, " not found DottEnemyData for stageId:" + stageId);
                    break;
                }
                // The first stage that is not eEnemy ends the walk normally. Example: current
                // stage 5, with stages 5 and 6 of type eEnemy and stage 7 of another type, gives
                // two entries.
                if (enemy.GetEnemyType() != EDottEnemyType.eEnemy)
                {
                    break;
                }
                data = (tve_stage_info.tve_stage_info_data)enemy.GetData();
                if (data == null)
                {
                    stageId++;
                    Logger.Assert(false, " not found tve_stage_info.tve_stage_info.data for stageId:" + stageId);
                    break;
                }
                datas.Add(data);
                stageId++;
            }
            // Empty when the current stage itself is missing or is not an enemy stage.
            return datas;
        }
        /// <summary>
        /// 远征更新敌人方阵  端与服务器同步。
        /// </summary>
        /// <param name="datas"></param>
        public void NetUpdateDottEnemyForms(System.Collections.Generic.List<tve_stage_info.tve_stage_info_data> datas)
        {
            // The shared pve form dictionary is cleared first, so only the waves built here remain
            // afterwards.
            LocalUserData.GetInstance().pveFormDatasDic.Clear();
            for (int i = 0, iMax = datas.Count; i < iMax; i++)
            {
                // Waves are numbered from 1 in list order: three stages give waves 1, 2 and 3,
                // each filled from the tve forms of that stage's form_id.
                NetUpdateDottEnemyForms(Formula_cs.GetTveFormInfoById(datas[i].form_id),i+1);
            }
        }
        /// <summary>
        /// 远征更新敌人方阵
        /// </summary>
        /// <param name="datas"></param>
        public void NetUpdateDottEnemyForms(System.Collections.Generic.List<tve_form_info.tve_form_info_data> datas,int wave)
        {
            // A null or empty list for one wave logs an assertion and adds nothing; the list
            // overload above still goes on to the next wave.
            if (datas == null || 0 >= datas.Count)
            {
                Logger.Assert(false, "tve form datas null!!");
                return;
            }
            pve_form_info.pve_form_info_data pveForm;
            for (int i = 0, iMax = datas.Count; i < iMax; i++)
            {
                // Each tve form is converted to a pve form, tagged with its wave and level_id 0,
                // then added to LocalUserData's pve form store.
                pveForm = Formula_cs.GetPveFormInfoByTveForm(datas[i]);
                pveForm.wave = wave;
                pveForm.level_id = 0;
                LocalUserData.GetInstance().AddPveFormData_Info(pveForm);
            }
        }

        #endregion

        /// <summary>
        /// 获取当前DottStageId
        /// </summary>
        /// <returns></returns>
        public int GetCurDottStageId()
        {
            return curDottStageId;
        }
        /// <summary>
        /// 获取当前DottEnemyData
        /// </summary>
        /// <returns></returns>
        public DottEnemyData GetCurDottStage()
        {
            return GetDottEnemy(GetCurDottStageId());
        }

        public PlayerDottRankInfo GetDottRankPlayerDetail(string playerId)
        {
            // A missing player logs an error and gives null; entries are added only by
            // UpdateDottRankInfo.
            if (dottRankDetailDic.ContainsKey(playerId))
            {
                return dottRankDetailDic[playerId];
            }
            Logger.LogError(" PlayerId:" + playerId + "  dottDetailInfo not found! ");
            return null;
        }

        public void UpdatePlayerBattleInfo(int cardListId, playerCard pc)
        {
            // pc.gloryInfo goes through the gloryFormUpdate overload and so through its ownership
            // check.
            UpdatePlayerBattleInfo(cardListId, pc.gloryInfo);
        }

        public void UpdatePlayerBattleInfo(int cardListId, gloryFormUpdate forms)
        {
            if (allCards == null)
            {
                allCards = new SortedList();
            }
            // Only cards present in the player's roleDatasDic are stored; any other id logs an
            // assertion and changes nothing.
            if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(cardListId))
            {
                Logger.Assert(false, " card not found in player's card! ");
                return;
            }

            CardBattleStatus sStatus = new CardBattleStatus(forms);

            UpdatePlayerBattleInfo(cardListId, sStatus);
        }

        public void UpdatePlayerBattleInfo(int cardListId, cardGloryInfo cg)
        {
            if (allCards == null)
            {
                allCards = new SortedList();
            }
            if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(cardListId))
            {
                Logger.Assert(false, " card not found in player's card! " + cardListId);
                return;
            }

            // The status is built from the message's hp, am_num and am_hp fields.
            CardBattleStatus sStatus = new CardBattleStatus(cg.hp, cg.am_num, cg.am_hp);

            UpdatePlayerBattleInfo(cardListId, sStatus);
        }

        /// <summary>
        /// 更新Player CardId 的 方阵数值（生命值，武力值）
        /// </summary>
        /// <param name="cardListId"></param>
        /// <param name="cg"></param>
        public void UpdatePlayerBattleInfo(int cardListId, CardBattleStatus cg)
        {
            // This overload has no ownership check, so GetCardDottStatusByCardId can store
            // defaults for any id through it.
            if (allCards == null)
            {
                allCards = new SortedList();
            }
            // A new id is added; an existing id has its status replaced outright and a warning is
            // logged.
            if (!allCards.ContainsKey(cardListId))
            {
                allCards.Add(cardListId, cg);
            }
            else
            {
                Logger.LogWarning(" Update Player's Card BattleInfo cardListId:" + cardListId);
                allCards[cardListId] = cg;
            }


        }

        public void UpdateDottStageId(int newId)
        {
            curDottStageId = newId;
        }

        public void ReSetDottInfo()
        {
            Logger.LogMsg(" ReSetTowerInfo! ");
            // The tower hp goes back to 100 only if tower info exists; cnt rises by one and energy
            // returns to 0, so GetDottLimitTimes then reports one attempt fewer left.
            if (tInfo != null && tInfo.gTower != null)
            {
                tInfo.gTower.hp = 100;
            }
            cnt++;
            curEnergy = 0;
        }

        /// <summary>
        /// 添加新dott排行榜玩家信息！ 通过玩家ID找对象
        /// </summary>
        /// <param name="detail"></param>
        public void UpdateDottRankInfo(playerDetailShow detail)
        {
            if (detail == null)
            {
                Logger.LogError(" UpdateDottRankInfo playerDetailShow is Null! ");
                return;
            }

            if (dottRankDetailDic == null)
            {
                Logger.LogError(" UpdateDottRankInfo dottRankDetailDic is Null!");
                return;
            }
            // An existing player's entry is replaced by a new PlayerDottRankInfo holding only
            // detailShow, so any other data on the old entry is dropped.
            if (dottRankDetailDic.ContainsKey(detail.player_id))
            {
                dottRankDetailDic[detail.player_id] = new PlayerDottRankInfo();
                dottRankDetailDic[detail.player_id].detailShow = detail;
            }
            else
            {
                PlayerDottRankInfo info = new PlayerDottRankInfo();
                info.detailShow = detail;
                dottRankDetailDic.Add(detail.player_id, info);
            }

        }

        /// <summary>
        /// 更新远征试炼方阵信息(包括玩家血量 和 怪物血量）
        /// </summary>
        /// <param name="playerFormCards">玩家的方阵信息</param>
        /// <param name="enemyFormCards">怪物的方阵信息</param>
        public void UpdateDottFormInfo(System.Collections.Generic.List<gloryFormUpdate> playerFormCards,
            System.Collections.Generic.List<gloryFormUpdate> enemyFormCards)
        {
            gloryFormUpdate gf = null;
            FormListData fData = null;
            // Only playerFormCards is read here; a null list logs an error and returns.
            if (playerFormCards == null)
            {
                Logger.LogError(" PlayerFormCards for Dott is Null! ");
                return;
            }

            for (int i = 0, iMax = playerFormCards.Count; i < iMax; i++)
            {
                // Each update is matched to a player slot by from_id, used as the dottForms key;
                // dottForms must already exist, and updates with no matching slot are skipped.
                gf = playerFormCards[i];

                //  表示 这个玩家的 card 在 方阵里面有！
                if (dottForms.ContainsKey(gf.from_id))
                {
                    fData = (FormListData)dottForms[gf.from_id];
                    if (fData == null)
                    {
                        continue;
                    }
                    // The status is stored under the slot's card id, through the overload that
                    // requires the card to be in roleDatasDic.
                    UpdatePlayerBattleInfo(fData.cardListData.id, gf);

                }
            }

        }

        /// <summary>
        /// 更新玩家Dott能量
        /// </summary>
        /// <param name="energy">传入参数为  100,150,200 等等， 表示百分比</param>
        public void UpdateDottPlayerEnergy(int energy)
        {
            // The server sends a percent, so 150 becomes 1.5f and 100 becomes 1.0f.
            playerBattleEnergy = energy * 0.01f;
        }

        public void UpdateDottPlayerEnergy(float energy)
        {
            // Stores the value unchanged, with no percent scaling.
            playerBattleEnergy = energy;
        }

        /// <summary>
        /// 更新当前战斗信息
        /// </summary>
        /// <param name="stc"></param>
        public void UpdateDottBattleEnd(STCgloryEnd stc)
        {
            // Dead forms are taken down before the stage id moves to stc.NewStageID.
            TakeDownDeadLegion();
            
            // The stage id is set through LocalUserData's GameActInstance rather than on this
            // object directly.
            LocalUserData.GetInstance().GameActInstance.UpdateDottStageId(stc.NewStageID);
        }


        /// <summary>
        /// 用playerFrom数据进行更新
        /// </summary>
        /// <param name="forms"> playerForm</param>
        public void UpdateDottForm(System.Collections.Generic.List<playerForm> forms)
        {
            // Existing slots are cleared first so the result holds only the forms in this message;
            // if dottForms is null, AddDottForm creates it.
            if (dottForms != null)
            {
                dottForms.Clear();
            }

            foreach (playerForm f in forms)
            {
                // Cards not usable in a formation are logged and skipped; forms must not be null
                // because it is enumerated directly.
                if (Formula_cs.IsCardUseableForFrm(f.card_id) == false)
                {
                    Logger.LogError("Can't Add Card whit id :" + f.card_id + " into FormDic");
                    continue;
                }
                // Each playerForm is converted into a form row and stored under its idx through
                // AddDottForm.
                form_list.form_list_data fData = Formula_cs.GetFormListByPlayerForm(f);
                AddDottForm(fData);
            }

        }

        /// <summary>
        /// 更新自己的角色的 DottForm 中的card
        /// 这个可以使用 AddDottForm方法取代
        /// </summary>
        /// <param name="index"></param>
        /// <param name="rd"></param>
        public void UpdateDottForm(int index, RoleData rd)
        {
            if (dottForms == null)
            {
                Logger.LogWarning(" Glory Player form is Null! ");
                dottForms = new SortedList();
            }

            // For an existing slot, a null rd removes it; otherwise the card is swapped in both
            // cardListData and the form row's card_id, keeping the other layout fields.
            if (dottForms.ContainsKey(index))
            {
                if (rd == null)
                {
                    dottForms.Remove(index);
                }
                else
                {
                    FormListData exist = (FormListData)dottForms[index];
                    exist.cardListData = rd.cardListData;
                    exist.formListData.card_id = rd.cardListData.id;
                }
            }
            else
            {
                // A null rd for an empty slot has nothing to remove, so it only asserts and
                // returns.
                if (rd == null)
                {
                    Logger.Assert(false, " roleData is null to add for player glory form! ");
                    return;
                }
                FormListData f = new FormListData();
                f.cardListData = rd.cardListData;
                f.formListData = new form_list.form_list_data();

                // A new slot gets a fixed default layout. idx is the slot index, and the card comes
                // from rd.
                f.formListData.id = 1;
                f.formListData.form_id = 1;
                f.formListData.team_type = 1;
                f.formListData.card_id = rd.cardListData.id;
                f.formListData.team_shape = 1;
                f.formListData.pos_x = 10;
                f.formListData.pos_y = 0;
                f.formListData.pos_z = 10;
                f.formListData.hero_pos_x = 10;
                f.formListData.hero_pos_y = 0;
                f.formListData.hero_pos_z = 10;
                f.formListData.status = 1;
                f.formListData.idx = index;

                dottForms.Add(index, f);
            }
        }

        /// <summary>
        /// 获取该stageId的信息
        /// </summary>
        /// <param name="stageId"></param>
        /// <returns></returns>
        public DottEnemyData GetDottEnemy(int stageId)
        {
            // Returns null with a warning when the stage table has no row for the id; otherwise
            // wraps the row in a new DottEnemyData on each call.
            tve_stage_info.tve_stage_info_data stageInfo = Formula_cs.GetTveStageInfoById(stageId);
            if (stageInfo == null)
            {
                Logger.LogWarning("tve_stage_info.tve_stage_info_data not found data by stageId:" + stageId);
                return null;
            }
            return new DottEnemyData(stageInfo);
        }

        /// <summary>
        /// 返回该CardId对应的 Card 的血量信息
        /// 
        /// 在 cardListId 和 DottForm 上的 uid、currentHp、MaxHp 之间建立联系。
        /// </summary>
        /// <param name="cardListId"></param>
        /// <returns></returns>
        public CardBattleStatus GetCardDottStatusByCardId(int cardListId)
        {
            // Before any status has been stored this returns null and stores nothing.
            if (allCards == null)
            {
                return null;
            }
            if (allCards.ContainsKey(cardListId))
            {
                return (CardBattleStatus)allCards[cardListId];
            }
            else
            {
                // An unknown id gets a default status built from 100, 100, 100 that is stored and
                // returned, so this read also writes; a card without a stored status gets one here
                // before TakeDownDeadLegion checks its hp fields.
                UpdatePlayerBattleInfo(cardListId, new CardBattleStatus(100, 100, 100));
                if (allCards.ContainsKey(cardListId))
                {
                    return (CardBattleStatus)allCards[cardListId];
                }
                return null;
            }
        }

        public void UpdateTowerInfo(gloryTower gT)
        {
            // A new wrapper is made on every call, even for a null gT, in which case Failed()
            // returns true.
            tInfo = new TowerBattleStatus();
            tInfo.gTower = gT;
        }

        public TowerBattleStatus GetCurTowerInfo()
        {
            return tInfo;
        }

        /// <summary>
        /// Current tower state; null until UpdateTowerInfo, and ReSetDottInfo resets its hp.
        /// </summary>
        TowerBattleStatus tInfo = null;

        /// <summary>
        /// Enemy statuses for the current stage, replaced as a whole by UpdateEnemyDottStatus.
        /// </summary>
        System.Collections.Generic.List<CardBattleStatus> enemyFormStatus;


        /// <summary>
        /// 获得DottRank列表
        /// </summary>
        /// <returns></returns>
        public SortedList GetDottRank()
        {
            return dottRankList;
        }
        /// <summary>
        /// 更新试炼排行列表
        /// </summary>
        /// <param name="ranks"></param>
        public void UpdateRankList(System.Collections.Generic.List<rankInfo> ranks)
        {
            // The list is replaced before the input is checked, so a null or empty ranks leaves an
            // empty ranking instead of the old one.
            dottRankList = new SortedList();

            if (ranks == null || 0 >= ranks.Count)
            {
                Logger.LogWarning(" UpdateDottRankList is null! ");
                return;
            }

            for (int i = 0, iMax = ranks.Count; i < iMax; i++)
            {
                // Ranks are the keys; a second entry with the same rank is logged and skipped, so
                // the first one wins.
                if (dottRankList.ContainsKey(ranks[i].rank))
                {
                    Logger.LogWarning(" duplicate rank DottRankList id:" + ranks[i].rank);
                    continue;
                }
                dottRankList.Add(ranks[i].rank, ranks[i]);
            }
        }

        /// <summary>
        /// Keyed by rank number with rankInfo values; null until UpdateRankList runs.
        /// </summary>
        SortedList dottRankList;

        public void GetEnhanceInfo()
        {

        }

        /// <summary>
        /// 1.卸载黄豆胃：卸载了有黄豆胃标识(State == (int)EFormListState.eD)的Form；
        /// </summary>
        private void TakeDownDeadLegion()
        {
            if (dottForms == null || 0 >= dottForms.Count)
            {
                Logger.LogWarning(" no form to Take Down! ");
                return;
            }
            // Indices are collected first and the removal calls run in a second loop, after the
            // walk over dottForms has finished.
            System.Collections.Generic.List<int> willRemoveFormIDx = new System.Collections.Generic.List<int>();
            for (int i = 0, iMax = dottForms.Count; i < iMax; i++)
            {
                Logger.Assert(false, " dottForms Count:"+iMax +"  i:"+i);
                FormListData data = (FormListData)dottForms.GetByIndex(i);
                if (data == null)
                {
                    Logger.LogWarning(" no fData to dottForms index:" + i);
                    continue;
                }
                // This can insert a default status for a card that has none, through
                // GetCardDottStatusByCardId.
                CardBattleStatus status = GetCardDottStatusByCardId(data.cardListData.id);
                if (status == null)
                {
                    continue;
                }
                // A form counts as dead only when both am_hp and hero_hp are exactly 0.
                if (status.gForm.am_hp == 0 && status.gForm.hero_hp == 0)
                {
                    willRemoveFormIDx.Add(data.formListData.idx);
                }
            }

            for (uint i = 0, iMax = (uint)willRemoveFormIDx.Count; i < iMax; i++)
            {
                // Removal goes through Formula_cs.ChangeLegionInGloryForm with the slot idx and a
                // null card.
                Formula_cs.ChangeLegionInGloryForm(willRemoveFormIDx[(int)i], null);
            }

        }

        /// <summary>
        /// Starting stage id until a server update; DOTTCLEATID and DOTTFAILED are the special
        /// values checked against it.
        /// </summary>
        int curDottStageId = 10001;   //  当前的 关卡 Id

        /// <summary>
        /// Created with the object and keyed by player_id, so GetDottRankPlayerDetail can look
        /// players up before any rank update.
        /// </summary>
        System.Collections.Generic.Dictionary<string, PlayerDottRankInfo> dottRankDetailDic = new System.Collections.Generic.Dictionary<string, PlayerDottRankInfo>();

        #region 数据勾搭服务器
        /// <summary>
        /// Loaded from Formula_cs on first access through ActivityDataList or ActivityDataDic; the
        /// list mirrors the dictionary's values.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, ActivityInfo> mActivityDataDic;
        private System.Collections.Generic.List<ActivityInfo> mActivityDataList;

        /// <summary>
        /// 服务器配置活动信息
        /// </summary>
        public System.Collections.Generic.List<ActivityInfo> ActivityDataList
        {
            get
            {
                if (mActivityDataDic == null)
                {
                    mActivityDataDic = Formula_cs.GetActivityDataDic();
                }
                // The list is rebuilt when missing or when its count differs from the
                // dictionary's; a change that keeps the count the same does not rebuild it. Its
                // order follows the dictionary's Values enumeration.
                if (mActivityDataList == null || mActivityDataList.Count != mActivityDataDic.Count)
                {
                    mActivityDataList = null;
                    mActivityDataList = new System.Collections.Generic.List<ActivityInfo>(mActivityDataDic.Values);
                }
                return mActivityDataList;
            }
        }
        /// <summary>
        /// 服务器配置活动信息
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ActivityInfo> ActivityDataDic
        {
            get
            {
                if (mActivityDataDic == null)
                {
                    mActivityDataDic = Formula_cs.GetActivityDataDic();
                }
                // This getter keeps the list in step as well, so whichever property is read first,
                // both fields end up loaded.
                if (mActivityDataList == null || mActivityDataList.Count != mActivityDataDic.Count)
                {
                    mActivityDataList = null;
                    mActivityDataList = new System.Collections.Generic.List<ActivityInfo>(mActivityDataDic.Values);
                }
                return mActivityDataDic;
            }
        }

        #region 关卡活动信息勾搭服务器
        /// <summary>
        /// Same lazy pattern for stage activities, loaded from Formula_cs.GetAllStageActivityInfo
        /// on first access.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, StageActivityInfo> mStageActivityDataDic;
        private System.Collections.Generic.List<StageActivityInfo> mStageActivityList;
        /// <summary>
        /// 所有关卡活动字典
        /// </summary>
        public System.Collections.Generic.Dictionary<int, StageActivityInfo> StageActivityDataDic
        {
            get
            {
                if (mStageActivityDataDic == null)
                {
                    mStageActivityDataDic = Formula_cs.GetAllStageActivityInfo();
                }
                return mStageActivityDataDic;
            }
        }
        /// <summary>
        /// 关卡活动信息列表
        /// </summary>
        public System.Collections.Generic.List<StageActivityInfo> StageActivityList
        {
            get
            {
                if (mStageActivityDataDic == null)
                {
                    mStageActivityDataDic = Formula_cs.GetAllStageActivityInfo();
                }
                // The list is rebuilt only when missing or when its count no longer matches the
                // dictionary's.
                if (mStageActivityList == null || mStageActivityDataDic.Count != mStageActivityList.Count)
                {
                    mStageActivityList = new System.Collections.Generic.List<StageActivityInfo>(mStageActivityDataDic.Values);
                }
                return mStageActivityList;
            }
        }
        /// <summary>
        /// 通过活动Id获得关卡列表
        /// </summary>
        /// <param name="actId">活动Id</param>
        /// <returns></returns>
        public System.Collections.Generic.List<StageActivityInfo> GetActListById(int actId)
        {
            if (StageActivityList == null)
            {
                Logger.Assert(false, " no StageActivityData! ");
                return null;
            }

            System.Collections.Generic.List<StageActivityInfo> sqs = new System.Collections.Generic.List<StageActivityInfo>();

            // Null entries and stages of other activities are skipped; an activity with no stages
            // yields an empty list, not null.
            for (int i = 0, iMax = StageActivityList.Count; i < iMax; i++)
            {
                if (StageActivityList[i] == null || actId != StageActivityList[i].stageInfoData.activity_id)
                {
                    continue;
                }
                sqs.Add(StageActivityList[i]);
            }

            return sqs;

        }
        /// <summary>
        /// 通过活动Id获每天限制该活动闯关次数，返回次数用完的关卡
        /// </summary>
        /// <param name="actId">活动Id</param>
        /// <param name="limit">限制次数</param>
        /// <param name="left">剩余次数</param>
        /// <returns></returns>
        public StageActivityInfo GetActLimitById(int actId, out int limit, out int left)
        {
            limit = 0;
            left = 0;
            if (StageActivityList == null)
            {
                Logger.Assert(false, " no StageActivityData! ");
                return null;
            }

            // Stages of the activity are sorted by pos_id, so index 0 below is the one with the
            // lowest pos_id; two stages with the same pos_id make SortedList.Add throw.
            SortedList stages = new SortedList();// 该活动包含的所有stage

            for (int i = 0, iMax = StageActivityList.Count; i < iMax; i++)
            {
                if (StageActivityList[i] == null || actId != StageActivityList[i].stageInfoData.activity_id)
                {
                    continue;
                }
                stages.Add(StageActivityList[i].stageInfoData.pos_id, StageActivityList[i]);
            }

            // The activity must have at least one stage, since GetByIndex(0) on an empty
            // SortedList throws.
            StageActivityInfo activity = (StageActivityInfo)stages.GetByIndex(0);

            // left is the runtime counter stored on that stage, while limit comes from the static
            // table row for the same stage id.
            left = activity.stageInfoData.limits;
            limit = Formula_cs.GetStageActivityInfo_Static(activity.stageInfoData.id).limits;

            return activity;
        }
        /// <summary>
        /// 根据活动筛选，更新服务器端的活动限制次数
        /// </summary>
        /// <param name="activityId">活动Id</param>
        /// <param name="times">还可以闯关次数</param>
        public void NetUpdata_ActStage(int activityId, int times)
        {
            int limit;
            int left = 0;
            StageActivityInfo data = GetActLimitById(activityId, out limit, out left);

            // Only the lowest-pos stage of the activity is written. Example: a static limit of 5
            // and times 2 store 3, which GetActLimitById then returns as left.
            data.stageInfoData.limits = limit - times;
        }

        /// <summary>
        /// 更新活动次数
        /// </summary>
        /// <param name="aStage">每次某种活动（该活动包含若干关卡）更新一次，可能会多种活动各自刷新一次</param>
        public void UpdateActStageTimes(activityStage aStage)
        {
            // A null message, null list or empty list changes nothing.
            if (aStage == null || aStage.activity_stage == null || 0 >= aStage.activity_stage.Count)
            {
                return;
            }

            int count = StageActivityDataDic.Count;
            StageActivityInfo data = null;

            for (int i = 0, iMax = aStage.activity_stage.Count; i < iMax; i++)
            {
                if (!StageActivityDataDic.ContainsKey(aStage.activity_stage[i].id))
                {
                    Logger.LogWarning("activityStage--> activity_stage.id:" + aStage.activity_stage[i].id + " not found in StageActivityDataDic!");
                    continue;
                }
                // Each entry is mapped from its stage id to its activity; several entries of one
                // activity each rewrite the same first stage, so the last one decides.
                data = StageActivityDataDic[aStage.activity_stage[i].id];
                NetUpdata_ActStage(data.stageInfoData.activity_id, aStage.activity_stage[i].num);
            }
        }

        #endregion

        #endregion

        #region 彩蛋编号八

        /// <summary>
        /// Equipment rows for treasure items; GetDataInfo selects this list for every type value
        /// except 5, and UpdateInfoData adds rows with pos 6 here.
        /// </summary>
        public System.Collections.Generic.List<equipment_info.equipment_info_data> TreaInfo = new System.Collections.Generic.List<equipment_info.equipment_info_data>();
        /// <summary>
        /// Equipment rows for badge items, selected by type value 5; UpdateInfoData adds rows with
        /// any pos other than 6 here.
        /// </summary>
        public System.Collections.Generic.List<equipment_info.equipment_info_data> TreabadgeIn = new System.Collections.Generic.List<equipment_info.equipment_info_data>();
        /// <summary>
        /// Chip lists keyed by equipment id; entries are added or replaced by UpdateInfoData,
        /// IsRemove and UpdataInfoData and removed by RemoveTreaChip.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<cellMap>> RobNet = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<cellMap>>();
        /// <summary>
        /// Scratch result shared by ChooseQuality, ChooseId and SortTreaListInfo during a sort.
        /// </summary>
        private int iCurInfo = -1;
		public GameActData ()
		{
		}
        /// <summary>
        /// 藏宝下几个碎片
        /// </summary>
        public int CurTreaId
        {
            // The key UpdataInfoData writes under, so it must be set before that call.
            get { return curTreaId; }
            set { curTreaId = value; }
        }
        /// <summary>
        /// 进入游戏判断该宝物是否可合成，可开启
        /// </summary>
        public bool CurTrea
        {
            // Set to true by IsRemove when every chip of an item has run out.
            get { return curTrea; }
            set { curTrea = value; }
        }
        int curTreaId;
        bool curTrea;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="chiplist">通过协议获的CoyoteP碎片列表</param>
        public void IsRemove(System.Collections.Generic.List<chipInfo> chiplist)
        {
            int num = 0;
            // Only the first chipInfo is examined below; an empty list asserts and returns.
            if (chiplist.Count < 1)
            {
                Logger.Assert(false, "error! ");
                return;
            }
            // A known equipment id has its chip list replaced; an unknown one goes through
            // UpdateInfoData, which also adds the item to a list and re-sorts.
            if (RobNet.ContainsKey(chiplist[0].id))
            {

                RobNet[chiplist[0].id] = chiplist[0].chips;
            }
            else
            {
                UpdateInfoData(chiplist);
            }
            // Counts chips whose num is 0 or less. Example: nums 0, 0, 0 give 3, equal to the chip
            // count, so the item is flagged and removed; nums 0, 1, 0 give 2 and nothing happens.
            // An empty chips list also passes, since 0 >= 0.
            for (int i = 0; i < chiplist[0].chips.Count; i++)
            {
                if (chiplist[0].chips[i].num <= 0)
                {
                    num += 1;
                }
            }
            if (num >= chiplist[0].chips.Count)
            {
                curTrea = true;
                RemoveTreaChip(chiplist[0].id);
            }
        }

        public void RemoveTreaChip(int byId)
        {
            // These four ids are never removed.
            if (byId == 8321 || byId == 8322 || byId == 8402 || byId == 8403)
                return;
            // The treasure list is searched first; a match removes the RobNet entry and the row,
            // re-sorts and returns without checking badges.
            if (TreaInfo.Count > 0)
            {
                for (int i = 0; i < TreaInfo.Count; i++)
                {
                    if (byId == TreaInfo[i].id)
                    {
                        RobNet.Remove(byId);
                        TreaInfo.Remove(TreaInfo[i]);
                        SortEquipLIst();
                        return;
                    }
                }
            }
            // Badges are searched only when no treasure matched, and both lists are sorted once
            // more at the end.
            if (TreabadgeIn.Count > 0)
            {
                for (int i = 0; i < TreabadgeIn.Count; i++)
                {
                    if (byId == TreabadgeIn[i].id)
                    {
                        RobNet.Remove(byId);
                        TreabadgeIn.Remove(TreabadgeIn[i]);
                    }
                }
            }
            SortEquipLIst();
        }
        /// <summary>
        /// 取得碎片具体组成
        /// </summary>
        /// <param name="num">碎片列表中的第num个</param>
        /// <returns>该装备碎片chipId数组</returns>
        private int[] GetTreaFragPos(int num,EequipType type)
        {
            System.Collections.Generic.List<equipment_info.equipment_info_data> tmpInfo = GetDataInfo((int)type);
            // A num past the end of the list returns an empty array with an assertion.
            if (tmpInfo.Count <= num)
            {
                Logger.Assert(false, "error! equipment_info not found type=" + type);
                return new int[0];
            }
            equipment_info.equipment_info_data dataInfo = tmpInfo[num];
            if (dataInfo .synthetic <= 0)//宝物碎片不组合成其他碎片，或者当前宝物已经合成为一个碎片
                return new int[0];
            // The array has synthetic entries, filled from the table columns debris1 to debrisN.
            // Example: synthetic 3 reads debris1, debris2 and debris3 into indices 0, 1 and 2; a
            // column whose value is 0 leaves 0 at its index.
            int [] len=new int[dataInfo.synthetic];
            for(int i=1;i<=len.Length;i++)
            {
                if ((int)Formula_cs.GetTreaEquipValue(dataInfo.id, "debris" + i) != 0)
                    len[i-1] = (int)Formula_cs.GetTreaEquipValue(dataInfo.id, "debris" + i);//碎片的具体chipId存于数组中
            }
            return len;
        }

        /// <summary>
        /// 返回玩家当前拥有宝物碎片实例
        /// </summary>
        /// <param name="hadOrNot">是否拥有</param>
        /// <param name="equipInPackPos">列表中的第equipInPackPos个</param>
        /// <returns></returns>
        public System.Collections.Generic.Dictionary<int, cellMap> GetTreaChipInfo(bool hadOrNot,int equipInPackPos,EequipType type)
        {
            // Result keys are positions in the chip id array from GetTreaFragPos, so positions
            // left out belong to the other ownership side.
            System.Collections.Generic.Dictionary<int, cellMap> info = new System.Collections.Generic.Dictionary<int, cellMap>();
            int[] pos=GetTreaFragPos(equipInPackPos,type);
            for(int i=0,iMax=pos.Length;i<iMax;i++)
            {
                int chipId = pos[i];
                equipment_info.equipment_info_data tmp = GetDataInfo((int)type)[equipInPackPos];//将要琐定的宝物碎片对应的碎片信息列表
                // RobNet must hold an entry for the item's id, or the indexer throws
                // KeyNotFoundException.
                if (GetContainsCellMap(RobNet[tmp.id], chipId))
                {
                    // With hadOrNot true, each chip found in the item's list is returned under its
                    // position; chips not found are skipped.
                    if (hadOrNot)
                    {
                        System.Collections.Generic.List<cellMap> tmpCell = RobNet[tmp.id];//该碎片的列表
                        for (int j = 0, jMax = tmpCell.Count; j < jMax; j++)
                        {
                            if (tmpCell[j].id == chipId)
                            {
                                info.Add(i, tmpCell[j]);
                                break;
                            }
                        }
                    }
                }
                else//该碎片未取到（有玩家未拥有标准）
                {
                    // With hadOrNot false, each chip not in the list gets a placeholder with num 0
                    // that is added both to the result and to RobNet, so a later call finds it and
                    // returns it as present with num 0.
                    if (!hadOrNot)//未拥有
                    {
                        cellMap c = new cellMap();
                        c.id = pos[i];
                        c.num = 0;//添加虚拟碎片进给定信息表
                        info.Add(i, c);
                        RobNet[tmp.id].Add(c);//碎片列表也添加该未拥有碎片的虚拟实例
                    }
                }
            }

            return info;
        }

        /// <summary>
        /// Linear search by id; the list must not be null.
        /// </summary>
        public bool GetContainsCellMap(System.Collections.Generic.List<cellMap> cellMap,int chipId)
        {
            bool existOrNot = false;
            for(int i=0,iMax=cellMap.Count;i<iMax;i++)
            {
                if(cellMap[i].id==chipId)
                {
                    existOrNot=true;
                    break;
                }
            }
            return existOrNot;
        }
        /// <summary>
        /// 取当前某种类型宝物碎片列表
        /// </summary>
        /// <param name="type">类型：是宝物或是徽章</param>
        /// <returns></returns>
        public System.Collections.Generic.List<equipment_info.equipment_info_data> GetDataInfo(int type)
        {
            // Only type value 5 selects the badge list; every other value selects the treasure
            // list.
            if(type==5)
                return treabadgeIn;
            else
                return treaInfo;
        }
        #region
        /// <summary>
        /// These lower-case properties return the same objects as the public fields TreaInfo,
        /// TreabadgeIn and RobNet.
        /// </summary>
        public System.Collections.Generic.List<equipment_info.equipment_info_data> treaInfo
        { get {
            if (TreaInfo == null)
            {
                Logger.Assert(false, "error! list is null" + TreaInfo.Count);
                TreaInfo = new System.Collections.Generic.List<equipment_info.equipment_info_data>();
            }
            return TreaInfo;
        } }
        public System.Collections.Generic.List<equipment_info.equipment_info_data> treabadgeIn
        { get {
            if (TreabadgeIn == null)
            {
                Logger.Assert(false, "error! list is null" + TreabadgeIn.Count);
                TreabadgeIn = new System.Collections.Generic.List<equipment_info.equipment_info_data>();
            }
            return TreabadgeIn;
        } }
        /// <summary>
        /// 碎片信息列表字典
        /// </summary>
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<cellMap>> robNet
        { get {
            if(RobNet==null)
            {
                Logger.Assert(false,"error! list is null"+RobNet.Count);
                RobNet=new System.Collections.Generic.Dictionary<int,System.Collections.Generic.List<cellMap>>();
            }
            return RobNet;
        } }
        #endregion
        /// <summary>
        /// 更新碎片玩家身上碎片信息
        /// </summary>
        /// <param name="chip">某个碎片总信息</param>
        public void UpdataInfoData(System.Collections.Generic.List<Welvavex.Base.NetWork.cellMap> chip)
        {
            // Stores chip under CurTreaId, replacing any list already there.
            robNet[CurTreaId] = chip;
        }
        #region 排序
        /// <summary>
        /// 服务器给碎片列表排序
        /// </summary>
        /// <param name="eq1">重复规则：若有玩家满足条件1，就忽略其他可能情况。条件2也如此。条件2.....</param>
        /// <param name="eq2"></param>
        /// <returns></returns>
        private int SortTreaListInfo(equipment_info.equipment_info_data eq1, equipment_info.equipment_info_data eq2)
        {
            // Quality decides first and id only breaks ties; whichever decides leaves its result
            // in iCurInfo, which is returned. List.Sort puts an element after the other when the
            // result is positive, so with qualities 3 and 2 the quality-3 item goes after.
            if (ChooseQuality(eq1, eq2))
            {
                return iCurInfo;
            }
            else if (ChooseId(eq1, eq2))
            {
                return iCurInfo;
            }
            else
            {
                /**
                * 参数1，ture，假设input1比较大
                * 参数2，false，假设input2比较大
                * 返回值大于0，表示input1比较大，将input1排在后面
                * 返回值小于0，表示input2比较大，将input2排在后面
                * 返回值等于0，表示两者相等，位置不变
                */
                return 1;
            }
        }
        #region 排序条件
        /// <summary>
        /// 比较装备品质
        /// </summary>
        /// <param name="eq1">容器中装备</param>
        /// <param name="eq2">容器中另一个装备</param>
        /// <returns></returns>
        public bool ChooseQuality(equipment_info.equipment_info_data eq1, equipment_info.equipment_info_data eq2)
        {
            if (eq1.quality > eq2.quality)//稀有值大的在前面排序
            {
                iCurInfo = 1;
            }
            else if (eq1.quality < eq2.quality)//紫品（值2）在桔品(值3)后面
            {
                iCurInfo = -1;
            }
            else if (eq1.quality == eq2.quality)//无法比较，交给下一个条件负责
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 比较装备id
        /// </summary>
        /// <param name="eq1"></param>
        /// <param name="eq2"></param>
        /// <returns></returns>
        public bool ChooseId(equipment_info.equipment_info_data eq1, equipment_info.equipment_info_data eq2)
        {
            // Example with equal quality: ids 10 and 20 give 1, so the id-10 item sorts after the
            // id-20 item.
            if (eq1.id < eq2.id)//碎片值小的在前面排序
            {
                iCurInfo = 1;
            }
            else if (eq1.id > eq2.id)
            {
                iCurInfo = -1;
            }
            else if (eq1.id == eq2.id)//上一个条件引不起该条件执行，所以该条件不应该有进入情况出现
            {
                return false;
            }
            return true;
        }

        public void SortEquipLIst()
        {
            // Both lists are sorted in place with List.Sort, which does not keep the order of
            // items the comparison treats as equal.
            if (treaInfo != null && treaInfo.Count > 0)
            {
                treaInfo.Sort(((a, b) => SortTreaListInfo(a, b)));
            }
            if (TreabadgeIn != null && TreabadgeIn.Count > 0)
            {
                TreabadgeIn.Sort(((a, b) => SortTreaListInfo(a, b)));
            }
        }
        #endregion
        #endregion
        public void UpdateInfoData(System.Collections.Generic.List<Welvavex.Base.NetWork.chipInfo> treaChip)
        {
            // A known id only gets its chip list replaced; a new id has its equipment row looked
            // up and added to the treasure list when pos is 6, otherwise to the badge list, and
            // gets a RobNet entry.
            for(int i=0,iMax=treaChip.Count;i<iMax;i++)
            {
                if(robNet.ContainsKey(treaChip[i].id))
                {
                    robNet[treaChip[i].id] = treaChip[i].chips;
                }
                else
                {
                    equipment_info.equipment_info_data e = equipment_info.GetDataById(treaChip[i].id);
                    if(e.pos==6)
                        treaInfo.Add(e);
                    else
                        treabadgeIn.Add(e);
                    robNet.Add(treaChip[i].id, treaChip[i].chips);
                }
            }
            // Both lists are re-sorted once after all entries, not per entry.
            SortEquipLIst();
        }
        #endregion

    }
}
