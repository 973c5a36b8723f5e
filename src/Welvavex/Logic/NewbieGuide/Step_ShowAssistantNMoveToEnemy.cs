/*
 * Guides the player to move one of their legions onto an enemy legion in battle. Enter marks the
 * side-A legion at hero_index and the side-B legion at enemy_index with looping ring effects,
 * sends a guide hand in a straight line between them, starts it again from a timer, and listens
 * for the newbie move-to-target event. The step ends when an event reports a position that
 * StepCommon.LegionInCenter accepts against the enemy position taken at Enter, and Exit tears
 * everything down. Step_ShowAssistantNMoveToEnemy also opens an assistant text popup;
 * Step_MoveHeroToEnemy gives the same guidance without it.
 */
using System;
using UnityEngine;

using Welvavex.Logic.Stage;
using Welvavex.Base.Util;
using Welvavex.Base.UI;
using Welvavex.Base.Time;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.BattleTeam;
using Welvavex.Base.Res;


namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Enter and Exit share the effect objects, the timer id and the target coordinates through the
    /// fields below; the step ends through OnEventCB or through Exit called from outside.
    /// </summary>
    public class Step_ShowAssistantNMoveToEnemy : Step
    {
        /// <summary>
        /// Indices passed to GetLegionById for side A (hero) and side B (enemy); both default to 1.
        /// </summary>
        public int hero_index = 1;
        public int enemy_index = 1;

        public Vector3 iconOffset = Vector3.zero;

        /// <summary>
        /// Enemy flag position captured once in Enter; OnEventCB compares incoming positions with
        /// these values, so later movement of the enemy legion does not change the goal.
        /// </summary>
        private float target_x;
        private float target_z;

        private GameObject hero;
        private GameObject enemy;

        private EEventID _desEventId = EEventID.eNewbieMove2Target;

        /// <summary>
        /// Id of the timer started in Enter, which Exit passes to Remove; it holds -1 until Enter
        /// creates the timer.
        /// </summary>
        private int tempTimerId = -1;

        /// <summary>
        /// right picks the right-hand popup frame instead of the left one, and show_mode shows it
        /// with ShowModal instead of plain Active.
        /// </summary>
        public bool right = false;
        public bool show_mode = false;
        private bool _frameTransparent = true;
        private int _langTextId = 0;
        private bool _clickToDeactive = false;

        private bool lastUIInput = false;

        /// <summary>
        /// EffectArrow component of the guide-hand instance go, which is cloned from the asset in
        /// effhandspr; go is destroyed in Exit.
        /// </summary>
        private EffectArrow effectArrow;
        private
            AssetRef effhandspr;
        private GameObject go;

        /// <summary>
        /// Empty anchor objects at the hero and enemy ring positions for the arrow's two ends; they
        /// are not parented to the legions, so the path stays where it was at Enter.
        /// </summary>
        private GameObject srcGo;
        private GameObject desGo;
        public int langTextId
        {
            set { this._langTextId = value; }
            get { return _langTextId; }
        }
        public bool frameTransparent
        {
            get { return _frameTransparent; }
            set { this._frameTransparent = value; }
        }
        public bool mClickToDeactive
        {
            set { this._clickToDeactive = value; }
            get { return _clickToDeactive; }
        }

        public override void Enter()
        {
            base.Enter();

            // The chosen popup gets its text and click flag before it is shown, so it opens with
            // the right content.
            if (!right)
            {
                AssistantPopUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eAssistantPopUp) as AssistantPopUpFrame;
                frame.SetText(langTextId);
                frame.mClickToDeactive = mClickToDeactive;
                if (!show_mode) GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eAssistantPopUp);
                else GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eAssistantPopUp, true);
            }
            else
            {
                AssistantPopUpRightFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eAssistantPopUpRight) as AssistantPopUpRightFrame;
                frame.SetText(langTextId);
                frame.mClickToDeactive = mClickToDeactive;
                if (!show_mode) GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eAssistantPopUpRight);
                else GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eAssistantPopUpRight, true);
            }

            //创建示例指示环
            Legion legionA = StageBattle.GetInstance().GetLegionById(EPlayerSide.ePlayerA, hero_index);
            // The y value is fixed rather than read from the flag, and the enemy ring uses the
            // same value, so both rings and both arrow anchors sit at one height.
            float x = legionA.GetFlagGameObject().transform.localPosition.x;
            float z = legionA.GetFlagGameObject().transform.localPosition.z;
            Vector3 newpos = new Vector3(x, 9.987639f, z);

            hero = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/RingSelected.prefab", newpos);
            // Setting the parent after creation keeps the ring where it was placed and makes it
            // follow the flag from then on; the scale widens it on x and z only.
            hero.transform.parent = legionA.GetFlagGameObject().transform;
            hero.transform.localScale = new Vector3(2.8f, 1f, 2.8f);

            Animation anim_hero = hero.GetComponentInChildren(typeof(Animation)) as Animation;
            // The RingZoom state is set to loop before Play, so it repeats instead of stopping
            // after one run.
            AnimationState _animState = anim_hero["RingZoom"];
            _animState.wrapMode = WrapMode.Loop;

            anim_hero.Play();

            Legion legionB = StageBattle.GetInstance().GetLegionById(EPlayerSide.ePlayerB, enemy_index);
            target_x = legionB.GetFlagGameObject().transform.localPosition.x;
            target_z = legionB.GetFlagGameObject().transform.localPosition.z;
            Vector3 newenemypos = new Vector3(target_x, 9.987639f, target_z);

            enemy = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/RingSelected.prefab", newenemypos);
            enemy.transform.parent = legionB.GetFlagGameObject().transform;
            enemy.transform.localScale = new Vector3(2.8f, 1f, 2.8f);

            Animation anim_enemy = enemy.GetComponentInChildren(typeof(Animation)) as Animation;
            AnimationState _animStateenemy = anim_enemy["RingZoom"];
            _animStateenemy.wrapMode = WrapMode.Loop;
            anim_enemy.Play();

            srcGo = new GameObject();
            desGo = new GameObject();
            srcGo.transform.position = newpos;
            desGo.transform.position = newenemypos;
            // The hand prefab is loaded synchronously and cloned; the clone carries the
            // EffectArrow that moves it and is also handed to the arrow as its sprite.
            effhandspr = IResFact.Inst().LoadAssetImmediately("Effect/FX_guideHand.prefab", true);
            go = UnityEngine.Object.Instantiate(effhandspr.Asset) as GameObject; //加载资源并实例化成游戏物体
            effectArrow = go.GetComponent<EffectArrow>();
            effectArrow.SetMoveType(ECalculateType.eStraightLine);
            effectArrow.srcGo = srcGo;
            effectArrow.desGo = desGo;
            effectArrow.sprite = go;
            // Each offset is a 20-unit vector from the ring toward the camera; a camera at (0, 50,
            // 0) and a ring at (0, 10, 0) give (0, 20, 0).
            effectArrow.srcOffset = (Camera.mainCamera.transform.position - newpos).normalized * (20);
            effectArrow.desOffset = (Camera.mainCamera.transform.position - newenemypos).normalized * (20);
            effectArrow.useUnityTime = true;
            // The first flight starts here; the timer below calls BeginFlyHand after 1000, and its
            // id is kept so Exit can remove it.
            effectArrow.BeginFlyArrow();
            //设置箭头显示1S后开始闪烁动画
            TimerFactory.GetInstance().CreateAndStart(1000, BeginFlyHand, out tempTimerId, true, true, true);
            // Registered last, so OnEventCB can only run once target_x and target_z hold the enemy
            // position.
            IEventFactory.GetInstance().RegisterEvent((int)_desEventId, OnEventCB);
        }

        /// <summary>
        /// Destroys each object Enter created and removes the event handler and the timer, so
        /// neither can call back into this step afterwards.
        /// </summary>
        public override void Exit()
        {
            if (hero != null)
            {
                GameObject.Destroy(hero);
                hero = null;
            }
            if (enemy != null)
            {
                GameObject.Destroy(enemy);
                enemy = null;
            }
            // With click-to-deactivate on, the popup frame received that flag in Enter and is left
            // for the frame to close; otherwise the step closes the matching left or right popup
            // here.
            if (false == _clickToDeactive)
            {
                if (!right) GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eAssistantPopUp, true);
                else GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eAssistantPopUpRight, true);
            }

            IEventFactory.GetInstance().UnregisterEvent((int)_desEventId, OnEventCB);

            TimerFactory.GetInstance().Remove(tempTimerId);
            // Clearing effectArrow makes a BeginFlyHand call that still arrives return without
            // touching the destroyed hand.
            effectArrow = null;
            GameObject.Destroy(hero);
            GameObject.Destroy(enemy);
            GameObject.Destroy(go);
            GameObject.Destroy(srcGo);
            GameObject.Destroy(desGo);
            base.Exit();
        }

        /// <summary>
        /// Timer callback: reactivates the hand object with all its children and starts its flight
        /// again.
        /// </summary>
        public void BeginFlyHand()
        {
            //方便暂停死掉的情况。
            if (null == effectArrow)
                return;

            effectArrow.gameObject.SetActiveRecursively(true);
            effectArrow.BeginFlyArrow();
        }

        /// <summary>
        /// Handles eNewbieMove2Target events; the data is cast directly, so any other data type
        /// raises InvalidCastException. The step ends only when LegionInCenter accepts the reported
        /// x and z against the enemy position stored in Enter, and otherwise keeps waiting.
        /// </summary>
        private void OnEventCB(EventDataBase data)
        {
            Event_NewbieMove2Target retObj = ((Event_NewbieMove2Target)data);
            if (StepCommon.LegionInCenter(retObj.x, retObj.z, target_x, target_z))
            {
                Exit();
            }
        }
    }

    /// <summary>
    /// Same rings, hand and completion check as Step_ShowAssistantNMoveToEnemy, but without the
    /// assistant popup, so Exit has no frame to close.
    /// </summary>
    public class Step_MoveHeroToEnemy : Step
    {
        public int hero_index = 1;
        public int enemy_index = 1;

        public Vector3 iconOffset = Vector3.zero;

        /// <summary>
        /// Enemy flag position from Enter; it is the goal OnEventCB checks against.
        /// </summary>
        private float target_x;
        private float target_z;

        private GameObject hero;
        private GameObject enemy;

        private EEventID _desEventId = EEventID.eNewbieMove2Target;

        /// <summary>
        /// Timer id kept so Exit can remove the BeginFlyHand timer; -1 until Enter runs.
        /// </summary>
        private int tempTimerId = -1;

        private EffectArrow effectArrow;
        private
            AssetRef effhandspr;
        private GameObject go;

        /// <summary>
        /// Fixed anchors for the arrow's two ends, created in Enter and destroyed in Exit.
        /// </summary>
        private GameObject srcGo;
        private GameObject desGo;


        public override void Enter()
        {
            base.Enter();

            //创建示例指示环
            Legion legionA = StageBattle.GetInstance().GetLegionById(EPlayerSide.ePlayerA, hero_index);
            float x = legionA.GetFlagGameObject().transform.localPosition.x;
            float z = legionA.GetFlagGameObject().transform.localPosition.z;
            Vector3 newpos = new Vector3(x, 9.987639f, z);

            hero = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/RingSelected.prefab", newpos);
            hero.transform.parent = legionA.GetFlagGameObject().transform;
            hero.transform.localScale = new Vector3(2.8f, 1f, 2.8f);

            Animation anim_hero = hero.GetComponentInChildren(typeof(Animation)) as Animation;
            AnimationState _animState = anim_hero["RingZoom"];
            _animState.wrapMode = WrapMode.Loop;

            anim_hero.Play();

            Legion legionB = StageBattle.GetInstance().GetLegionById(EPlayerSide.ePlayerB, enemy_index);
            target_x = legionB.GetFlagGameObject().transform.localPosition.x;
            target_z = legionB.GetFlagGameObject().transform.localPosition.z;
            Vector3 newenemypos = new Vector3(target_x, 9.987639f, target_z);

            enemy = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/RingSelected.prefab", newenemypos);
            enemy.transform.parent = legionB.GetFlagGameObject().transform;
            enemy.transform.localScale = new Vector3(2.8f, 1f, 2.8f);

            Animation anim_enemy = enemy.GetComponentInChildren(typeof(Animation)) as Animation;
            AnimationState _animStateenemy = anim_enemy["RingZoom"];
            _animStateenemy.wrapMode = WrapMode.Loop;
            anim_enemy.Play();

            srcGo = new GameObject();
            desGo = new GameObject();
            srcGo.transform.position = newpos;
            desGo.transform.position = newenemypos;
            effhandspr = IResFact.Inst().LoadAssetImmediately("Effect/FX_guideHand.prefab", true);
            go = UnityEngine.Object.Instantiate(effhandspr.Asset) as GameObject; //加载资源并实例化成游戏物体
            effectArrow = go.GetComponent<EffectArrow>();
            effectArrow.SetMoveType(ECalculateType.eStraightLine);
            effectArrow.srcGo = srcGo;
            effectArrow.desGo = desGo;
            effectArrow.sprite = go;
            effectArrow.srcOffset = (Camera.mainCamera.transform.position - newpos).normalized * (20);
            effectArrow.desOffset = (Camera.mainCamera.transform.position - newenemypos).normalized * (20);
            effectArrow.useUnityTime = true;
            effectArrow.BeginFlyArrow();
            //设置箭头显示1S后开始闪烁动画
            TimerFactory.GetInstance().CreateAndStart(1000, BeginFlyHand, out tempTimerId, true, true, true);
            // Hooked last, after target_x and target_z are set.
            IEventFactory.GetInstance().RegisterEvent((int)_desEventId, OnEventCB);
        }

        public override void Exit()
        {
            if (hero != null)
            {
                GameObject.Destroy(hero);
                hero = null;
            }
            if (enemy != null)
            {
                GameObject.Destroy(enemy);
                enemy = null;
            }
            IEventFactory.GetInstance().UnregisterEvent((int)_desEventId, OnEventCB);

            TimerFactory.GetInstance().Remove(tempTimerId);
            // Clearing effectArrow turns any later BeginFlyHand call into a no-op.
            effectArrow = null;
            GameObject.Destroy(hero);
            GameObject.Destroy(enemy);
            GameObject.Destroy(go);
            GameObject.Destroy(srcGo);
            GameObject.Destroy(desGo);
            base.Exit();
        }

        public void BeginFlyHand()
        {
            //方便暂停死掉的情况。
            if (null == effectArrow)
                return;

            effectArrow.gameObject.SetActiveRecursively(true);
            effectArrow.BeginFlyArrow();
        }

        /// <summary>
        /// Ends the step once the reported position counts as centred on the enemy position from
        /// Enter; other events leave it running.
        /// </summary>
        private void OnEventCB(EventDataBase data)
        {
            Event_NewbieMove2Target retObj = ((Event_NewbieMove2Target)data);
            if (StepCommon.LegionInCenter(retObj.x, retObj.z, target_x, target_z))
            {
                Exit();
            }
        }
    }

}
