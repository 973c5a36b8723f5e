/*
 * Keeps one lazily created manager that caches guides by id, building each on first request from a
 * switch over ENewbieGuideTask. Starting a guide stops the running one, makes the new one current
 * and registers two callbacks on its step manager before playing it. The finished callback moves
 * on to the next id that has a guide. The goto callback restarts at a given group and step of
 * another guide. Init stops the running guide, drops the cache and resets the collider state, so
 * later requests rebuild their guides from scratch.
 */
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Owns the tutorial guides and runs one at a time. A guide that ends goes on into the next
    /// guide by id; a step that jumps into another guide switches to it. Also keeps the collider
    /// state that NewbieGuideMonoHandler reads when a guarded collider wakes up.
    /// </summary>
    public class NewbieGuideStepMgr
    {
        /// <summary>
        /// Created by the first GetInstance call and kept from then on.
        /// </summary>
        private static NewbieGuideStepMgr instance = null;

        /// <summary>
        /// Guides built so far, by id; an id for which CreateGuide gives null is never stored, so
        /// it is tried again on every request.
        /// </summary>
        private Dictionary<int, GuideBase> guides = new Dictionary<int, GuideBase>();
        /// <summary>
        /// The running guide, or null when none runs; IsGuideEnd and OnGuideFinished read it.
        /// </summary>
        private GuideBase curGuide = null;

        private bool colliderDefaultState = true;
        private ENewbieColliderID specColliderId = ENewbieColliderID.eNone;

        private NewbieGuideStepMgr()
        {
        }

        public static NewbieGuideStepMgr GetInstance()
        {
            if (null == instance)
            {
                instance = new NewbieGuideStepMgr();
            }
            return instance;
        }

        /// <summary>
        /// Stop runs before Clear so that every running step of the dropped guide is exited first;
        /// steps such as Step_FrameOpenListener unregister their event handlers in Exit.
        /// </summary>
        public void Init()
        {
            if (null != curGuide)
            {
                curGuide.stepMgr.Stop();
                curGuide = null;
            }
            guides.Clear();
            colliderDefaultState = true;
            specColliderId = ENewbieColliderID.eNone;
        }

        /// <summary>
        /// A group index of -1 makes the private overload call Play, so the guide runs from its
        /// first steps.
        /// </summary>
        public void StartGuide(int guideId)
        {
            StartGuide(guideId, -1, -1);
        }

        /// <summary>
        /// Looks in the cache first; on a miss it builds the guide once and caches it.
        /// </summary>
        public GuideBase GetGuide(int guideId)
        {
            GuideBase guide = null;
            if (guides.TryGetValue(guideId, out guide))
            {
                return guide;
            }
            // The int id is cast to the task enum; an id with no case in CreateGuide gives null.
            guide = CreateGuide((ENewbieGuideTask)guideId);
            if (null != guide)
            {
                guides.Add(guideId, guide);
            }
            return guide;
        }

        /// <summary>
        /// Also true before any guide has started and after the last guide has finished.
        /// </summary>
        public bool IsGuideEnd()
        {
            return null == curGuide;
        }

        public void SetColliderDefautState(bool state, ENewbieColliderID id)
        {
            colliderDefaultState = state;
        }

        public bool GetColliderDefaultState()
        {
            return colliderDefaultState;
        }

        public void SetSpecColliderId(ENewbieColliderID id)
        {
            specColliderId = id;
        }

        public ENewbieColliderID GetSpecColliderId()
        {
            return specColliderId;
        }

        /// <summary>
        /// A negative group index starts the guide from its beginning.
        /// </summary>
        private void StartGuide(int guideId, int grpIdx, int stepIdx)
        {
            // The current guide is stopped and forgotten before the new one is looked up, so two
            // guides never run at once.
            if (null != curGuide)
            {
                curGuide.stepMgr.Stop();
                curGuide = null;
            }

            GuideBase guide = GetGuide(guideId);
            if (null == guide)
            {
                Logger.LogError("NewbieGuideStepMgr: no guide " + guideId);
                // An id with no guide (7, 10) goes on as a finished guide does: into the next one.
                if (guideId < (int)ENewbieGuideTask.eMax)
                {
                    // Goes through the public overload, so the next guide starts from its
                    // beginning; a run of ids without guides recurses once per id.
                    StartGuide(guideId + 1);
                }
                return;
            }

            Logger.LogMsg("NewbieGuideStepMgr StartGuide " + guideId);
            // curGuide is set and both callbacks are registered before Play or GotoStep. A guide
            // with no groups finishes inside that call, and OnGuideFinished then reads
            // curGuide.guideId to find the next id.
            curGuide = guide;
            guide.stepMgr.RegisterStepFinishedCB(OnGuideFinished);
            guide.stepMgr.RegisterStepGotoCB(OnStepGoto);
            // Set only on the goto path: for example, a goto to group 1, step 2 enters group 1 at
            // step 2 and the later groups at their first steps.
            if (0 <= grpIdx)
            {
                guide.stepMgr.GotoStep(grpIdx, stepIdx);
            }
            else
            {
                guide.stepMgr.Play();
            }
        }

        private void OnGuideFinished()
        {
            // With no current guide the search starts from id 1.
            int lastId = (null == curGuide) ? 0 : curGuide.guideId;
            curGuide = null;
            // Scans upward for the first id that has a guide: if 6 finishes and 7 has none, 8
            // starts. When nothing is found before eMax, curGuide stays null and the tutorial
            // counts as ended.
            for (int id = lastId + 1; id < (int)ENewbieGuideTask.eMax; id++)
            {
                if (null != GetGuide(id))
                {
                    StartGuide(id);
                    return;
                }
            }
        }

        /// <summary>
        /// StepMgrImpl calls this only for a guide other than its own, after it has already stopped
        /// itself.
        /// </summary>
        private void OnStepGoto(int guideIdx, int grpIdx, int stepIdx)
        {
            StartGuide(guideIdx, grpIdx, stepIdx);
        }

        /// <summary>
        /// Each call builds a new guide, whose constructor fills its steps; GetGuide keeps the
        /// result so this runs once per id.
        /// </summary>
        private GuideBase CreateGuide(ENewbieGuideTask task)
        {
            switch (task)
            {
                case ENewbieGuideTask.eBeginCartoon: return new Guide_BeginCartoon();
                case ENewbieGuideTask.eBattleShow: return new Guide_BattleShow();
                case ENewbieGuideTask.eGetHero1: return new Guide_GetHero1();
                case ENewbieGuideTask.eFreeGacha: return new Guide_FreeGacha();
                case ENewbieGuideTask.eShowTaskFirst: return new Guide_ShowTaskFirst();
                case ENewbieGuideTask.eForceGoHome1: return new Guide_ForceGoHome1();
                case ENewbieGuideTask.eCallHero: return new Guide_CallHero();
                case ENewbieGuideTask.eForceGoHome2: return new Guide_ForceGoHome2();
                case ENewbieGuideTask.eDiamondGacha: return new Guide_DiamondGacha();
                case ENewbieGuideTask.eFight0: return new Guide_Fight0();
                case ENewbieGuideTask.eArray1: return new Guide_Array1();
                case ENewbieGuideTask.eArray2: return new Guide_Array2();
                case ENewbieGuideTask.eArray3: return new Guide_Array3();
                case ENewbieGuideTask.eGetHero3: return new Guide_GetHero3();
                case ENewbieGuideTask.eFight2: return new Guide_FightTwo();
                case ENewbieGuideTask.eHeroLevelup: return new Guide_HeroLevelup();
                case ENewbieGuideTask.eAdvanceHero: return new Guide_AdvanceHero();
                case ENewbieGuideTask.eFight3: return new Guide_FightThree();
                case ENewbieGuideTask.eAddSoldier: return new Guide_AddSoldier();
                case ENewbieGuideTask.eHeroAddStar: return new Guide_HeroAddStar();
                case ENewbieGuideTask.eFight4: return new Guide_FightFour();
                case ENewbieGuideTask.eFight5: return new Guide_FightFive();
                case ENewbieGuideTask.ePrepareBattleInMap: return new Guide_PrepareBattleInMap();
                case ENewbieGuideTask.eFight6: return new Guide_FightSix();
                case ENewbieGuideTask.eFight7: return new Guide_FightSeven();
                case ENewbieGuideTask.eReinforceEquipment: return new Guide_ReinforceEquipment();
                case ENewbieGuideTask.eFaithGacha: return new Guide_FaithGacha();
                case ENewbieGuideTask.eArena: return new Guide_Arena();
                case ENewbieGuideTask.eResMine: return new Guide_ResMine();
                case ENewbieGuideTask.eEliteLevel: return new Guide_Elite();
                case ENewbieGuideTask.eGetHero2: return new Guide_GetHero2();
                case ENewbieGuideTask.eFight1: return new Guide_FightOne();
                default: return null;
            }
        }
    }
}
