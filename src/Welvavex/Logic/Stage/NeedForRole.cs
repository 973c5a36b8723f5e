/*
 * Runs a battle-preparation stage: it turns touch input into ground hits and uses them to select,
 * drag and move teams, place soldiers and set up formations through an IBattleTeam and the
 * BattleData singleton. StageBase registers an input listener in Start and removes it in Destroy
 * or Shutdown, and NeedForRole overrides InputCallBack to route each action to its click, press,
 * up, drag and drag-exit handlers. Screen points become world points by casting a ray from the
 * main camera onto the "Walkable" layer. Player group positions and offense/defense states are
 * static, so every instance shares them and Shutdown resets them.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.CoDef;
using Welvavex.Base.Util;
using Welvavex.Logic.Formation.Mgr;
using System;
using Welvavex.Base.Time;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.Stage
{
    /// <summary>
    /// Several members call battleTeam without creating it, so DestroyForm, ClearLegionById,
    /// GetTeamGo or a subclass must have assigned it before they run.
    /// </summary>
    public class NeedForRole : StageBase
    {
        /// <summary>
        /// Receives the world point under a click that hit walkable ground.
        /// </summary>
        public delegate void OnClickGround(Vector3 hitPos);

        /// <summary>
        /// Raised only when the click's raycast hits; while null, clicks do nothing.
        /// </summary>
        public OnClickGround onClickGround;

        protected GameObject sceneRoot = null;

        /// <summary>
        /// InitOffenseInfo and InitDefenseInfo always set these two to opposite states.
        /// </summary>
        public static EGroupState playerAState;
        public static EGroupState playerBState;
        /// <summary>
        /// Filled from the scene's "OffensePos"/"DefensePos" markers; AddSoldierOnClick later
        /// overwrites only playerAGroupPos.x.
        /// </summary>
        public static Vector3 playerAGroupPos = Vector3.zero;
        public static Vector3 playerBGroupPos = Vector3.zero;

        protected IBattleTeam battleTeam = null;

        private ITimer timer = null;
        private int time_scale = 1;
        private int timerID = -1;

        //有没有选中兵
        private bool isSoldierSelected;

        //设置当前操作的布阵id
        //[1:<-|,2:|->]
        int curFormId = -1;
        /// <summary>
        /// Set to 1 when player A attacks and 2 when it defends, then used as the key into
        /// BattleData's form dictionaries.
        /// </summary>
        public int mCurFormId
        {
            get { return curFormId; }
            set { curFormId = value; }
        }

        //国战..
        private int curTeamCount = 0;
        private int pressTimerId = -1;
        /// <summary>
        /// Last ground point hit by a press; OnPressTimeOver reads it back.
        /// </summary>
        private Vector3 pressGroundPos = Vector3.zero;
        private int pressTime = 100;

        /// <summary>
        /// Changes what a press means: outside this mode a press tries to select a team, inside it
        /// a press moves the selected team.
        /// </summary>
        protected bool is_selectTeamMode = false;
        /// <summary>
        /// InputCallBack checks this before it handles drag actions.
        /// </summary>
        protected bool is_dragTeamEnable = false;
        protected bool enableCameraControl = false;
        protected bool enablePanCamera = false;
        /// <summary>
        /// One shared target: drag sets only screenTargetPos and press sets only worldTargetPos, so
        /// the other field keeps its earlier value.
        /// </summary>
        protected RoleMoveTarget dragMoveTarget = new RoleMoveTarget();
        public NeedForRole(int id)
            : base(id)
        {
        }

        #region Common

        /// <summary>
        /// Resets the shared static positions and states as well, then lets the base unregister
        /// input.
        /// </summary>
        public override void Shutdown()
        {
            sceneRoot = null;
            playerAGroupPos = Vector3.zero;
            playerBGroupPos = Vector3.zero;
            playerAState = EGroupState.eNone;
            playerBState = EGroupState.eNone;
            battleTeam = null;
            time_scale = 1;
            timer = null;
            timerID = -1;
            isSoldierSelected = false;
            curFormId = -1;
            pressTimerId = -1;
            pressGroundPos = Vector3.zero;
            pressTime = 100;
            curTeamCount = 0;
            is_selectTeamMode = false;
            is_dragTeamEnable = false;
            enableCameraControl = false;
            enablePanCamera = false;
            base.Shutdown();
        }

        public override void Start(StageParam param)
        {
            base.Start(param);
        }

        //inherit and implement it.
        protected virtual Camera CreateCamera()
        {
            // The base returns null; subclasses supply the camera.
            return null;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public virtual bool EnableCameraControl()
        {
            return enableCameraControl;
        }

        public virtual bool EnablePanCamera()
        {
            return enablePanCamera;
        }

        /// <summary>
        /// Turns the "ScaleCamera" and "RotCamera" components on or off through the shared
        /// LogicMonoHandler; if no handler is set, only the flag changes.
        /// </summary>
        public virtual void EnableCameraControl(bool flag)
        {
            enableCameraControl = flag;
            EnableComponent("ScaleCamera", flag);
            EnableComponent("RotCamera", flag);
        }

        /// <summary>
        /// Same pattern for "PanCameraOnBattle_AutoMove".
        /// </summary>
        public virtual void EnablePanCamera(bool flag)
        {
            enablePanCamera = flag;
            EnableComponent("PanCameraOnBattle_AutoMove", flag);
        }

        protected virtual void LoadRole()
        {
        }

        /// <summary>
        /// A null or empty msg is ignored; any other msg goes through int.Parse, which throws on
        /// non-numeric text, and then select-team mode ends.
        /// </summary>
        public virtual void OnSelectedType(string msg, GameObject btnGo, Vector3 btnPos)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                int id = int.Parse(msg);
                Welvavex.Logic.UData.BattleData.GetInstance().OnPrepareClickBtn(id);
                SetIsSelectTeamMode(false);
            }
        }

        /// <summary>
        /// Always applies the fight state to player A's legion.
        /// </summary>
        public virtual void OnBattleAIBtnClick(int msg, EFightState fightState)
        {
            IBattleTeamFactory.GetInstance().ChangeLegionFightState(msg, fightState, EPlayerSide.ePlayerA);
        }

        public void DestroyForm()
        {

            // Fetches the factory instance first so Destroy always has a target.
            if (battleTeam == null)
            {
                battleTeam = IBattleTeamFactory.GetInstance();
            }

            battleTeam.Destroy();
        }

        public void ClearAllTeam(EPlayerSide side)
        {
            // When no team object exists, nothing is cleared, including BattleData and the arrow
            // effects.
            if (battleTeam != null)
            {
                battleTeam.ClearAllTeam(side);
                UData.BattleData.GetInstance().ClearAllTeam(side);
                MoveArrowEffectMgr.GetInstance().ReleaseAllArrowEffect();
            }
        }

        //把当前玩家布阵信息存到[side]玩家组里,存OK后 得到这个数据,并存入数据库
        public virtual void SaveCurForm(EPlayerSide side)
        {
            // Without a team there is nothing to save.
            if (battleTeam == null)
            {
                return;
            }

            // Only player A's formation is saved; other sides return without doing anything.
            if (side == EPlayerSide.ePlayerA)
            {
                // The static callback is installed before the save starts so the result can reach
                // OnSaveFormOk.
                Welvavex.Logic.Formation.Mgr.GroupData.onSaveFormOk = OnSaveFormOk;
                battleTeam.SaveASideFormationInfo2DB_Simple();
            }
        }

        /// <summary>
        /// Shows the tip and clears the static hook only on success; after a failure the hook stays
        /// installed.
        /// </summary>
        protected virtual void OnSaveFormOk(bool isOk)
        {
            if (isOk)
            {
                MessageBox.Show("Save Ok!", EMsgBoxType.eTips, null);
                Welvavex.Logic.Formation.Mgr.GroupData.onSaveFormOk = null;
            }
        }

        /// <summary>
        /// Forwards the given side and form id unchanged, and needs battleTeam already set.
        /// </summary>
        public virtual void LoadPlayerABuilding(EPlayerSide _side, int formId)
        {
            battleTeam.LoadPlayerBuilding(_side, formId);
        }

        /// <summary>
        /// Creates the team object if needed, logs the legion id, then removes that legion.
        /// </summary>
        public void ClearLegionById(EPlayerSide side, int legionId)
        {
            if (battleTeam == null)
            {
                battleTeam = IBattleTeamFactory.GetInstance();
            }
            Logger.LogMsg("ClearLegionById : " + legionId);
            battleTeam.ClearLegionById(side, legionId);
        }

        /// <summary>
        /// Needs battleTeam already set.
        /// </summary>
        public void AddNewLegion(EPlayerSide side, TeamData[] tds, Vector3 posInForm, Vector3 birthPos)
        {
            battleTeam.AddPlayerRoleTeams(side, tds, posInForm, birthPos);
        }

        //双方对阵.
        protected virtual void OffenseOrDefense(EGroupState aGroupState)
        {
            //A是进攻方.
            if (aGroupState == EGroupState.eOffense)
            {
                InitOffenseInfo();
            }
            else
            {
                InitDefenseInfo();
            }

            // Battle center is the midpoint of the two groups, for example (0,0,0) and (10,0,20)
            // give (5,0,10).
            BattleTeamUtil.BattleCenter = (playerAGroupPos + playerBGroupPos) * 0.5f;
        }

        /// <summary>
        /// Needs sceneRoot set and holding child markers named "OffensePos" and "DefensePos"; each
        /// call overwrites the static positions and states.
        /// </summary>
        protected virtual void InitOffenseInfo()
        {
            mCurFormId = 1;

            playerAGroupPos = this.sceneRoot.transform.FindChild("OffensePos").position;
            playerBGroupPos = this.sceneRoot.transform.FindChild("DefensePos").position;
            playerAState = EGroupState.eOffense;
            playerBState = EGroupState.eDefense;
        }

        protected virtual void InitDefenseInfo()
        {
            //设置当前布阵索引..
            mCurFormId = 2;
            playerAGroupPos = this.sceneRoot.transform.FindChild("DefensePos").position;
            playerBGroupPos = this.sceneRoot.transform.FindChild("OffensePos").position;
            playerAState = EGroupState.eDefense;
            playerBState = EGroupState.eOffense;
        }

        /// <summary>
        /// Picks sides and positions first, then rebuilds BattleData's player role and legion
        /// tables from the form chosen by mCurFormId.
        /// </summary>
        protected virtual void SetPlayerRole(EGroupState aGroupState)
        {
            OffenseOrDefense(aGroupState);

            // Returning here leaves the existing role and legion tables untouched, because
            // clearing happens only after this check.
            if (UData.BattleData.GetInstance().GetBattleFormDic(mCurFormId) == null)
            {
                Logger.LogError("No atk form_id" + mCurFormId);
                return;
            }

            Dictionary<int, UData.FormListData> formDic = UData.BattleData.GetInstance().GetPlayerFormDic(mCurFormId);

            Dictionary<int, UData.RoleData> playerRoleDic = UData.BattleData.GetInstance().playerRoleDic;
            Dictionary<int, UData.BattleLegionData> curLegionDic = UData.BattleData.GetInstance().mLegionDataDic;

            // These are BattleData's own dictionaries, so clearing them empties the shared player
            // state before it is refilled.
            playerRoleDic.Clear();
            curLegionDic.Clear();

            foreach (KeyValuePair<int, UData.FormListData> formData in formDic)
            {
                Logger.LogMsg("SetPlayerRole.idx:" + formData.Key);

                // Entries with team_type 3 add no role, and AddPlayerLegion below then gets null
                // and adds no legion for them.
                UData.RoleData roleData = null;
                if (!playerRoleDic.ContainsKey(formData.Key) && formData.Value.formListData.team_type != 3)
                {
                    // The role comes from the local user's cards by card_id; the dictionary
                    // indexer throws if that card is missing.
                    roleData = UData.LocalUserData.GetInstance().roleDatasDic[formData.Value.formListData.card_id];
                    playerRoleDic.Add(formData.Key, roleData);
                }

                UData.BattleData.GetInstance().AddPlayerLegion(formData.Key, roleData);
            }

            //添加建筑.
            if (!playerRoleDic.ContainsKey(0))
            {
                // Key 0 holds a building entry built from the kind of building list row 1, added
                // only when the form data did not already fill key 0.
                UData.RoleData roleData2 = new UData.RoleData();
                Welvavex.Base.Db.building_list.building_list_data building_data = Welvavex.Logic.UData.Formula_cs.GetBuildingListById(1);
                
                roleData2.buildingInfoData = Welvavex.Logic.UData.Formula_cs.GetBuildingInfo(building_data.kind);
                playerRoleDic.Add(0, roleData2);
            }

            if (!curLegionDic.ContainsKey(0))
            {
                // Legion 0 is added in the same way to go with the building entry.
                UData.BattleLegionData data = new UData.BattleLegionData(0);
                curLegionDic.Add(0, data);
            }
        }

        //这个是可改的.
        protected virtual void SetEnemyRole()
        {
            // Enemy data is built entirely inside BattleData.
            UData.BattleData.GetInstance().InitEnemyRoleDic();
        }

        #endregion Common

        #region DragTeam.
        private void MoveToPos(EPlayerSide side, RoleMoveTarget moveTarget)
        {
            battleTeam.MoveToPos(side, moveTarget);
        }
        #endregion DragTeam


        #region 国战

        /// <summary>
        /// Hands the stored press point to the select/move logic.
        /// </summary>
        private void OnPressTimeOver()
        {
            OnPointPressOverPressTime(pressGroundPos);
        }

        #endregion 国战

        protected override void InputCallBack(InputAction inAct)
        {
            Vector3 v;
            v = new Vector3();
            switch (inAct.id)
            {
                case InputActionID.IA_ONEPOINT_CLICK:
                    {
                        // Each case casts the action to its concrete type and passes on its screen
                        // position.
                        IA_OnePointClick ev = inAct as IA_OnePointClick;

                        OnOnePointClick(ev.pos);
                    }
                    break;
                case InputActionID.IA_ONEPOINT_PRESS:
                    {
                        // A press first clears any selection effect before it is handled.
                        DestroySelectedEffect();

                        IA_OnePointPress ev = inAct as IA_OnePointPress;
                        OnOnePointPress(ev.pos);
                    }
                    break;
                case InputActionID.IA_ONEPOINT_UP:
                    {
                        IA_OnePointUp ev = inAct as IA_OnePointUp;
                        OnOnePointUp(ev.pos);
                    }
                    break;
                case InputActionID.IA_ONEPOINT_DRAG:
                    // Drag actions are dropped unless EnableDragTeam(true) was called.
                    if (EnableDragTeam())
                    {
                        IA_OnePointDrag ev = inAct as IA_OnePointDrag;

                        OnPointDrag(ev.pos);
                    }
                    break;
                case InputActionID.IA_ONEPOINT_DRAG_EXIT:
                    {
                        IA_OnePointDragExit ev = inAct as IA_OnePointDragExit;
                        OnOnePointDragExit(ev.pos);
                    }
                    break;
                default: break;
            }
        }

        protected virtual void OnOnePointClick(Vector2 pos)
        {
            Vector3 groundPos = Vector3.zero;
            if (ScreenPos2GroundPos(pos, out groundPos))
            {
                if (onClickGround != null)
                    onClickGround(groundPos);
            }
        }

        /// <summary>
        /// The point is stored and handled straight away; a press that misses the ground changes
        /// nothing.
        /// </summary>
        protected virtual void OnOnePointPress(Vector2 pos)
        {
            Vector3 groundPos = Vector3.zero;
            if (ScreenPos2GroundPos(pos, out groundPos))
            {
                pressGroundPos = groundPos;
                OnPressTimeOver();
            }
        }

        /// <summary>
        /// Releasing the touch only clears the selection effect.
        /// </summary>
        protected virtual void OnOnePointUp(Vector2 pos)
        {
            DestroySelectedEffect();
        }

        /// <summary>
        /// Leaving a drag also only clears the selection effect.
        /// </summary>
        protected virtual void OnOnePointDragExit(Vector2 pos)
        {
            DestroySelectedEffect();
        }

        /// <summary>
        /// Works only in select-team mode; the ground hit only decides whether to act, and the
        /// screen position is what goes into the move target.
        /// </summary>
        protected void OnPointDrag(Vector2 pos)
        {
            if (is_selectTeamMode)
            {
                Vector3 groundPos = Vector3.zero;
                if (ScreenPos2GroundPos(pos, out groundPos))
                {
                    dragMoveTarget.screenTargetPos = pos;
                    
                    MoveToPos(EPlayerSide.ePlayerA, dragMoveTarget);
                }
            }
        }

        /// <summary>
        /// On the first press, hitting a team enters select mode, turns off camera scale and
        /// rotate, and scales the team. Later presses move the team to the point, or rescale it
        /// when the point lands on another team. Select mode is not left here, only through
        /// SetIsSelectTeamMode(false) or OnSelectedType.
        /// </summary>
        protected void OnPointPressOverPressTime(Vector3 groundPos)
        {
            if (is_selectTeamMode == false)
            {
                GameObject teamGo = null;
                if (SelectTeam(groundPos, ref teamGo))
                {
                    is_selectTeamMode = true;
                    EnableCameraControl(false);
                    battleTeam.TeamScale(EPlayerSide.ePlayerA);
                }
            }
            else//移动.
            {
                if (!battleTeam.HitAnthorTeam(groundPos))
                {
                    dragMoveTarget.worldTargetPos = groundPos;
                    MoveToPos(EPlayerSide.ePlayerA, dragMoveTarget);
                }
                else
                {
                    battleTeam.TeamScale(EPlayerSide.ePlayerA);
                }
            }
        }

        //根据点击偏移量 来控制 x.
        protected void AddSoldierOnClick(Vector3 groundPos)
        {
            // Needs a soldier type chosen first through SetSoldierTypeAndTeamId, and a subclass
            // can block placement through EnableAddSoldier.
            if (isSoldierSelected == false || !EnableAddSoldier())
            {
                return;
            }

            if (battleTeam.CanIEmbattleSoldierHere(groundPos))
            {
                DestroySelectedEffect();
                // If SubTeamNums returns false, nothing is placed and no marker appears.
                if (battleTeam.SubTeamNums())
                {
                    CanIEmbattleHere(true, groundPos);

                    // Only x follows the click, for example a click at (3,0,7) with the group at
                    // (0,0,-20) gives a birth point of (3,0,-20).
                    playerAGroupPos.x = groundPos.x;
                    battleTeam.BeginPrepareSoldier(groundPos, playerAGroupPos);
                    
                    // Counts successful placements; only Shutdown resets it.
                    curTeamCount++;                    
                }
            }
            else
            {
                CanIEmbattleHere(false, groundPos);
            }
        }

        /// <summary>
        /// Hook for subclasses that need to stop soldier placement.
        /// </summary>
        protected virtual bool EnableAddSoldier()
        {
            return true;
        }

        //设置兵的 type,id. 然后选择兵添加,所以 sddname和pos都为空.
        //设置选兵模式.
        private void SetSoldierTypeAndTeamId(int legionId, TeamData[] _datas)
        {
            // Stays true until Shutdown, so later clicks keep placing this type.
            isSoldierSelected = true;

            battleTeam.SetSoldierTypeAndLevel(legionId, _datas);
            DestroySelectedEffect();
        }
      
        #region SelectTeam

        public bool GetIsSelectTeamMode()
        {
            return is_selectTeamMode;
        }

        public void SetIsSelectTeamMode(bool b)
        {
            is_selectTeamMode = b;
        }

        /// <summary>
        /// Shortcut for player A with type 0.
        /// </summary>
        public GameObject GetTeamGo(out float minDis, bool getNext = false)
        {
            minDis = 0f;
            return GetTeamGo(EPlayerSide.ePlayerA, 0, out minDis, getNext);
        }

        /// <summary>
        /// Creates the team object if needed, so it can run before any other setup.
        /// </summary>
        public GameObject GetTeamGo(EPlayerSide side, int type, out float minDis, bool getNext)
        {
            minDis = 0f;
            if (battleTeam == null)
            {
                battleTeam = IBattleTeamFactory.GetInstance();
            }
            return battleTeam.GetTeamGo(side, type, out minDis, getNext);
        }

        /// <summary>
        /// Fills aGo with the team found at hitPos and returns whether one was found.
        /// </summary>
        protected bool SelectTeam(Vector3 hitPos, ref GameObject aGo)
        {
            return battleTeam.SelectTeam(hitPos, ref aGo);
        }

        /// <summary>
        /// Needs battleTeam set, and is also reached from press, up and drag-exit input.
        /// </summary>
        public virtual void DestroySelectedEffect()
        {
            battleTeam.DeleteSelectedEffect();
        }
        #endregion SelectTeam

        public bool EnableDragTeam()
        {
            return is_dragTeamEnable;
        }

        public void EnableDragTeam(bool flag)
        {
            is_dragTeamEnable = flag;
        }

        //v：放在地上的点 亮的效果
        public void CanIEmbattleHere(bool b, Vector3 v)
        {
            // v is a copy of the caller's value, so lifting the marker 0.2 above the ground does
            // not change the caller's point.
            v.y += 0.2f;

            UnityEngine.Object pNewEffectRes;

            //no need to destroy.
            GameObject tempGo;

            Quaternion rot = Quaternion.identity;

            string path_effect = string.Empty;
            if (b)
            {
                Debug.Log("Green");
                path_effect = "Effect/CanEmbattleHere.prefab";
            }
            else
            {
                Debug.Log("Red");
                path_effect = "Effect/CannotEmbattleHere.prefab";
                // x = sin45°, w = cos45° is a 90° turn about the x axis, the half-angle form of a
                // quaternion.
                rot = new Quaternion(Mathf.Sin(45.0f * Mathf.Deg2Rad), 0.0f, 0.0f, Mathf.Cos(45.0f * Mathf.Deg2Rad));
            }

            // Loads synchronously on every call; the spawned marker is not kept by this class.
            pNewEffectRes = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(path_effect).Asset;

            tempGo = GameObject.Instantiate(pNewEffectRes, v, rot) as GameObject;
            
            tempGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        /// <summary>
        /// Casts up to 10000 units against the "Walkable" layer only; on a miss, or with no camera,
        /// it returns false with groundPos set to zero.
        /// </summary>
        protected virtual bool ScreenPos2GroundPos(Vector2 screenPos, out Vector3 groundPos)
        {
            RaycastHit hit;
            int layerMask = 1 << LayerMask.NameToLayer("Walkable");
            if (null == mainCamera)
            {
                groundPos.x = 0;
                groundPos.y = 0;
                groundPos.z = 0;

                return false;
            }
            Ray ray = mainCamera.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0));
            if (false == Physics.Raycast(ray, out hit, 10000.0f, layerMask))
            {
                groundPos.x = 0;
                groundPos.y = 0;
                groundPos.z = 0;

                return false;
            }

            groundPos.x = hit.point.x;
            groundPos.y = hit.point.y;
            groundPos.z = hit.point.z;

            return true;
        }
    }

    //for StageParam.
    public abstract class StageParam
    {
        /// <summary>
        /// Base for the data passed to Start; subclasses add the fields.
        /// </summary>
        protected StageParam()
        { }
    }

    /// <summary>
    /// Shared stage frame: id, camera handling, input listener registration and the next-stage
    /// callback.
    /// </summary>
    public abstract class StageBase
    {
        #region 成员

        //Camera must have this name.
        protected const string cameraName = "MainCamera";

        /// <summary>
        /// Overridable through the SceneInbuildName property.
        /// </summary>
        protected string sceneInbuildName;

        /// <summary>
        /// Name the stage's camera root carries while inactive; InitCamera and EnableCamera swap it
        /// with "MainCamera".
        /// </summary>
        protected string selfCameraName;

        /// <summary>
        /// Static, so every stage shares one handler and the last SetMonoHandler call wins.
        /// </summary>
        private static LogicMonoHandler logicMonoHandler = null;
        /// <summary>
        /// Created on the first EnableUserInput call and reused for every later register or
        /// unregister.
        /// </summary>
        private InputActionListener inputListener = null;

        #endregion 成员

        #region property
        public virtual string SceneInbuildName
        {
            get
            {
                return sceneInbuildName;
            }
            set
            {
                sceneInbuildName = value;
            }
        }

        private Camera _mainCamera;

        public Camera mainCamera
        {
            get
            { return _mainCamera; }
            set
            { _mainCamera = value; }
        }

        //主摄像机的root go
        public GameObject mainCamRootGo;
        #endregion property

        #region StageFramework
        public delegate void ChangeStageCB(int id, StageParam p);
        public delegate void NextStageCB(EStageType type, StageParam p);

        private int id;
        /// <summary>
        /// Fixed by the constructor and never changed afterwards.
        /// </summary>
        public int ID
        {
            get { return id; }
        }

        private event NextStageCB nscb;
        /// <summary>
        /// Replaces any earlier callback instead of adding another one.
        /// </summary>
        public virtual void AttachNextStageCB(NextStageCB cb)
        {
            nscb = cb;
        }

        public void NextStage(EStageType type)
        {
            // Always passes a null StageParam.
            nscb(type, null);
        }


        //just did things same in each stage such as input/output
        public StageBase(int i) { id = i; }
        /// <summary>
        /// Start registers input, and Destroy and Shutdown both unregister it.
        /// </summary>
        public virtual void Start(StageParam param) { EnableUserInput(true); }
        public virtual void Destroy() { EnableUserInput(false); }
        public virtual void Shutdown() { EnableUserInput(false); }
        #endregion StageFramework

        public virtual void ReFresh(string msg = null) { }

        /// <summary>
        /// Finds the root by selfCameraName, renames it "MainCamera", restarts its PanCamera, takes
        /// its first child Camera at depth -1 and enables its LogicMonoHandler.
        /// </summary>
        public virtual void InitCamera(GameObject sceneRoot)
        {
            GameObject newCamerRootGo = GameObject.Find(selfCameraName);
            Logger.LogMsg("InitCamera!!");
            if (null != newCamerRootGo)
            {
                newCamerRootGo.name = cameraName;
                //重新初始化camera.
                ReStartCameraComponent(newCamerRootGo);
            }

            mainCamera = newCamerRootGo.GetComponentInChildren(typeof(Camera)) as Camera;
            mainCamera.depth = -1.0f;

            //bind behaviour.
            LogicMonoHandler scDetect = newCamerRootGo.GetComponent(typeof(LogicMonoHandler)) as LogicMonoHandler;
            scDetect.enabled = true;
        }

        //enable camera or switch camera to do sth. have to use it with care(carelesss..programer).
        public virtual void EnableCamera(bool enable)
        {
            if (null != mainCamera)
            {
                Logger.LogMsg("CameraName >: " + mainCamera.transform.parent.gameObject.name);
                if (enable)
                {
                    // Enabling activates the root first and then renames it to the shared name;
                    // disabling restores the own name first and then deactivates.
                    mainCamera.transform.parent.gameObject.SetActiveRecursively(enable);
                    mainCamera.transform.parent.gameObject.name = StageBase.cameraName;
                }
                else
                {
                    mainCamera.transform.parent.gameObject.name = selfCameraName;
                    mainCamera.transform.parent.gameObject.SetActiveRecursively(enable);
                }
            }
        }

        //设置主摄像机接口..hack..
        public virtual void SetMainCamera(Camera camera)
        {
            Debug.Log("========== SetMainCamera ");
            // Replaces the camera reference only; mainCamRootGo stays as cached.
            mainCamera = camera;
        }

        //获得主摄像机.
        public virtual Camera GetMainCamera()
        {
            return mainCamera;
        }

        public virtual GameObject GetMainCameraRootGo()
        {
            if (null == mainCamRootGo)
            {
                // Cached on first use, so a later camera change does not update the root.
                mainCamRootGo = GetMainCamera().transform.parent.gameObject;
            }

            return mainCamRootGo;
        }

        public void SetMonoHandler(LogicMonoHandler handler)
        {
            logicMonoHandler = handler;
        }

        protected void EnableComponent(string compName, bool flag)
        {
            // Without a handler the request is silently dropped.
            if (null != logicMonoHandler)
                logicMonoHandler.EnableComponent(compName, flag);
        }

        public virtual void EnableUserInput(bool flag)
        {
            if (inputListener == null)
            {
                // Priority 2, and the callback is the virtual InputCallBack, so subclasses receive
                // the input.
                inputListener = new InputActionListener();
                inputListener.active = true;
                inputListener.callBack = InputCallBack;
                inputListener.prior = 2;
            }
            if (flag)
            {
                InputMgr.GetInstance().ActionMgr.RegisterListener(inputListener);
            }
            else
            {
                InputMgr.GetInstance().ActionMgr.UnRegisterListener(inputListener);
            }
        }


        protected virtual void ReStartCameraComponent(GameObject aGo)
        {
            // Expects a PanCamera on the root and restarts it with true.
            PanCamera sc = aGo.GetComponent(typeof(PanCamera)) as PanCamera;
            sc.ReStart(true);
        }


        /// <summary>
        /// Empty hook for subclasses.
        /// </summary>
        public virtual void OnApplicationPause(bool pause)
        {
        }

        /// <summary>
        /// Empty here; NeedForRole overrides it to route actions.
        /// </summary>
        protected virtual void InputCallBack(InputAction inAct)
        {
        }
        
    }

}
