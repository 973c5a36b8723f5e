/*
 * Holds one side's battle formation: building teams and role teams (a hero team and a soldier team
 * per legion), which ReFreshTeamList merges into TeamList, along with per-legion battle status and
 * a wave-to-teams map. The player's side is built by LoadPlayerBuilding and LoadPlayerRole from
 * LocalUserData and BattleData. Enemies are built by LoadEnemyInfo, which uses either the PvE
 * table loader or the pvp loaders. Member positions come from a square spiral table that
 * PrepareFormation_Square builds once per instance. SaveFormListInfo compares the current teams
 * with the stored form, sends any change to the server and reports the result through the static
 * onSaveFormOk callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLua;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.CoDef;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.Formation.Mgr
{
    public class GroupData
    {

        /// <summary>
        /// Signature of the save-result callback; the flag is true on success, or when nothing
        /// needed saving.
        /// </summary>
        public delegate void OnSaveFormOk(bool isOk);
        /// <summary>
        /// One callback shared by every instance. Destroy on any instance sets it back to null,
        /// which removes the subscriber for all instances.
        /// </summary>
        public static OnSaveFormOk onSaveFormOk = null;

        /// <summary>
        /// Filled lazily by PrepareFormation_Square and handed to callers as the same list object.
        /// Destroy replaces it with an empty list, so the next request rebuilds it.
        /// </summary>
        List<Vector3> posTable = new List<Vector3>();
        /// <summary>
        /// Six fixed offsets. The first five step x by 10 from -15 to 25 at z 5, and the sixth
        /// repeats (5,0,5).
        /// </summary>
        public static Vector3[] LegionPosInGroup = new Vector3[]{
            new Vector3(-15.0f,0.0f,5.0f),
            new Vector3(-5.0f,0.0f,5.0f),
            new Vector3(5.0f,0.0f,5.0f),
            new Vector3(15.0f,0.0f,5.0f),
            new Vector3(25.0f,0.0f,5.0f),
            new Vector3(5.0f,0.0f,5.0f),
        };
        /// <summary>
        /// Copied by the copy constructor and reset to zero by Destroy.
        /// </summary>
        public Vector3 groupWorldPos = Vector3.zero;
        /// <summary>
        /// -1 means no form; SaveFormListInfo uses this value as the key into
        /// LocalUserData.formDatasDic.
        /// </summary>
        public int gFormId = -1;
        public int GFormId { get { return gFormId; } set { gFormId = value; } }

        public GroupData() { }
        /// <summary>
        /// Combined list. ReFreshTeamList rebuilds it from the building and role lists, but the PvE
        /// table loader and LoadPlayerInfo assign or fill it directly without touching those two
        /// lists.
        /// </summary>
        private List<TeamData> teamList;

        public List<TeamData> TeamList
        {
            get { return teamList; }
            set { teamList = value; }
        }

        List<TeamData> buildingTeamList;
        List<TeamData> roleTeamList;

        public List<TeamData> BuildingTeamList
        {
            get { return buildingTeamList; }
            set { buildingTeamList = value; }
        }

        public List<TeamData> RoleTeamList
        {
            get { return roleTeamList; }
            set { roleTeamList = value; }
        }

        /// <summary>
        /// Keyed by legion id (GetBattleStatus looks it up with td.LegionId). It starts out null,
        /// so it must be assigned before UpdateBattleStatus is called.
        /// </summary>
        Dictionary<int, GroupBattleStatus> mBattleStatus;
        public Dictionary<int, GroupBattleStatus> BattleStatus
        {
            get { return mBattleStatus; }
            set { mBattleStatus = value; }
        }
        /// <summary>
        /// Returns a fresh copy of the values on each read, so changing the returned list does not
        /// change the dictionary; it is null while the dictionary is null.
        /// </summary>
        public List<GroupBattleStatus> BattleStatusList
        {
            get
            {
                if (BattleStatus == null)
                {
                    return null;
                }
                return new List<GroupBattleStatus>(BattleStatus.Values);
            }

        }

        GroupBattleStatus mTowerStatus;
        public GroupBattleStatus TowerStatus
        {
            get { return mTowerStatus; }
            set { mTowerStatus = value; }
        }
        /// <summary>
        /// Maps a wave number to the teams that enter in that wave, filled through PveAddNewWave.
        /// Destroy does not clear it, so each later load on the same instance appends to the
        /// existing lists.
        /// </summary>
        Dictionary<int, List<TeamData>> teamData_Wave = new Dictionary<int, List<TeamData>>();
        public Dictionary<int, List<TeamData>> TeamData_Wave
        {
            get { return teamData_Wave; }
            set { teamData_Wave = value; }
        }

        /// <summary>
        /// Deep-copies the building and role teams, but only these fields: grpId, radius,
        /// RelaInGroup, TeamRoleType, teamRoleColor, flagBirthPos, and each member's memPos and
        /// memBirthPos. Other TeamData fields (LegionId, kind, card_id and so on) keep their
        /// defaults. GFormId, battle status and the wave map are not copied. The call to
        /// ReFreshTeamList at the end guarantees that all three lists exist.
        /// </summary>
        public GroupData(GroupData data)
        {
            groupWorldPos.x = data.groupWorldPos.x;
            groupWorldPos.y = data.groupWorldPos.y;
            groupWorldPos.z = data.groupWorldPos.z;

            // Pass 0 copies the building list and pass 1 copies the role list, so the copied teams
            // keep their source list and their order.
            for (int i = 0; i < 2; ++i)
            {
                List<TeamData> originalTeamList = null;
                if (i == 0)
                {
                    originalTeamList = data.BuildingTeamList;
                }
                else
                {
                    originalTeamList = data.RoleTeamList;
                }
                // A null source list is skipped. Its target stays null until ReFreshTeamList, at
                // the end, replaces it with an empty list.
                if (originalTeamList == null)
                {
                    continue;
                }
                foreach (TeamData tdata in originalTeamList)
                {
                    TeamData ntdata = new TeamData();
                    ntdata.grpId = tdata.grpId;
                    ntdata.radius = tdata.radius;

                    ntdata.RelaInGroup = Vector3.zero;
                    ntdata.RelaInGroup.x = tdata.RelaInGroup.x;
                    ntdata.RelaInGroup.y = tdata.RelaInGroup.y;
                    ntdata.RelaInGroup.z = tdata.RelaInGroup.z;

                    ntdata.TeamRoleType = tdata.TeamRoleType;
                    ntdata.teamRoleColor = tdata.teamRoleColor;

                    ntdata.flagBirthPos.x = tdata.flagBirthPos.x;
                    ntdata.flagBirthPos.y = tdata.flagBirthPos.y;
                    ntdata.flagBirthPos.z = tdata.flagBirthPos.z;

                    foreach (MemberData mdata in tdata.formPos)
                    {
                        MemberData nmdata = new MemberData();
                        nmdata.memPos = Vector3.zero;
                        nmdata.memPos.x = mdata.memPos.x;
                        nmdata.memPos.y = mdata.memPos.y;
                        nmdata.memPos.z = mdata.memPos.z;

                        nmdata.memBirthPos.x = mdata.memBirthPos.x;
                        nmdata.memBirthPos.y = mdata.memBirthPos.y;
                        nmdata.memBirthPos.z = mdata.memBirthPos.z;

                        ntdata.formPos.Add(nmdata);
                    }
                    // Target lists are created on the first copied team, so an empty source list
                    // still leaves the target null until the refresh.
                    if (i == 0)
                    {
                        if (BuildingTeamList == null)
                        {
                            BuildingTeamList = new List<TeamData>();
                        }
                        BuildingTeamList.Add(ntdata);
                    }
                    else
                    {
                        if (RoleTeamList == null)
                        {
                            RoleTeamList = new List<TeamData>();
                        }
                        RoleTeamList.Add(ntdata);
                    }
                }
            }
            ReFreshTeamList();
        }

        /// <summary>
        /// Inserts or replaces the status for the key, so calling it twice with the same formIdx
        /// keeps only the latest status.
        /// </summary>
        public void UpdateBattleStatus(int formIdx, GroupBattleStatus status)
        {
            if (BattleStatus.ContainsKey(formIdx))
            {
                BattleStatus[formIdx] = status;
                return;
            }
            BattleStatus.Add(formIdx, status);
        }
        public void UpdateTowerBattleStatus(GroupBattleStatus aTStatus)
        {
            mTowerStatus = aTStatus;
        }

        /// <summary>
        /// Makes sure all three lists exist, then rebuilds TeamList in place with buildings first
        /// and role teams after. For example, 1 building and 4 role teams give 5 entries, with the
        /// building at index 0. Clear keeps the same TeamList object, so anyone holding a reference
        /// sees the new content.
        /// </summary>
        public void ReFreshTeamList()
        {
            if (TeamList == null)
            {
                TeamList = new List<TeamData>();
            }
            if (BuildingTeamList == null)
            {
                BuildingTeamList = new List<TeamData>();
            }
            if (RoleTeamList == null)
            {
                RoleTeamList = new List<TeamData>();
            }

            TeamList.Clear();
            TeamList.AddRange(BuildingTeamList);
            TeamList.AddRange(RoleTeamList);
        }

        /// <summary>
        /// Each list is cleared before its field is set to null, so outside code still holding a
        /// list sees it empty. BattleStatus, TowerStatus and TeamData_Wave are left untouched.
        /// </summary>
        public void Destroy()
        {
            posTable = new List<Vector3>();
            groupWorldPos = Vector3.zero;
            GFormId = -1;

            if (BuildingTeamList != null)
            {
                BuildingTeamList.Clear();
            }
            BuildingTeamList = null;
            if (RoleTeamList != null)
            {
                RoleTeamList.Clear();
            }
            RoleTeamList = null;
            if (TeamList != null)
            {
                TeamList.Clear();
            }
            TeamList = null;
            onSaveFormOk = null;
        }

        public void SetGroupWorldPos(Vector3 pos)
        {
            groupWorldPos = pos;
        }

        /// <summary>
        /// Loads the collision body setting. read from playerinfo lua table.
        /// </summary>
        [System.Obsolete]
        public void LoadPlayerInfo(string path)
        {
            // Runs a Lua file whose return value must be a table of entries. Each entry has
            // roleType, grpId, a radius (read only when roleType starts with "eFlag") and a
            // formPos array of {x,y,z} tables. An entry with a new grpId and an "eFlag" role
            // starts a team; an entry with the current grpId adds one member at its first formPos
            // point.
            TeamData td = new TeamData();
            td.grpId = -1;

            ILuaState lua = LuaAPI.NewState();
            lua.L_OpenLibs();

            // If loading fails, the error message is on top of the stack; it is logged and the
            // method returns.
            if (lua.L_DoFile(path) != ThreadStatus.LUA_OK)
            { // load error
                Logger.LogError(lua.ToString(-1));
                return;
            }

            if (!lua.IsTable(-1))
            {
                Logger.LogError("file's return value is not a table");
                return;
            }

            // Absolute index of the returned table. After PushNil, each Next call leaves the key
            // at -2 and the entry at -1 until the table is exhausted.
            int idxLTable = lua.GetTop();
            lua.PushNil();
            while (lua.Next(idxLTable))
            {

                float td_radius = 0.0f;

                lua.GetField(-1, "roleType");
                string td_roleType = lua.ToString(-1);
                lua.Pop(1);

                // grpId stays on the stack. For flag entries it is popped and radius is pushed
                // instead, so the Pop(1) below always removes whichever of the two is on top.
                lua.GetField(-1, "grpId");
                int td_groupId = lua.ToInteger(-1);
                if (td_roleType.StartsWith("eFlag"))
                {
                    lua.Pop(1);
                    lua.GetField(-1, "radius");
                    td_radius = (float)lua.ToNumber(-1);
                }
                lua.Pop(1);


                List<Vector3> td_relaInGrpPos = new List<Vector3>();


                // The inner loop pops each point's value and leaves its key for Next. When Next
                // returns false it has popped that key, leaving formPos above the entry for the
                // Pop(2) at the end of the outer loop.
                lua.GetField(-1, "formPos");
                int idxPosTable = lua.GetTop();
                lua.PushNil();
                while (lua.Next(idxPosTable))
                {
                    lua.GetField(-1, "x");
                    float td_relaX = (float)lua.ToNumber(-1);
                    lua.Pop(1);
                    lua.GetField(-1, "y");
                    float td_relaY = (float)lua.ToNumber(-1);
                    lua.Pop(1);
                    lua.GetField(-1, "z");
                    float td_relaZ = (float)lua.ToNumber(-1);
                    lua.Pop(1);

                    lua.Pop(1);
                    td_relaInGrpPos.Add(new Vector3(td_relaX, td_relaY, td_relaZ));
                }

                // Starting a team uses td_relaInGrpPos[0], so formPos must hold at least one
                // point. Substring(5) drops the five characters of "eFlag" and prefixes "e", e.g.
                // "eFlagArcher" gives strRoleType "eArcher".
                if (td.grpId != td_groupId)
                { // begin a new team ,move old to list and save new
                    if (td_roleType.StartsWith("eFlag"))
                    {
                        if (TeamList == null)
                        {
                            TeamList = new List<TeamData>();
                        }
                        td = new TeamData();
                        td.RelaInGroup = td_relaInGrpPos[0];
                        td.radius = td_radius;
                        td.grpId = td_groupId;
                        td.strFlagRoleType = td_roleType;
                        td.strRoleType = "e" + td_roleType.Substring(5);
                        TeamList.Add(td);
                    }
                    else
                    {
                        Logger.Assert(false, td_roleType + "eFlag is not found in a team data!");
                    }
                }
                else if (td != null)
                {   // info belongs to the old group self,only add a member info
                    // Same grpId as the current team: only a member is added, placed at this
                    // entry's first formPos point.
                    MemberData md = new MemberData();
                    md.memPos = td_relaInGrpPos[0];
                    td.formPos.Add(md);
                }
                else if (td_groupId == -1)
                { // the first one is not team flag
                    if (TeamList == null)
                    {
                        TeamList = new List<TeamData>();
                    }
                    else
                    {
                        TeamList.Add(td);
                    }
                    td = new TeamData();
                    td.RelaInGroup = td_relaInGrpPos[0];
                    td.radius = td_radius;
                    td.grpId = td_groupId;
                }

                // Removes formPos and the entry value, leaving the key so the outer Next can
                // advance.
                lua.Pop(2);
            }
        }


        /// <summary>
        /// Collapses the role teams into one form_list_data record per legion, keyed by LegionId,
        /// and skips building teams. InitFormTeam writes hero teams into hero_pos and soldier teams
        /// into pos, so a legion's two teams share one record. If nothing differs from the stored
        /// form, success is reported with no network call. Otherwise the Dott stage sends the glory
        /// form; any other stage first syncs the roles into the other forms, then rewrites the
        /// local cache and sends the PVE form.
        /// </summary>
        public static void SaveFormListInfo(GroupData aGData)
        {
            int form_id = aGData == null ? -1 : aGData.GFormId;
            // A null group or an unknown form id fails at once through the callback.
            if (aGData == null || !LocalUserData.GetInstance().formDatasDic.ContainsKey(form_id)) { SaveFormOk(false); return; }
            bool hasChanged = false;
            bool hasChangeRole = false;
            Dictionary<int, FormListData> formListDic = LocalUserData.GetInstance().formDatasDic[form_id];
            List<TeamData> nowFormTeam = aGData.TeamList;
            Dictionary<int, Welvavex.Base.Db.form_list.form_list_data> idList = new Dictionary<int, Welvavex.Base.Db.form_list.form_list_data>();

            // Holds the result of Formula_cs.IsFormDataEquals: 0 means equal, and any value above
            // 1 is logged as a role change.
            int difType = 0;
            Welvavex.Base.Db.form_list.form_list_data upData = null;
            foreach (TeamData td in nowFormTeam)
            {
                if (td == null) continue;
                if (td.kind == (int)ETeamType.eBuilding) continue;
                // The first team seen for a legion creates its record. The fight state becomes a
                // status code: offense 1, raid 3, anything else 2.
                if (!idList.ContainsKey(td.LegionId))
                {
                    upData = new Welvavex.Base.Db.form_list.form_list_data();
                    upData.idx = td.LegionId;
                    upData.card_id = td.card_id;
                    upData.form_id = form_id;
                    upData.status = td.mFightState == BattleTeam.EFightState.eOffense ? 1 :
                            (td.mFightState == BattleTeam.EFightState.eRaid ? 3 : 2);
                    upData.team_shape = td.team_shape;
                    idList.Add(upData.idx, upData);
                }
                else
                {
                    upData = idList[td.LegionId];
                }
                InitFormTeam(td, ref upData, td.kind);
                // Comparison stops at the first difference, but every remaining team is still
                // merged into idList. Because it runs right after each merge, a legion's record
                // can be compared while only its first team's position is filled in.
                if (!hasChanged)
                {
                    if (formListDic.ContainsKey(td.LegionId))
                    {
                        if ((difType = Welvavex.Logic.UData.Formula_cs.IsFormDataEquals(upData, formListDic[td.LegionId].formListData)) != 0)
                        {
                            if (difType > 1) { hasChangeRole = true; Logger.LogMsg("hasChangeRole2"); }
                            Logger.LogMsg("hasChange:" + difType);
                            hasChanged = true;
                        }
                    }
                    else { hasChanged = true; hasChangeRole = true; Logger.LogMsg("hasChangeRole3"); }
                }
            }
            // A different number of legions means a legion was added or removed, and that alone
            // counts as a change.
            if (formListDic.Count != idList.Count) { Logger.LogMsg("hasChangeRole4"); hasChanged = true; hasChangeRole = true; }
            if (!hasChanged)
            {
                Logger.LogMsg("Form No Change!");
                SaveFormOk(true);
                return;
            }
            // Reached when a change was found but idList has no role legions. For example, a
            // stored form with 3 legions saved with only buildings gives 3 != 0, a change, then
            // failure here. If both sides are empty, the method already returned success above.
            if (null == idList || 0 >= idList.Count)
            {
                Logger.Assert(false, "save Form list Null!!");
                SaveFormOk(false);
                return;
            }
            // The Dott branch sends the records without touching LocalUserData.formDatasDic.
            if (BattleData.GetInstance().stageType == ELevelType.eDott)
            {
                List<Welvavex.Base.NetWork.playerForm> aTempPlayerForm = new List<Welvavex.Base.NetWork.playerForm>();
                foreach (KeyValuePair<int, Welvavex.Base.Db.form_list.form_list_data> item in idList)
                {
                    aTempPlayerForm.Add(Formula_cs.GetPlayerFormByFormList(item.Value));
                }
                NotifyServerSaveData_Dott(form_id, aTempPlayerForm);
            }
            else
            { //PVE
                // The local cache for form_id is removed and rebuilt from idList before the
                // request is sent. The server reply only decides what the callback reports.
                Dictionary<int, Welvavex.Base.Db.form_list.form_list_data> syncedList = null;
                SyncFormRole(form_id, idList, out syncedList);
                List<Welvavex.Base.NetWork.playerForm> lPlayerForm = new List<Welvavex.Base.NetWork.playerForm>();
                Welvavex.Logic.UData.LocalUserData.GetInstance().formDatasDic.Remove(form_id);
                foreach (KeyValuePair<int, Welvavex.Base.Db.form_list.form_list_data> lit in idList)
                {
                    lPlayerForm.Add(Formula_cs.GetPlayerFormByFormList(lit.Value));
                    Welvavex.Logic.UData.LocalUserData.GetInstance().AddFormData(lit.Value);
                }
                NotifyServerSaveData_pve(form_id, lPlayerForm);
            }
        }
        /// <summary>
        /// Sends the form asynchronously. On an OK code the callback gets true; otherwise it gets
        /// false and a "nethint" event carries the error code.
        /// </summary>
        private static void NotifyServerSaveData_Dott(int formId, List<playerForm> aPlayerForm)
        {
            CTSarrangeGloryForm lMClient = new CTSarrangeGloryForm();
            lMClient.Form_id = formId;
            lMClient.Form = aPlayerForm;

            SocketClient.ShareInstance().SendMsg(lMClient, (jsObject) =>
            {
                STCarrangeGloryForm lMServer = new STCarrangeGloryForm();
                lMServer.Parse(jsObject);
                if (lMServer.code == ErrorCode.OK)
                {
                    SaveFormOk(true);
                }
                else
                {
                    SaveFormOk(false);
                    EventSystem.Instance().DispatchEvent("nethint", lMServer.code);
                }
            });

        }

        /// <summary>
        /// Same reply handling as the Dott request, but it sends CTSarrangeForm and parses
        /// STCarrangeForm.
        /// </summary>
        private static void NotifyServerSaveData_pve(int formId, List<playerForm> aPlayerForm)
        {
            CTSarrangeForm lMClient = new CTSarrangeForm();
            lMClient.Form_id = formId;
            lMClient.Form = aPlayerForm;

            SocketClient.ShareInstance().SendMsg(lMClient, (jsObject) =>
            {
                STCarrangeForm lMServer = new STCarrangeForm();
                lMServer.Parse(jsObject);
                if (lMServer.code == ErrorCode.OK)
                {
                    SaveFormOk(true);
                }
                else
                {
                    SaveFormOk(false);
                    EventSystem.Instance().DispatchEvent("nethint", lMServer.code);
                }
            });

        }

        /// <summary>
        /// Every result of SaveFormListInfo, whether decided at once or by a server reply, reaches
        /// the subscriber only through here. Nothing happens when no callback is set.
        /// </summary>
        static void SaveFormOk(bool isOk)
        {
            if (onSaveFormOk != null)
            {
                onSaveFormOk(isOk);
            }
        }

        /// <summary>
        /// Writes one team into the shared legion record. Buildings set team_type 3 and store their
        /// position in hero_pos. All other kinds set team_type 0, soldiers write pos and heroes
        /// write hero_pos. Any other kind only sets team_type. RelaInGroup is copied as it is, with
        /// no scaling.
        /// </summary>
        static void InitFormTeam(TeamData td, ref Welvavex.Base.Db.form_list.form_list_data fData, int kind)
        {
            ETeamType etype = (ETeamType)kind;
            if (etype == ETeamType.eBuilding)
            { //building
                fData.team_type = 3;
                fData.hero_pos_x = td.RelaInGroup.x;
                fData.hero_pos_y = td.RelaInGroup.y;
                fData.hero_pos_z = td.RelaInGroup.z;
            }
            else
            {
                fData.team_type = 0;
                if (etype == ETeamType.eSoldier)
                {
                    fData.pos_x = td.RelaInGroup.x;
                    fData.pos_y = td.RelaInGroup.y;
                    fData.pos_z = td.RelaInGroup.z;
                }
                else if (etype == ETeamType.eHero)
                {
                    fData.hero_pos_x = td.RelaInGroup.x;
                    fData.hero_pos_y = td.RelaInGroup.y;
                    fData.hero_pos_z = td.RelaInGroup.z;
                }
            }
        }


        /// <summary>
        /// For every stored form other than form_id, rebuilds its role records so it holds exactly
        /// the current form's cards. A card already in that form keeps its record but takes the
        /// current form's idx. A missing card gets a copy of the current record with form_id
        /// switched to that form. That form's cache entry is then replaced by these records only,
        /// so its building records (team_type 3) and cards absent from the current form are not
        /// kept.
        /// </summary>
        static void SyncFormRole(int form_id, Dictionary<int, Welvavex.Base.Db.form_list.form_list_data> idList, out Dictionary<int, Welvavex.Base.Db.form_list.form_list_data> outList)
        {
            outList = new Dictionary<int, Welvavex.Base.Db.form_list.form_list_data>();
            // Iterates over a snapshot, because formDatasDic itself is modified inside the loop.
            Dictionary<int, Dictionary<int, FormListData>> formDic = new Dictionary<int, Dictionary<int, FormListData>>();
            foreach (KeyValuePair<int, Dictionary<int, FormListData>> f in LocalUserData.GetInstance().formDatasDic)
            {
                formDic.Add(f.Key, f.Value);
            }
            Dictionary<int, FormListData> tempFdic = null;
            Dictionary<int, Welvavex.Base.Db.form_list.form_list_data> curFormRole = new Dictionary<int, Welvavex.Base.Db.form_list.form_list_data>();
            Dictionary<int, Welvavex.Base.Db.form_list.form_list_data> otherRoleId = new Dictionary<int, Welvavex.Base.Db.form_list.form_list_data>();
            // Keyed by card_id. After the assert, Dictionary.Add throws on a duplicate key.
            foreach (Welvavex.Base.Db.form_list.form_list_data rfl in idList.Values)
            {
                if (curFormRole.ContainsKey(rfl.card_id))
                {
                    Logger.Assert(false, "Wrong ! duplicate card_id in cur form_list");
                }
                curFormRole.Add(rfl.card_id, rfl);
            }
            int curTransForm = 0;
            Welvavex.Base.Db.form_list.form_list_data newFormData = null;
            foreach (KeyValuePair<int, Dictionary<int, FormListData>> item in formDic)
            {
                if (item.Key == form_id) { continue; }
                curTransForm = item.Key;
                tempFdic = item.Value;
                // Reused for each form, so after the loop the out parameter holds only the records
                // built for the last form processed.
                outList.Clear();
                otherRoleId.Clear();
                foreach (FormListData fd in tempFdic.Values)
                {
                    if (fd == null) { continue; }
                    if (fd.formListData.team_type == 3) continue;
                    otherRoleId.Add(fd.formListData.card_id, fd.formListData);
                }
                foreach (Welvavex.Base.Db.form_list.form_list_data fd in curFormRole.Values)
                {
                    if (otherRoleId.ContainsKey(fd.card_id))
                    {
                        // Reuses the cached record object of the other form and changes its idx in
                        // place.
                        newFormData = otherRoleId[fd.card_id];
                        newFormData.idx = curFormRole[fd.card_id].idx;
                    }
                    else
                    {
                        // Copies every field of the current record except form_id, which becomes
                        // the form being rewritten.
                        newFormData = new Welvavex.Base.Db.form_list.form_list_data(fd.id, curTransForm, fd.team_type, fd.card_id, fd.team_shape
                            , fd.pos_x, fd.pos_y, fd.pos_z, fd.hero_pos_x, fd.hero_pos_y, fd.hero_pos_z, fd.status, fd.idx);
                    }
                    Logger.Assert(!outList.ContainsKey(newFormData.idx), "new FormDataDic duplicate idx!:" + newFormData.idx);
                    outList.Add(newFormData.idx, newFormData);
                }
                // The old entry must be removed first so AddFormData rebuilds the form from
                // outList alone.
                Welvavex.Logic.UData.LocalUserData.GetInstance().formDatasDic.Remove(curTransForm);
                foreach (Welvavex.Base.Db.form_list.form_list_data fd in outList.Values)
                {
                    Welvavex.Logic.UData.LocalUserData.GetInstance().AddFormData(fd);
                }
            }
        }

        /// <summary>
        /// Builds a single building team from buildingDatasDic entry 1, so that key must exist. It
        /// sets BuildingTeamList only; TeamList changes only after ReFreshTeamList is called.
        /// </summary>
        public List<TeamData> LoadPlayerBuilding(int formId)
        {
            Dictionary<int, BuildingData> bdataDic = LocalUserData.GetInstance().buildingDatasDic;
            List<TeamData> playerList = new List<TeamData>();
            TeamData td = new TeamData();
            MemberData md = new MemberData();
            td.formId = formId;
            td.LegionId = 0;
            Logger.Assert((td.LegionId >= 0), "building info:group_id in form_List must less than 0");
            td.Team_id = 1;
            td.team_shape = 1;
            td.card_id = 1;
            td.level = bdataDic[1].buildingListData.level;
            td.kind = (int)ETeamType.eBuilding;
            td.TeamRoleType = bdataDic[td.Team_id].buildingListData.kind;
            td.RelaInGroup = Vector3.zero;
            td.mFightState = BattleTeam.EFightState.eDefense;
            td.member_num = 1;
            md.memPos = Vector3.zero;
            td.formPos.Add(md);
            playerList.Add(td);
            BuildingTeamList = playerList;
            return playerList;
        }

        /// <summary>
        /// For each legion in the battle form, which BattleData returns as a SortedList and so in
        /// ascending key order, creates two teams: i == 0 is the hero and i == 1 is the soldier.
        /// Each key becomes the legion id. Building rows are skipped. It returns null when there is
        /// no form or the form is empty, and it sets RoleTeamList but not TeamList.
        /// </summary>
        public List<TeamData> LoadPlayerRole(int formId)
        {
            if (BattleData.GetInstance().GetBattleFormDic(formId) == null)
                return null;

            SortedList formDic = BattleData.GetInstance().GetBattleFormDic(formId);
            if (null == formDic || 0 >= formDic.Count)
            { return null; }
            Dictionary<int, RoleData> roleDatasDic = LocalUserData.GetInstance().roleDatasDic;
            List<TeamData> playerList = new List<TeamData>();
            TeamData[] tdArr = null;
            MemberData md = null;
            int legionId = 0;
            foreach (object idx in formDic.Keys)
            {
                legionId = System.Convert.ToInt32(idx);

                FormListData tempFormData = (FormListData)formDic[idx];
                if (tempFormData.formListData.team_type == (int)ETeamType.eBuilding) { continue; }
                //创建此军团的部队信息
                tdArr = new TeamData[2];
                for (int i = 0; i < 2; i++)
                {
                    TeamData td = tdArr[i]; td = new TeamData();
                    Welvavex.Base.Db.form_list.form_list_data lData = tempFormData.formListData;
                    // This local is replaced by the out argument of PrepareFormation_Square, so
                    // all teams share the instance's position table.
                    List<Vector3> posTable = new List<Vector3>();   //按阵型创建各部队的站位，同时更改临时表posTable站位表(posTable是该部队的站位表)

                    td.formId = lData.form_id;
                    td.LegionId = legionId;
                    Logger.Assert((td.LegionId >= 0), "role info:group_id in form_List must bigger than 0");
                    td.Team_id = lData.card_id;
                    td.team_shape = lData.team_shape;

                    Logger.Assert(roleDatasDic.ContainsKey(lData.card_id),
                        "the player don't have the role of the id:" + lData.card_id + "  or wrong  team_id !");
                    td.card_id = tempFormData.cardListData.id;
                    td.level = tempFormData.cardListData.level;
                    td.quality = tempFormData.cardListData.quality;
                    td.Star = tempFormData.cardListData.star;
                    td.grade = tempFormData.cardListData.grade;
                    td.mFightState = BattleTeam.BattleTeamUtil.GetFightStateById(tempFormData.formListData.status);
                    PrepareFormation_Square(out posTable);

                    if (i == 1)
                    {   //1为兵
                        td.kind = (int)ETeamType.eSoldier;
                        td.TeamRoleType = roleDatasDic[lData.card_id].cardListData.army_id;
                        td.teamRoleColor = RoleUtil.GetRoleColorByInt(roleDatasDic[lData.card_id].roleHeroInfo.suits);
                        // Only x and z are scaled by TeamSpace; y is used raw. For example, pos_x
                        // 2 with TeamSpace 1.0 gives x 2.
                        td.RelaInGroup = new Vector3(lData.pos_x * FormationCommonDef.TeamSpace, lData.pos_y, lData.pos_z * FormationCommonDef.TeamSpace);
                        td.member_num = tempFormData.cardListData.member_num;
                        td.soldierCarceer = (ESoldierCarceer)roleDatasDic[lData.card_id].roleArmyInfo.soldiers_career;
                    }
                    else
                    {   //表示i为0,英雄
                        td.kind = (int)ETeamType.eHero;
                        td.TeamRoleType = roleDatasDic[lData.card_id].cardListData.hero_id;
                        td.teamRoleColor = RoleUtil.GetRoleColorByInt(roleDatasDic[lData.card_id].roleHeroInfo.suits);
                        Vector3 relaPos = new Vector3(lData.hero_pos_x * FormationCommonDef.TeamSpace, lData.hero_pos_y, lData.hero_pos_z * FormationCommonDef.TeamSpace);
                        // RelaInGroup is read back from the event after SendEvent, so any change a
                        // handler makes to relaInGroupPos before the call returns decides the
                        // hero's position.
                        Event_SetHeroRelaInGroup ev = new Event_SetHeroRelaInGroup();
                        ev.relaInGroupPos = relaPos;
                        ev.legionIndex = td.LegionId;
                        IEventFactory.GetInstance().SendEvent(ev);
                        td.RelaInGroup = ev.relaInGroupPos;

                        td.member_num = 1;
                        // Player heroes are registered with skill order -1, while enemy loaders
                        // take the order from their data.
                        td.skillOrder = -1;
                        td.soldierCarceer = (ESoldierCarceer)roleDatasDic[lData.card_id].roleHeroInfo.soldiers_career;

                        BattleData.GetInstance().AddSkillOrder(
                            EPlayerSide.ePlayerA,
                            td.skillOrder,
                            td.LegionId,
                            roleDatasDic[lData.card_id].roleHeroInfo.skill_id
                            , td.Star
                            );

                    }

                    // The flag is true when kind equals 2, in which case GetBattleStatus skips the
                    // scaling. The result is the number of members left alive.
                    int battle_status = GetBattleStatus(td.member_num, td.LegionId, 2 == td.kind);

                    // Member k stands at posTable[k], and members from index battle_status upward
                    // are marked dead. For example, member_num 10 with am_num 50 gives 5, so
                    // members 5 to 9 are dead. member_num must not exceed the 121 table positions.
                    for (int j = td.member_num, k = 0; k < j; k++)
                    {
                        md = new MemberData();
                        TeamAddMember(md, ref td.formPos, k, battle_status,posTable[k]);
                    }
                    playerList.Add(td);
                }
            }
            RoleTeamList = playerList;
            return playerList;
        }

        /// <summary>
        /// PvE-type stages and Dott load the PvE table entry keyed by stageId. Pvp stages use the
        /// pvp building and role data when pvp buildings exist, and otherwise fall back to PvE
        /// entry 0. Only the pvp branch refreshes TeamList; the PvE loader assigns TeamList
        /// directly. Other stage types load nothing.
        /// </summary>
        public void LoadEnemyInfo(ELevelType stageType, int stageId, int mode)
        {
            switch (stageType)
            {
                case ELevelType.ePveLevel:
                case ELevelType.ePveMBoss:
                case ELevelType.ePveLBoss:
                case ELevelType.ePveActivity:
                case ELevelType.eDott:
                    LoadPlayerBinfoFromDB_SimpleByFormationType(stageId, mode);
                    break;
                case ELevelType.ePvpLevel:
                case ELevelType.PvpArena:
                case ELevelType.eRob:
                    if (LocalUserData.GetInstance().pvpBuildingDatasDic == null || 0 >= LocalUserData.GetInstance().pvpBuildingDatasDic.Count)
                    {
                        LoadPlayerBinfoFromDB_SimpleByFormationType(0, mode);
                    }
                    else
                    {
                        LoadPvpBuildingRole(1);
                        LoadPvpPlayerRole(1);
                        ReFreshTeamList();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A member whose index is at or beyond max is added but marked dead, so every team keeps
        /// member_num entries. A null member or list only logs a warning.
        /// </summary>
        private void TeamAddMember(MemberData mData, ref List<MemberData> team, int index, int max,Vector3 pos)
        {
            if (mData == null) { Logger.LogWarning(" mData is Null! "); return; }
            if (team == null) { Logger.LogWarning(" mData is Null! "); return; }

            if (index >= max)
                mData.isAlive = false;
            mData.memPos = pos;
            team.Add(mData);
        }

        /// <summary>
        /// Prepares the formation_ square.
        /// </summary>
        public void PrepareFormation_Square(out List<Vector3> list)
        {
            // Built once per instance: the centre, then square rings i = 1..5 around the origin in
            // x/z. Each ring contributes four sides of 2i points, 8i in all, for 1 + 120 = 121
            // positions. For ring 1 the order is
            // (-1,0,0),(-1,0,1),(0,0,1),(1,0,1),(1,0,0),(1,0,-1),(0,0,-1),(-1,0,-1).
            if (posTable.Count == 0)
            {
                posTable.Add(new Vector3(0, 0, 0));
                for (int i = 1, j = 5; i <= j; ++i)
                {
                    int gap = i + i;
                    int gapM1 = i - 1;
                    for (int m = 0; m < gap; ++m)
                    {
                        posTable.Add(new Vector3(-1 * i, 0, m - gapM1));
                    }
                    for (int m = 0; m < gap; ++m)
                    {
                        posTable.Add(new Vector3(m - gapM1, 0, i));
                    }
                    for (int m = 0; m < gap; ++m)
                    {
                        posTable.Add(new Vector3(i, 0, -1 * (m - gapM1)));
                    }
                    for (int m = 0; m < gap; ++m)
                    {
                        posTable.Add(new Vector3(-1 * (m - gapM1), 0, -1 * i));
                    }
                }
            }
            // Hands out the field itself rather than a copy, so a caller that changes the list
            // changes the table for every later team.
            list = posTable;
        }

        /// <summary>
        /// Non-hero teams with a status for their legion are scaled by am_num percent. The cast
        /// truncates, so 7 members at 50 give 3.5, which becomes 3. Heroes, and legions without a
        /// status, keep mem_num.
        /// </summary>
        int GetBattleStatus(int mem_num, int legionId, bool ishero)
        {
            float status = mem_num;
            if (!ishero && BattleStatus != null && BattleStatus.ContainsKey(legionId))
            {
                status *= BattleStatus[legionId].GetRealFormStatus().am_num * 0.01f;
            }
            return (int)status;
        }

        ~GroupData()
        {
        }

        //多波次新加-----------------------------
        //--------------------------------多波次 begin

        /// <summary>
        /// 加载建筑（包括初始建筑和击退的建筑）
        /// </summary>
        /// <returns>The player building.</returns>
        /// <param name="formId">Form identifier.</param>
        public List<TeamData> LoadPvpBuildingRole(int formId)
        {
            
            // Same building team as LoadPlayerBuilding, but read from pvpBuildingDatasDic (entry 1
            // must exist). It is put in wave 1 of TeamData_Wave.
            Dictionary<int, PvpBuildingData> bdataDic = LocalUserData.GetInstance().pvpBuildingDatasDic;

            List<TeamData> playerList = new List<TeamData>();
            TeamData td = new TeamData();
            MemberData md = new MemberData();
            td.formId = formId;
            td.LegionId = 0;
            Logger.Assert((td.LegionId >= 0), "building info:group_id in form_List must less than 0");
			td.Team_id = 1;
            td.team_shape = 1;
            td.card_id = 1;
            td.level = bdataDic[1].buildingListData.level;
            td.kind = (int)ETeamType.eBuilding;
            td.TeamRoleType = bdataDic[td.Team_id].buildingListData.kind;
            td.RelaInGroup = Vector3.zero;
            td.mFightState = BattleTeam.EFightState.eDefense;
            td.member_num = 1;
            md.memPos = Vector3.zero;
            td.formPos.Add(md);

			td.wave = 1;
			PveAddNewWave(td.wave, td);

			playerList.Add(td);
            BuildingTeamList = playerList;
            return playerList;
        }

		/// <summary>
		/// 加载部队(包括初始阵型和击退后补充阵型等)
		/// </summary>
		/// <returns>The player role.</returns>
		/// <param name="formId">Form identifier.</param>
        public List<TeamData> LoadPvpPlayerRole(int formId)
        {
            // Uses the first non-null list that the dictionary enumeration yields and ignores the
            // rest.
            List<PvpFormListData> formDic = null;
            foreach (List<PvpFormListData> v in LocalUserData.GetInstance().pvpFormDatasDic.Values)
            {
                formDic = v;
                if (null != formDic) break;
            }
            if (null == formDic || 0 >= formDic.Count)
            { return null; }
            Dictionary<int, PvpRoleData> roleDatasDic = LocalUserData.GetInstance().pvpRoleDatasDic;
            List<TeamData> playerList = new List<TeamData>();
            TeamData[] tdArr = null;
            MemberData md = null;
            int legionId = 0;
            foreach (PvpFormListData fit in formDic)
            {
                if (fit.formListData.team_type == (int)ETeamType.eBuilding) continue;
                //创建此军团的部队信息
                tdArr = new TeamData[2];
                // Legion ids are numbered from 1 in list order, skipping buildings, instead of
                // coming from form keys as in LoadPlayerRole.
                legionId++;
                for (int i = 0; i < 2; i++)
                {
                    TeamData td = tdArr[i]; td = new TeamData();
                    Welvavex.Base.Db.pvp_form_list.pvp_form_list_data lData = fit.formListData;
                    List<Vector3> posTable = new List<Vector3>();   //按阵型创建各部队的站位，同时更改临时表posTable站位表(posTable是该部队的站位表)

                    td.formId = lData.form_id;
                    td.LegionId = legionId;
                    Logger.Assert((td.LegionId >= 0), "pvp  role info:group_id in form_List must bigger than 0");
					td.Team_id = lData.card_id;
                    td.team_shape = lData.team_shape;

                    Logger.Assert(roleDatasDic.ContainsKey(lData.card_id),
                        "the player don't have the  pvp role of the id:" + lData.card_id + "  or wrong  team_id !");
					td.card_id = fit.cardListData.id;
                    td.level = fit.cardListData.level;
                    td.quality = fit.cardListData.quality;
                    td.grade = fit.cardListData.grade;
                    td.Star = fit.cardListData.star;
                    td.mFightState = BattleTeam.BattleTeamUtil.GetFightStateById(fit.formListData.status);
                    td.wave = 1;
					td.skillOrder = fit.formListData.skill_order;

                    PrepareFormation_Square(out posTable);

					// In this loader i == 0 is the soldier and i == 1 the hero, so within each
					// legion the soldier team is added before the hero team.
					if (i == 0)
					{   //0为兵
                        td.kind = (int)ETeamType.eSoldier;
                        td.TeamRoleType = roleDatasDic[lData.card_id].cardListData.army_id;
                        // The soldier's colour comes from roleArmyInfo.suits here, while
                        // LoadPlayerRole uses roleHeroInfo.suits for both teams.
                        td.teamRoleColor = RoleUtil.GetRoleColorByInt(roleDatasDic[lData.card_id].roleArmyInfo.suits);
                        td.RelaInGroup = new Vector3(lData.pos_x * FormationCommonDef.TeamSpace, lData.pos_y, lData.pos_z * FormationCommonDef.TeamSpace);
                        td.member_num = fit.cardListData.member_num;
                        td.soldierCarceer = (ESoldierCarceer)roleDatasDic[lData.card_id].roleArmyInfo.soldiers_career;
                    }
                    else
                    {   //表示i为1,英雄
                        td.kind = (int)ETeamType.eHero;
                        td.TeamRoleType = roleDatasDic[lData.card_id].cardListData.hero_id;
                        td.teamRoleColor = RoleUtil.GetRoleColorByInt(roleDatasDic[lData.card_id].roleHeroInfo.suits);
                        
                        td.RelaInGroup=new Vector3(lData.hero_pos_x*FormationCommonDef.TeamSpace
                            ,lData.hero_pos_y
                            ,lData.hero_pos_z*FormationCommonDef.TeamSpace);

                        td.member_num = 1;
                        td.soldierCarceer = (ESoldierCarceer)roleDatasDic[lData.card_id].roleHeroInfo.soldiers_career;

                        BattleData.GetInstance().AddSkillOrder(
                           EPlayerSide.ePlayerB,
                           td.skillOrder,
                           td.LegionId,
                           roleDatasDic[lData.card_id].roleHeroInfo.skill_id
                           , td.Star
                           );
                    }

                    // No battle-status scaling is applied here, so every member is alive and
                    // stands at posTable[k].
                    for (int j = td.member_num, k = 0; k < j; k++)
                    {
                        md = new MemberData();
                        md.memPos = posTable[k];
                        td.formPos.Add(md);
                    }

					PveAddNewWave(td.wave, td);

					playerList.Add(td);
                }
            }
            RoleTeamList = playerList;
            return playerList;
        }

		/// <summary>
		/// Loads the player binfo from db_ simple by formation type.
		/// </summary>
		/// <param name="checkPoint">Check point.</param>
		/// <param name="mode">Mode.</param>
        public void LoadPlayerBinfoFromDB_SimpleByFormationType(int checkPoint, int mode)
        {
            // A missing checkPoint is asserted, and then the dictionary indexer throws
            // KeyNotFoundException.
            Dictionary<int, List<PveFormInfoData>> pveFormDatasDic = Welvavex.Logic.UData.LocalUserData.GetInstance().pveFormDatasDic;
            if (!pveFormDatasDic.ContainsKey(checkPoint))
            {
                Logger.Assert(false, "no checkPoint with this level :) " + checkPoint);
            }
            List<PveFormInfoData> pveList = pveFormDatasDic[checkPoint];
            LoadPlayerBinfoFromDB_SimpleByFormationType(pveList);
        }

		/// <summary>
		/// Each building entry becomes one team with legion 0 in wave 1. Any other entry takes the
		/// next legion id and yields up to two teams: the hero first unless hero_id is 0, then the
		/// soldier unless army_id is 0. Every team is registered in its wave in TeamData_Wave, and
		/// TeamList is replaced directly, bypassing the building and role lists.
		/// </summary>
		public void LoadPlayerBinfoFromDB_SimpleByFormationType(List<PveFormInfoData> pveList)
		{
            List<TeamData> playerList = new List<TeamData>();
            TeamData[] tdArr = null;
            
            MemberData md = null;
            int legionId = 0;

			int wave = 1;
            foreach (var item in pveList)
            {
                tdArr = new TeamData[2];
				TeamData td = null;
				wave = item.pveFormInfoData.wave;

				if (item.pveFormInfoData.team_type == (int)ETeamType.eBuilding)
				{

                    td = new TeamData();
                    td.formId = item.pveFormInfoData.id;
                    td.LegionId = 0;
                    td.Team_id = item.pveFormInfoData.card_id;
                    td.team_shape = item.pveFormInfoData.team_shape;
                    td.card_id = item.pveFormInfoData.card_id;
                    td.level = item.pveFormInfoData.level;
					td.teamRoleColor = RoleUtil.GetRoleColorByInt(item.pveFormInfoData.suits);
					td.quality = item.pveFormInfoData.quality;
					td.grade = item.pveFormInfoData.grade;
					td.Star = item.pveFormInfoData.star;
                    td.kind = (int)ETeamType.eBuilding;
                    td.TeamRoleType = item.pveFormInfoData.hero_id;
                    // Sets the shared static spacing to 1.0, which changes the scaling used by
                    // this and every later load once a building entry is seen.
                    FormationCommonDef.TeamSpace = 1.0f;
                    td.RelaInGroup = new Vector3(item.pveFormInfoData.hero_pos_x * FormationCommonDef.TeamSpace
                        , item.pveFormInfoData.hero_pos_y
                        , item.pveFormInfoData.hero_pos_z * FormationCommonDef.TeamSpace);
                    td.member_num = 1;
                    td.mFightState = BattleTeam.BattleTeamUtil.GetFightStateById(item.pveFormInfoData.status);
					md = new MemberData();
					md.memPos = Vector3.zero;
					td.formPos.Add(md);

					// Buildings always go to wave 1, whatever wave their entry gives.
					td.wave = 1;
					PveAddNewWave(1, td);

					playerList.Add(td);
				}
				else {

					legionId++;

					for (int i = 0; i < 2; i++)
					{

						td = tdArr[i]; td = new TeamData();
						List<Vector3> posTable = new List<Vector3>();   //按阵型创建各部队的站位，同时更改临时表posTable站位表(posTable是该部队的站位表)

						td.formId = item.pveFormInfoData.id;
						td.LegionId = legionId;
						td.Team_id = item.pveFormInfoData.card_id;
						td.team_shape = item.pveFormInfoData.team_shape;
						td.card_id = item.pveFormInfoData.card_id;
						td.level = item.pveFormInfoData.level;
						td.teamRoleColor = RoleUtil.GetRoleColorByInt(item.pveFormInfoData.suits);
						td.quality = item.pveFormInfoData.quality;
						td.grade = item.pveFormInfoData.grade;
						td.wave = wave;
						td.Star = item.pveFormInfoData.star;
						// Overwrites the colour set a few lines above, so the raw suits value cast
						// to ESuit is the colour that remains.
						td.teamRoleColor = (ESuit)item.pveFormInfoData.suits;
						td.showType = (int)(EShowType)item.pveFormInfoData.show_type;
                        PrepareFormation_Square(out posTable);
                        td.mFightState = BattleTeam.BattleTeamUtil.GetFightStateById(item.pveFormInfoData.status);

						if (i == 0)
						{   //0为英雄
							// Skipping the hero still uses up the legion id, so the soldier keeps
							// the same LegionId.
							if (item.pveFormInfoData.hero_id == 0) continue;    //没有英雄
							td.kind = (int)ETeamType.eHero;
							td.TeamRoleType = item.pveFormInfoData.hero_id;
							td.RelaInGroup = new Vector3(item.pveFormInfoData.hero_pos_x * FormationCommonDef.TeamSpace
								, item.pveFormInfoData.hero_pos_y
								, item.pveFormInfoData.hero_pos_z * FormationCommonDef.TeamSpace);
							td.member_num = 1;
							td.skillOrder = item.pveFormInfoData.skill_order;
							td.soldierCarceer = (ESoldierCarceer)item.heroInfo.soldiers_career;
							BattleData.GetInstance().AddSkillOrder(
							   EPlayerSide.ePlayerB,
							   td.skillOrder,
							   td.LegionId,
							   item.pveFormInfoData.hero_id
							   ,td.Star, true
							   );
						}
						else
						{   //表示i为1,兵
							if (item.pveFormInfoData.army_id == 0) continue;    //没有兵，纯英雄
							td.kind = (int)ETeamType.eSoldier;
							td.TeamRoleType = item.pveFormInfoData.army_id;
							td.RelaInGroup = new Vector3(item.pveFormInfoData.pos_x * FormationCommonDef.TeamSpace
								, item.pveFormInfoData.pos_y
								, item.pveFormInfoData.pos_z * FormationCommonDef.TeamSpace);
							td.member_num = item.pveFormInfoData.member_num;
							td.soldierCarceer = (ESoldierCarceer)item.armyInfo.soldiers_career;
						}
                        
						// Uses this instance's BattleStatus, so enemy soldier teams can also start
						// with some members dead.
						int battle_status = GetBattleStatus(td.member_num, td.LegionId, 2 == td.kind);

                        for (int j = td.member_num, k = 0; k < j; k++)
                        {
                            md = new MemberData();
							TeamAddMember(md, ref td.formPos, k, battle_status, posTable[k]);
                        }

						PveAddNewWave(td.wave, td);

						playerList.Add(td);
					}
                }
            }

            TeamList = playerList;
        }

		/// <summary>
		/// Pves the add new wave.
		/// </summary>
		/// <param name="wave">Wave.</param>
		/// <param name="td">Td.</param>
		private void PveAddNewWave(int wave,TeamData td) {
			// Creates the wave's list on first use, then appends, so teams keep their load order
			// within a wave.
			if (!TeamData_Wave.ContainsKey(wave)) {
				TeamData_Wave.Add(wave,new List<TeamData>() { } );
			}
			TeamData_Wave[wave].Add (td);
		}
        //--------------------------------多波次 end
    }
}
