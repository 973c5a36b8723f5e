/*
 * Defines the steps of a newbie guide, each run through Enter and Exit. Some steps do a single UI
 * or scene change inside Enter and call Exit at once. Others register an event handler or a timer
 * in Enter and call Exit once a condition holds, and their Exit unregisters what Enter registered.
 * The two move steps put pulsing rings at a legion's flag and at a target point, fly a hand effect
 * between them, and destroy all of it on Exit. Step_Goto and Step_ABTestThenGoto redirect the
 * guide through ChangeToStep, using guide, group and step indexes.
 */
using UnityEngine;
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Base.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Stage;
using Event = Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Scene;
using Welvavex.Base.MLan;
using Welvavex.Base.Res;
using Welvavex.Base.Time;
using Welvavex.Logic.Role;
using System.Collections.Generic;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Shows an assistant pop-up with localized text, then marks a move from a player-A legion to a
    /// ground point with two rings and a flying hand. The step finishes when a move event reports
    /// the legion centred on the target.
    /// </summary>
    public class Step_ShowAssistantNMoveToDesPos : Step
    {
        private bool _frameTransparent = true;
    
        /// <summary>
        /// Picks the pop-up: false uses eAssistantPopFrame and true uses eAssistantPopRightFrame.
        /// Exit reads this flag again to deactivate the frame, so it must not change between Enter
        /// and Exit.
        /// </summary>
        public bool             right = false;
        /// <summary>
        /// When true, the pop-up is opened with ShowModal instead of Active.
        /// </summary>
        public bool             show_mode = false;
        private int             _langTextId = 0;
        /// <summary>
        /// Copied onto the pop-up frame in Enter. When true, Exit leaves the pop-up open instead of
        /// deactivating it.
        /// </summary>
        private bool _clickToDeactive = false;


        public int              langTextId { get { return _langTextId; }  set { _langTextId = value; }}
        public bool frameTransparent { get { return _frameTransparent; } set { _frameTransparent = value; } }

        private bool lastUIInput = false;

        public bool mClickToDeactive { get { return _clickToDeactive; } set { _clickToDeactive = value; } }

        /// <summary>
        /// Legion id on the ePlayerA side. Its flag object is where the start ring and the hand's
        /// start point are placed.
        /// </summary>
        public int hero_index;
        /// <summary>
        /// target_x and target_z give the destination on the ground. They place the target ring and
        /// are also compared with the event coordinates in OnEventCB.
        /// </summary>
        public float target_x;
        public float target_z;

        private GameObject hero;
        private GameObject target;

        public Vector3 iconOffset = Vector3.zero;
        EEventID _desEventId = EEventID.eNewbieMove2Target;

        private GameObject srcGo;
        private GameObject desGo;

        private EffectArrow effectArrow = null;
        private GameObject go;

        /// <summary>
        /// Filled by the out parameter of CreateAndStart in Enter, so Exit can remove that timer.
        /// </summary>
        int tempTimerId = -1;

        private AssetRef effhandspr = null;

        /// <summary>
        /// Order of work: open the pop-up, place and animate both rings, listen for the move event,
        /// build the hand arrow, and start the timer that replays the hand's flight.
        /// </summary>
        public override void Enter()
        {
            base.Enter();
            if (!right)
            {
                AssistantPopUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eAssistantPopFrame) as AssistantPopUpFrame;
                frame.SetText(langTextId);
                frame.mClickToDeactive = mClickToDeactive;
                if (!show_mode)
                {
                    GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eAssistantPopFrame);
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().ShowModal(((int)GUIFrameID.eAssistantPopFrame));
                }
            }
            else
            {
                AssistantPopUpRightFrame f = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eAssistantPopRightFrame) as AssistantPopUpRightFrame;
                f.SetText(langTextId);
                f.mClickToDeactive = mClickToDeactive;
                if (!show_mode)
                {
                    GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eAssistantPopRightFrame);
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().ShowModal(((int)GUIFrameID.eAssistantPopRightFrame));
                }
            }
            // Looks up the legion by side and hero_index; its flag transform supplies the start
            // coordinates.
            Legion legion = StageBattle.GetInstance().GetLegionById(EPlayerSide.ePlayerA, hero_index);
            
            float hero_x = legion.GetFlagGameObject().transform.localPosition.x;
            float hero_z = legion.GetFlagGameObject().transform.localPosition.z;

            // Both rings use this same fixed y, whatever height the flag itself has.
            Vector3 hero_position = new Vector3(hero_x, 9.987639f, hero_z);

            hero = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/RingSelected.prefab", hero_position, 0);
            // Parenting the start ring to the flag makes the ring follow the legion as it moves.
            // Unity keeps the world position when the parent is set.
            hero.transform.parent = legion.GetFlagGameObject().transform;
            // Widens the ring 2.8 times on x and z and leaves its height unchanged.
            hero.transform.localScale = new Vector3(2.8f, 1, 2.8f);
            Animation ani = (Animation)hero.GetComponentInChildren(typeof(Animation));
            // The "RingZoom" clip is set to Loop, so the ring keeps pulsing until Exit destroys
            // it.
            AnimationState state = ani["RingZoom"];
            state.wrapMode = WrapMode.Loop;
            ani.Play();

            Vector3 target_position = new Vector3(target_x, 9.987639f, target_z);

            target = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/RingSelected.prefab", target_position, 0);
            target.transform.localScale = new Vector3(2.8f, 1, 2.8f);
            Animation ani1 = (Animation)target.GetComponentInChildren(typeof(Animation));
            AnimationState state1 = ani1["RingZoom"];
            state1.wrapMode = WrapMode.Loop;
            ani1.Play();

            // From here on, every eNewbieMove2Target event goes to OnEventCB, which ends the step
            // once the legion reaches the target.
            IEventFactory.GetInstance().RegisterEvent((int)_desEventId, OnEventCB);

            // EffectArrow takes GameObjects as endpoints, so these empty anchors hold the two
            // positions. They are fixed at their Enter-time positions, so the hand's start point
            // does not follow the legion, unlike the parented ring.
            srcGo = new GameObject();
            desGo = new GameObject();

            srcGo.transform.position = hero_position;
            desGo.transform.position = target_position;

            // Loads the hand prefab synchronously, so it can be instantiated on the next line.
            effhandspr = IResFact.Inst().LoadAssetImmediately(
               "Effect/FX_guideHand.prefab", true);
            go = GameObject.Instantiate(effhandspr.Asset) as GameObject;
            effectArrow = go.GetComponent<EffectArrow>();
            effectArrow.SetMoveType(ECalculateType.eStraightLine);
            effectArrow.srcGo = srcGo;
            effectArrow.desGo = desGo;
            // The arrow moves its own root object as the sprite.
            effectArrow.sprite = go;
            effectArrow.useUnityTime = true;
            // Each offset is the unit direction from the ground point toward the camera, times 20.
            // This moves each endpoint 20 units toward the camera. Example: a camera straight
            // above the hero point gives srcOffset (0, 20, 0).
            effectArrow.srcOffset = ((Camera.mainCamera.transform.position - hero_position).normalized) * 20.0f;
            effectArrow.desOffset = ((Camera.mainCamera.transform.position - target_position).normalized) * 20.0f;
            effectArrow.BeginFlyArrow();

            // Starts a timer with period 1000 that calls BeginFlyHand, which restarts the hand's
            // flight.
            TimerFactory.GetInstance().CreateAndStart(1000, BeginFlyHand, out tempTimerId, true, true, true);
        }

        /// <summary>
        /// Tears down what Enter built: the rings, the pop-up unless mClickToDeactive is set, the
        /// event handler, the timer, and every spawned object.
        /// </summary>
        public override void Exit()
        {
            if (hero != null)
            {
                GameObject.Destroy(hero);
                hero = null;
            }

            if (target != null)
            {
                GameObject.Destroy(target);
                target = null;
            }

            // With click-to-deactivate on, the pop-up stays open after this step ends.
            if (!_clickToDeactive)
            {
                if (!right)
                {
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eAssistantPopFrame);
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eAssistantPopRightFrame);
                }
                
            }

            // The handler and the timer are removed before the objects are destroyed, so no
            // callback touches the hand or the anchors after they are gone.
            IEventFactory.GetInstance().UnregisterEvent((int)_desEventId, OnEventCB);
            TimerFactory.GetInstance().Remove(tempTimerId);
            // With effectArrow null, BeginFlyHand returns at once if its timer still fires.
            effectArrow = null;
            GameObject.Destroy(hero);
            GameObject.Destroy(target);
            GameObject.Destroy(go);
            GameObject.Destroy(srcGo);
            GameObject.Destroy(desGo);
            
            base.Exit();

        }

        /// <summary>
        /// Reactivates the whole hand hierarchy and starts its flight again from the source anchor.
        /// </summary>
        public void BeginFlyHand()
        {
            if (null == effectArrow)
            {
                return;
            }
            effectArrow.gameObject.SetActiveRecursively(true);
            effectArrow.BeginFlyArrow();
        }

        /// <summary>
        /// The event data is cast to Event_NewbieMove2Target. StepCommon.LegionInCenter compares
        /// the event's x and z with the target, and a match ends the step.
        /// </summary>
        void OnEventCB(Event.EventDataBase data)
        {
            Event_NewbieMove2Target eData = (Event_NewbieMove2Target)data;
            if (StepCommon.LegionInCenter(eData.x, eData.z, target_x, target_z))
            {
                Exit();
            }
        }

    }

    /// <summary>
    /// Does the same ring and hand guidance as Step_ShowAssistantNMoveToDesPos but shows no pop-up.
    /// It finishes when a move event puts the legion on target_x and target_z.
    /// </summary>
    public class Step_MoveHeroToDesPos : Step
    {
        public int hero_index;
        public float target_x;
        public float target_z;
        
        private GameObject hero;
        private GameObject target;
        
        public Vector3 iconOffset = Vector3.zero;
        EEventID _desEventId = EEventID.eNewbieMove2Target;

        private EffectArrow effectArrow = null;

        private AssetRef effhandspr = null;

        private GameObject go;

        private GameObject srcGo;
        private GameObject desGo;
        int tempTimerId = -1;

        public override void Enter()
        {
            base.Enter();
            // The legion comes from the ePlayerA side by hero_index; its flag gives the start
            // point and the parent of the start ring.
            Legion legion = StageBattle.GetInstance().GetLegionById(EPlayerSide.ePlayerA, hero_index);

            float hero_x = legion.GetFlagGameObject().transform.localPosition.x;
            float hero_z = legion.GetFlagGameObject().transform.localPosition.z;

            Vector3 hero_position = new Vector3(hero_x, 9.987639f, hero_z);

            hero = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/RingSelected.prefab", hero_position, 0);
            hero.transform.parent = legion.GetFlagGameObject().transform;
            hero.transform.localScale = new Vector3(2.8f, 1, 2.8f);
            Animation ani = (Animation)hero.GetComponentInChildren(typeof(Animation));
            AnimationState state = ani["RingZoom"];
            state.wrapMode = WrapMode.Loop;
            ani.Play();

            Vector3 target_position = new Vector3(target_x, 9.987639f, target_z);

            target = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/RingSelected.prefab", target_position, 0);
            target.transform.localScale = new Vector3(2.8f, 1, 2.8f);
            Animation ani1 = (Animation)target.GetComponentInChildren(typeof(Animation));
            AnimationState state1 = ani1["RingZoom"];
            state1.wrapMode = WrapMode.Loop;
            ani1.Play();

            // Registered before the hand is built. Any eNewbieMove2Target event is then checked
            // against the target in OnEventCB.
            IEventFactory.GetInstance().RegisterEvent((int)_desEventId, OnEventCB);


            srcGo = new GameObject();
            desGo = new GameObject();

            srcGo.transform.position = hero_position;
            desGo.transform.position = target_position;

            effhandspr = IResFact.Inst().LoadAssetImmediately(
               "Effect/FX_guideHand.prefab", true);
            go = GameObject.Instantiate(effhandspr.Asset) as GameObject;
            effectArrow = go.GetComponent<EffectArrow>();
            effectArrow.SetMoveType(ECalculateType.eStraightLine);
            effectArrow.srcGo = srcGo;
            effectArrow.desGo = desGo;
            effectArrow.sprite = go;
            effectArrow.useUnityTime = true;
            // Moves each endpoint 20 units toward the main camera, along the direction from that
            // ground point to the camera.
            effectArrow.srcOffset = ((Camera.mainCamera.transform.position - hero_position).normalized) * 20.0f;
            effectArrow.desOffset = ((Camera.mainCamera.transform.position - target_position).normalized) * 20.0f;
            effectArrow.BeginFlyArrow();

            // The hand's flight is restarted through BeginFlyHand each time this timer fires; Exit
            // removes the timer by tempTimerId.
            TimerFactory.GetInstance().CreateAndStart(1000, BeginFlyHand, out tempTimerId, true, true, true);
        }

        public override void Exit()
        {
            if (hero != null)
            {
                GameObject.Destroy(hero);
                hero = null;
            }

            if (target != null)
            {
                GameObject.Destroy(target);
                target = null;
            }

            // The handler and the timer are removed before the objects are destroyed, so no late
            // callback uses them.
            IEventFactory.GetInstance().UnregisterEvent((int)_desEventId, OnEventCB);
            TimerFactory.GetInstance().Remove(tempTimerId);
            effectArrow=null;
            GameObject.Destroy(hero);
            GameObject.Destroy(target);
            GameObject.Destroy(go);
            GameObject.Destroy(srcGo);
            GameObject.Destroy(desGo);

            base.Exit();
        }
        /// <summary>
        /// Does nothing after Exit, because Exit sets effectArrow to null.
        /// </summary>
        public void BeginFlyHand()
        {
            if (null == effectArrow)
            {
                return;
            }
            effectArrow.gameObject.SetActiveRecursively(true);
            effectArrow.BeginFlyArrow();
        }

        /// <summary>
        /// Ends the step once StepCommon.LegionInCenter accepts the reported position as being on
        /// the target.
        /// </summary>
        void OnEventCB(Event.EventDataBase data)
        {
            Event_NewbieMove2Target eData = (Event_NewbieMove2Target)data;
            if (StepCommon.LegionInCenter(eData.x, eData.z, target_x, target_z))
            {
                 Exit();
            }
        }

    }
    
    /// <summary>
    /// Moves from the login stage to the home stage if the game is currently on the login stage.
    /// The step ends inside Enter in every case.
    /// </summary>
    public class Step_Login2Home : Step
    {
        public Void_Void OnEvent;

        public override void Enter()
        {
            base.Enter();
            if (StageMgr.GetInstance().getCurrentType() == EStageType.eStageLogin)
            {
                StageLogin.GetInstance().NextStage(EStageType.eStageHome);

                // OnEvent runs only when the stage switch happened, and only if a callback is
                // assigned.
                if (OnEvent != null)
                {
                    OnEvent();
                }
            }
            
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }

    /// <summary>
    /// Waits for the configured event until onReceiveEvent accepts one. It ends at once if
    /// StepCommon.GetGuideIDByLevel returns true or if desEventId is not a real id.
    /// </summary>
    public class Step_LevelUp : Step
    {
        public Event.Bool_EventDataBase onReceiveEvent;

        private EEventID _desEventId;

        public EEventID desEventId { get { return _desEventId; } set { _desEventId = value; } }

        public override void Enter()
        {
            base.Enter();
            
            if (StepCommon.GetGuideIDByLevel())
            {
                Exit();
                return;
            }

            // Only ids strictly between eBegin and eMax are accepted; eBegin and eMax themselves
            // end the step at once.
            if (_desEventId <= EEventID.eBegin || _desEventId >= EEventID.eMax)
            {
                Exit();
                return;
            }
            IEventFactory.GetInstance().RegisterEvent((int)desEventId, OnEventCB);
        }

        /// <summary>
        /// Unregisters even on the early-exit paths, where nothing was registered.
        /// </summary>
        public override void Exit()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)desEventId, OnEventCB);
            base.Exit();
        }

        void OnEventCB(Event.EventDataBase data)
        {
            // With no callback, the first matching event ends the step.
            if (onReceiveEvent==null)
            {
                Exit();
                return;
            }

            if (onReceiveEvent(data))
            {
                Exit();
            }
        }
    }

    /// <summary>
    /// Turns the BoxCollider of a named child of a GUI frame on or off, according to b. Any failed
    /// lookup asserts and ends the step, so the guide keeps going.
    /// </summary>
    public class Step_EnableBtn : Step
    {
        public bool b = false;
        public GUIFrameID _frame;
        public string name;

        public override void Enter()
        {
            base.Enter();
            GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)_frame);
            if (frame == null)
            {
                Logger.Assert(false, "error! can not found frameid=" + _frame.ToString());
                Exit();
                return;
            }
            if (frame.GetRoot() == null)
            {
                Logger.Assert(false, "error! frameid=" + _frame.ToString() + " frame.GetRoot == null");
                Exit();
                return;
            }

            Transform go = frame.GetRoot().transform;
            if (null == go)
            {
                Logger.Assert(false, "error! frameid=" + _frame.ToString() + " root not available!");
                Exit();
                return;
            }

            // Transform.Find searches below the frame root, and name may be a slash-separated
            // path.
            go = go.Find(name);

            if (null == go)
            {
                Logger.Assert(false, "error! frameid=" + _frame.ToString() + " can not found go = " + name);
                Exit();
                return;
            }

            // Only the collider's enabled flag changes; the object's visibility is untouched.
            go.gameObject.GetComponent<BoxCollider>().enabled = b;

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }

    /// <summary>
    /// Sets the z of the BoxCollider center on a named child of a GUI frame to 100. On each failed
    /// lookup it asserts and returns early.
    /// </summary>
    public class Step_BoxColliderOut : Step
    {
        public GUIFrameID _frame;
        public string name;

        public override void Enter()
        {
            base.Enter();
            GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)_frame);
            if (frame == null)
            {
                Logger.Assert(false, "error! can not found frameid=" + _frame.ToString());
                return;
            }
            if (frame.GetRoot() == null)
            {
                Logger.Assert(false, "error! frameid=" + _frame.ToString() + " frame.GetRoot == null");
                return;
            }

            Transform go = frame.GetRoot().transform;
            if (null == go)
            {
                Logger.Assert(false, "error! frameid=" + _frame.ToString() + " root not available!");
                return;
            }

            go = go.Find(name);

            if (null == go)
            {
                Logger.Assert(false, "error! frameid=" + _frame.ToString() + " can not found go = " + name);
                return;
            }

            // x and y of the center are kept. Example: a center of (0, 0, 5) becomes (0, 0, 100).
            go.gameObject.GetComponent<BoxCollider>().center = new Vector3(
                go.gameObject.GetComponent<BoxCollider>().center.x,
                go.gameObject.GetComponent<BoxCollider>().center.y,
                100);
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }

    /// <summary>
    /// Finds an object by name and sets its local y to y, keeping its local x and z, then finishes
    /// at once.
    /// </summary>
    public class Step_ChangeGameObjectY : Step
    {
        public string name;
        public float y = 0.0f;

        public override void Enter()
        {
            base.Enter();
            // GameObject.Find only returns active objects.
            GameObject go = GameObject.Find(name);
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, y, go.transform.localPosition.z);
            Exit();
        }

        public override void Exit()
        { 
            base.Exit();
        }
    }

    /// <summary>
    /// Puts the role of the last card id into the first empty slot of the change-form frame, if
    /// there is one.
    /// </summary>
    public class Step_ChangeForm : Step
    {

        int pos;

        public Step_ChangeForm(int p)
        {
            pos = p;
        }

        public override void Enter()
        {
            ChangeFormFrame formFrame = (ChangeFormFrame)(GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeOwnedFormFrame));
            // The constructor's value is replaced here by GetEmptyPos. A result of -1 means no
            // slot is free, and nothing is placed.
            pos = formFrame.GetEmptyPos();
            if (pos != -1)
            {
                formFrame.ChangeLegion(pos, LocalUserData.GetInstance().roleDatasDic[LocalUserData.GetInstance().GetLastCardID()], false);
            }
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }

    /// <summary>
    /// Reports guidId through HomeHandler.GuideEnd and finishes only once an eGuideEnd event
    /// arrives.
    /// </summary>
    public class Step_SyncGuideID : Step
    {
        
        int guidId;

        public Step_SyncGuideID(int aGuidId)
        {
            guidId = aGuidId;
        }

        public override void Enter()
        {
            base.Enter();
            // The handler is registered before the report is sent, so a reply that comes back at
            // once is not missed.
            IEventFactory.GetInstance().RegisterEvent((int) EEventID.eGuideEnd, OnGuideEnd);
            HomeHandler.GuideEnd(guidId);
        }

        /// <summary>
        /// Unregisters itself before Exit, so a later eGuideEnd event does not end the step again.
        /// </summary>
        void OnGuideEnd(Event.EventDataBase data)
        {
            IEventFactory.GetInstance().UnregisterEvent((int)EEventID.eGuideEnd, OnGuideEnd);
            Exit();
        }
    }

    /// <summary>
    /// Same as Step_SyncGuideID, but uses HomeHandler.ParallelGuideEnd and waits for
    /// eParallelGuideEnd.
    /// </summary>
    public class Step_SyncParallelGuideID : Step
    {
        int guidId;

        public Step_SyncParallelGuideID(int aGuidId)
        {
            guidId = aGuidId;
        }

        public override void Enter()
        {
            base.Enter();
            IEventFactory.GetInstance().RegisterEvent((int)EEventID.eParallelGuideEnd, OnGuideEnd);
            HomeHandler.ParallelGuideEnd(guidId);
        }

        void OnGuideEnd(Event.EventDataBase data)
        {
            IEventFactory.GetInstance().UnregisterEvent((int)EEventID.eParallelGuideEnd, OnGuideEnd);
            Exit();
        }
    }

    /// <summary>
    /// Polls conditionCheckCB on a timer with period duration and finishes on the first true
    /// result. A null callback ends the step at once.
    /// </summary>
    public class Step_ConditionListener : Step
    {
        public int duration = 200;
        public Bool_Void conditionCheckCB;

        int timeId = -1;

        public override void Enter()
        {
            if (conditionCheckCB==null)
            {
                Exit();
                return;
            }

            TimerFactory.GetInstance().CreateAndStart(duration, OnTimeCB, out timeId, true, true, false);
        }

        /// <summary>
        /// timeId is reset to -1 after removal, so a second Exit does not remove the timer again.
        /// </summary>
        public override void Exit()
        {
            if (timeId != -1)
            {
                TimerFactory.GetInstance().Remove(timeId);
                timeId = -1;
            }
            base.Exit();
        }

        void OnTimeCB()
        {
            if (conditionCheckCB())
            {
                TimerFactory.GetInstance().Remove(timeId);
                Exit();
            }
        }
    }

    /// <summary>
    /// Enters all inner steps at once, and the first one to finish decides where to go. Its gotoIdx
    /// is the target of ChangeToStep, and the other inner steps are then exited.
    /// </summary>
    public class Step_ABTestThenGoto : Step
    {
        List<Step> inSteps = new List<Step>();
        List<int> gotoIdxes = new List<int>();
        int passedStepIdx = -1;

        public override void Enter()
        {
            base.Enter();

            for (int i=0,imax=inSteps.Count;i<imax;i++)
            {
                Step st = inSteps[i];
                if (st == null)
                    continue;

                // Each inner step reports its finish back through OnInStepExit.
                st.onFinished = OnInStepExit;
                st.Enter();
            }
        }

        public override void Exit()
        {
            for (int i = 0, imax = inSteps.Count; i < imax; i++)
            {
                // The inner step that already finished is skipped. Only the others are exited.
                if (passedStepIdx != i)
                {
                    Step st = inSteps[i];
                    // The callback is cleared first, so exiting a losing step does not run
                    // OnInStepExit again.
                    st.onFinished = null;
                    st.Exit();
                }
            }

            base.Exit();
        }

        /// <summary>
        /// 添加跳转
        /// </summary>
        /// <param name="inStep">if 步骤，可以通过passed判断</param>
        /// <param name="gotoIdx">如果passed，跳转到的stepIdx</param>
        /// <returns>返回Step_Goto该设置的Stepidx，你可以设置进出点的时候，可以直接轻易定位到该Step</returns>
        public int AppendStepIn(Step inStep, int gotoIdx)
        {
            // idx becomes the step's position in both lists, which lets OnInStepExit find the
            // matching goto index. Example: A appended with goto 5 gets idx 0, and B with goto 8
            // gets idx 1. If B finishes first, the guide moves to step 8.
            inStep.idx = inSteps.Count;
            inSteps.Add(inStep);
            gotoIdxes.Add(gotoIdx);

            return inStep.idx;
        }

        void OnInStepExit(Step step)
        {
            // An idx outside gotoIdxes asserts and leaves the step running.
            if (0 > step.idx || step.idx >= gotoIdxes.Count)
            {
                Logger.Assert(false, "error! Step_ABTestThenGoto inStep and gotoIdxes not match!");
                return;
            }
            int gotoIdx = gotoIdxes[step.idx];
            passedStepIdx = step.idx;
            // The jump stays within the current guide and group and changes only the step index.
            ChangeToStep(GetGuideIdx(),GetGroupIdx(),gotoIdx);
            Exit();
        }
    }

    /// <summary>
    /// 跳转指定新手
    /// </summary>
    public class Step_Goto : Step
    {
        /// <summary>
        /// A negative guideIdx or groupIdx means the current guide or group is used in Enter.
        /// </summary>
        public int guideIdx = -1;
        public int groupIdx = -1;
        public int stepIdx = 0;
        public ENewbieGuideTask ignoreGuideId = ENewbieGuideTask.eMax;// 设置该id，则忽略以上3个参数，通过eTask携带的初始Step调整到初始位置

        public Step_Goto()
        {
        }
        public Step_Goto(int aStepIdx)
        {
            guideIdx = -1;
            groupIdx = -1;
            stepIdx = aStepIdx;
            ignoreGuideId = ENewbieGuideTask.eMax;
        }
        public Step_Goto(int aGrpIdx, int aStepIdx)
        {
            guideIdx = -1;
            groupIdx = aGrpIdx;
            stepIdx = aStepIdx;
            ignoreGuideId = ENewbieGuideTask.eMax;
        }
        public Step_Goto(int aGuideIdx,int aGrpIdx,int aStepIdx)
        {
            guideIdx = aGuideIdx;
            groupIdx = aGrpIdx;
            stepIdx = aStepIdx;
            ignoreGuideId = ENewbieGuideTask.eMax;
        }

        /// <summary>
        /// Only ignoreGuideId is set here; guideIdx, groupIdx and stepIdx keep their defaults until
        /// Enter replaces them.
        /// </summary>
        public Step_Goto(ENewbieGuideTask eGuide)
        {
            ignoreGuideId = eGuide;
        }

        public override void Enter()
        {
            base.Enter();


            // When a guide task is given, the guide, group and step all come from that guide's
            // ignore position, overriding the fields.
            if (ignoreGuideId != ENewbieGuideTask.eMax)
            {
                GuideBase gb = NewbieGuideStepMgr.GetInstance().GetGuide((int)ignoreGuideId);
                guideIdx = gb.guideId;
                groupIdx = gb.GetIgnoreGroupIdx();
                stepIdx = gb.GetIgnoreStepIdx();
            }
  

            // Example: Step_Goto(3) keeps guideIdx and groupIdx at -1, so it jumps to step 3 of
            // the current guide and group. Step_Goto(2, 4) jumps to group 2, step 4, in the
            // current guide.
            int gidx = (0 <= guideIdx ? guideIdx : GetGuideIdx());
            int grpidx = (0 <= groupIdx ? groupIdx : GetGroupIdx());
            ChangeToStep(gidx, grpidx, stepIdx);

            Exit();
        }
    }

    /// <summary>
    /// Copies Lock into StageBattle's EnablePlayerPressCb and finishes at once.
    /// </summary>
    public class Step_LockCamera : Step
    {
        private bool _lock = false;

        public bool Lock
        { 
            get 
            {
                return _lock;
            }
            set
            {
                _lock = value;
            }
        }

        public override void Enter()
        {
            base.Enter();
            StageBattle.GetInstance().EnablePlayerPressCb = _lock;
            Exit();
        }
    }

    /// <summary>
    /// Finishes in Enter only when the current stage equals stage. Otherwise Enter returns with the
    /// step still running.
    /// </summary>
    public class Step_IsStage : Step
    {
        private EStageType stage;

        public Step_IsStage(EStageType _stage)
        {
            stage = _stage;
        }

        public EStageType Stage
        {
            get
            {
                return stage;
            }
            set
            {
                stage = value;
            }
        }

        public override void Enter()
        {
            base.Enter();
            if (StageMgr.GetInstance().getCurrentType() == stage)
            {
                Exit();
                return;
            }
        }
    }

    /// <summary>
    /// The inverse of Step_IsStage: it finishes in Enter only when the current stage differs from
    /// stage.
    /// </summary>
    public class Step_IsNotStage : Step
    {
        private EStageType stage;

        public Step_IsNotStage(EStageType _stage)
        {
            stage = _stage;
        }

        public EStageType Stage
        {
            get
            {
                return stage;
            }
            set
            {
                stage = value;
            }
        }

        public override void Enter()
        {
            base.Enter();
            if (StageMgr.GetInstance().getCurrentType() != stage)
            {
                Exit();
                return;
            }
        }
    }


    //===========for game guidence

    public class Step_ShowAnnounce : Step
    {
        /// <summary>
        /// Shows the announcement and finishes right away.
        /// </summary>
        public override void Enter()
        {
            base.Enter();
            AnnounceTools.GetInstance().ShowAnnounce();
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }

    /// <summary>
    /// Shows a message box whose text is looked up by msg_id. The step finishes right after showing
    /// it, so button clicks are handled only by okCb and noCb.
    /// </summary>
    public class Step_ShowMessageBox : Step
    {
        public int msg_id;
        public EMsgBoxType type;
        public MessageBox.OnClickMsgBtnCB okCb;
        public MessageBox.OnClickMsgBtnCB noCb;

        public override void Enter()
        {
            base.Enter();
            MessageBox.Show(MLangMgr.Inst().GetText(msg_id), type, okCb, noCb);
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }

    /// <summary>
    /// Finishes once the player level reaches level_num. It finishes at once if the level is
    /// already there, or else on a matching level-up event.
    /// </summary>
    public class Step_LevelUpNum : Step
    {
        public int level_num;
        EEventID _desEventId = EEventID.ePlayerLevelUp;
        public override void Enter()
        {
            base.Enter();
            int level = LocalUserData.GetInstance().userListData.level;
            if (level_num <= level)
            {
                Exit();
                return;
            }
            IEventFactory.GetInstance().RegisterEvent((int)_desEventId, OnEventCB);
        }

        public override void Exit()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)_desEventId, OnEventCB);
            base.Exit();
        }

        /// <summary>
        /// Example: level_num 10 and current level 8. An event with level 9 is ignored, and level
        /// 10 or higher ends the step.
        /// </summary>
        void OnEventCB(Event.EventDataBase data)
        {
            Event_PlayerLevelUp eData = (Event_PlayerLevelUp)data;
            int destlevel = eData.level;
            if (destlevel >= level_num)
            {
                Exit();
            }
        }
    }
    
    /// <summary>
    /// Finishes once PVE stage stage_id counts as cleared, judged on the normal difficulty.
    /// </summary>
    public class Step_LevelClear : Step
    {
        
        public int stage_id;
        int event_stage_id;
        EEventID _desEventId = EEventID.eLevelClear;
        public override void Enter()
        {
            base.Enter();
            // The difficulty is set to normal first, so GetLatestPveStage reads the normal map.
            IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eNormal);
            event_stage_id = IGameMapFactory.GetInstance().GetLatestPveStage().stageInfoData.id;
            // Example: stage_id 1005 with latest stage 1007 ends the step at once. With latest
            // stage 1005 the step waits for an eLevelClear event.
            if (stage_id < event_stage_id)
            {
                Exit();
                return;
            }
            IEventFactory.GetInstance().RegisterEvent((int)_desEventId, OnEventCB);
        }

        public override void Exit()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)_desEventId, OnEventCB);
            base.Exit();
        }

        void OnEventCB(Event.EventDataBase data)
        {
            Event_LevelClear eData = (Event_LevelClear)data;
            event_stage_id = eData.stageId;
            Debug.LogError("event_stage_id : "+event_stage_id);
            // An event for stage_id or any higher stage ends the step.
            if (event_stage_id >= stage_id)
            {
                Exit();
            }
        }
    }

    /// <summary>
    /// Turns the MeshRenderer of a named object on or off, according to b. If no object is found,
    /// it only finishes the step.
    /// </summary>
    public class Step_EnableMeshRender : Step
    {
        public bool b = false;
        public string go_name = string.Empty;

        public override void Enter()
        {
            base.Enter();
            GameObject go = GameObject.Find(go_name);
            if (go != null)
            {
                go.GetComponent<MeshRenderer>().enabled = b;
            }
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
