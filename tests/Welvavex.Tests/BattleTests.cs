/*
 * Tests for battle-side logic: movement paths, a flying arrow, pausing an animation, legion brain
 * commands, skill targeting, stat calculation, a skill group, heal over time and building legions
 * from a formation. Each test runs in the "InProcess" collection because it uses process-wide
 * singletons: BattleData, LocalUserData, the clock, the timer factory and the legion factory.
 * Tests that read tables call DbTests.StartDb first, and that builds the database only once per
 * process. Tests that create game objects destroy them and then call EngineHost.Step(0f). Tests
 * that write into shared dictionaries or change the clock scale undo it in a finally block, so
 * later tests start from the same state.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Base.Db;
using Welvavex.Base.Time;
using Welvavex.Base.Time.Impl;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Logic.Stage;
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Xunit;

namespace Welvavex.Tests
{
    [Collection("InProcess")]
    public class BattleTests
    {
        /// <summary>
        /// Steps a move calculator over its duration in quarters; the reached position is kept.
        /// </summary>
        static List<Vector3> Fly(CalculateMove move, out Vector3? reached)
        {
            // at stays null if OnReachedEvent never fires, and reached then reports null.
            Vector3? at = null;
            move.OnReachedEvent = p => at = p;
            List<Vector3> path = new List<Vector3>();
            float progress = 0f;
            Vector3 pos = Vector3.zero;
            move.Start();
            // Five steps of a quarter duration each go one step past the end. With duration 2 each
            // step is 0.5, so path[1] is the halfway point and path[4] tests what happens after
            // the flight is over.
            for (int i = 0; i < 5; i++)
            {
                // progress and pos are passed by ref, so each call carries on from the values the
                // previous call left.
                move.Step(move.duration / 4f, ref progress, ref pos);
                path.Add(pos);
            }
            reached = at;
            return path;
        }

        [Fact]
        public void StraightAndParabolicPathsReachTheirTargetOverTheDuration()
        {
            Vector3 from = new Vector3(0f, 10f, 0f), to = new Vector3(30f, 10f, 40f);
            Vector3? reached;

            List<Vector3> line = Fly(new StraightLineMove { srcPos = from, desPos = to, duration = 2f }, out reached);
            // The second sample is the halfway point: (0,10,0) plus half of the offset (30,0,40)
            // gives (15,10,20).
            Assert.Equal(new Vector3(15f, 10f, 20f), line[1]);
            Assert.Equal(to, reached);
            // The fifth sample, a quarter duration past the end, must still be the target, so the
            // path does not run on past it.
            Assert.Equal(to, line[4]);

            // The arch peaks halfway at a quarter of the 50-unit flight above the line.
            List<Vector3> arch = Fly(new ParabolaMove { srcPos = from, desPos = to, duration = 2f }, out reached);
            Assert.Equal(new Vector3(15f, 10f + 12.5f, 20f), arch[1]);
            // The quarter and three-quarter samples sit above the straight line, and the quarter
            // sample sits below the peak.
            Assert.True(arch[0].y > 10f && arch[2].y > 10f && arch[0].y < arch[1].y);
            Assert.Equal(to, reached);
        }

        [Fact]
        public void ArrowFollowsItsMovingTargetAndEndsThere()
        {
            GameObject src = new GameObject("archer"), des = new GameObject("target"), sprite = new GameObject("arrow");
            des.transform.position = new Vector3(30f, 0f, 40f);
            EffectArrow arrow = new GameObject("arrowFx").AddComponent<EffectArrow>();
            arrow.srcGo = src;
            arrow.desGo = des;
            arrow.sprite = sprite;
            arrow.duration = 1f;
            arrow.useUnityTime = true;
            arrow.SetMoveType(ECalculateType.eStraightLine);
            int ended = 0;
            arrow.OnEffectEndEvent = () => ended++;

            // This test expects the sprite to move only when EngineHost.Step advances time.
            arrow.BeginFlyArrow();
            EngineHost.Step(0.5f);
            // At 0.5 s of a 1 s flight the sprite is halfway from the origin to (30,0,40), which
            // is (15,0,20).
            Assert.Equal(new Vector3(15f, 0f, 20f), sprite.transform.position);

            // The target moves mid-flight, so the next position shows whether the arrow aims at
            // the target's current place.
            des.transform.position = new Vector3(60f, 0f, 80f);
            EngineHost.Step(0.25f);
            // At 0.75 s the sprite is three quarters of the way to the new target: 0.75 ×
            // (60,0,80) = (45,0,60).
            Assert.Equal(new Vector3(45f, 0f, 60f), sprite.transform.position);
            EngineHost.Step(0.25f);
            // Two more quarter steps take the total to 1.25 s, past the duration. The end event
            // must still fire exactly once.
            EngineHost.Step(0.25f);

            Assert.Equal(1, ended);
            // Unity's == treats a destroyed object as null, so this checks that the arrow
            // destroyed its sprite.
            Assert.True(sprite == null);
            Assert.False(arrow.enabled);
            Object.Destroy(src);
            Object.Destroy(des);
            Object.Destroy(arrow.gameObject);
            // A zero-length step ends the frame, which is when Unity carries out the
            // Object.Destroy calls queued above.
            EngineHost.Step(0f);
        }

        [Fact]
        public void PauseHoldsTheClipThatPlayStartedAndResumeRunsItOnAtItsSpeed()
        {
            GameObject model = new GameObject("model");
            Animation anim = model.AddComponent<Animation>();
            anim.clip = new AnimationClip { name = "idle", length = 2f };
            anim.AddClip(new AnimationClip { name = "run", length = 2f }, "run");
            AnimationWrap wrap = model.AddComponent<AnimationWrap>();

            // The last argument is the speed that the test name refers to. The pause comes right
            // after play starts, before any time passes.
            wrap.Play("run", 0f, Welvavex.Logic.Role.Anim.EPlayMode.eLoop, 2f);
            wrap.Pause();
            EngineHost.Step(0.25f);
            // While paused, a quarter second passes and the clip time stays at 0.
            Assert.Equal(0f, anim["run"].time);
            wrap.Resume();
            EngineHost.Step(0.25f);
            // After resume, 0.25 s at speed 2 moves the clip time to 0.5.
            Assert.Equal(0.5f, anim["run"].time);
            Object.Destroy(model);
            EngineHost.Step(0f);
        }

        /// <summary>A hero team of card 1 on the side, as the battle group makes it, with its legion flag.</summary>
        static Legion HeroLegion(EPlayerSide side)
        {
            Team team = Team.CreateInstance(side);
            team.SetTeamRoleType(1);
            team.SetKind((int)ETeamType.eHero);
            team.SetCardId(1);
            team.SetCardLevel(1);
            team.LegionId = 1;
            team.Quality = 1;
            team.Grade = 0;
            team.Star = 1;
            // The team is also passed to AddTeam, so the legion both is built from the hero team
            // and lists it.
            Legion legion = new Legion(team, team.GetKind());
            legion.AddTeam(team, team.GetKind());
            // The tests reach the legion's brain and its skill targets through this center flag.
            legion.SetCenterFlag(team, 1, Vector3.zero, Vector3.zero, Vector3.zero, true);
            return legion;
        }

        [Fact]
        public void LegionBrainTakesCommands()
        {
            // Calling this again later returns at once, because StartDb keeps a started flag.
            DbTests.StartDb();
            // A hero team of card 1 on our side, as the battle group makes it, with its legion flag.
            Flag flag = HeroLegion(EPlayerSide.ePlayerA).GetCenterFlag();
            BrainBase brain = flag.roleCommonObj.brain;

            // Our side's legion starts idle, with no action chain.
            Assert.IsType<BrainLegionBase>(brain);
            Assert.Equal(ERoleAction.eNone, brain.GetActionType());

            // Each command below replaces the action set by the previous one, so the order of
            // these asserts matters.
            brain.ExecCmd(CoBrain.CmdType.Victory);
            Assert.Equal(ERoleAction.eVictory, brain.GetActionType());

            BrainCmdParameter move = new BrainCmdParameter();
            move.targetPos = new Vector3(5f, 0f, 7f);
            brain.ExecCmd(CoBrain.CmdType.Move, move);
            Assert.Equal(ERoleAction.eFlagMoveOnlyPos, brain.GetActionType());
            // The move command also copies its target position into the brain's common parameters.
            Assert.Equal(move.targetPos, brain.roleCommonParam.targetPos);

            brain.ExecCmd(CoBrain.CmdType.FixedPos);
            Assert.Equal(ERoleAction.eFixedPos, brain.GetActionType());

            brain.ExecCmd(CoBrain.CmdType.OnlyIdle);
            // OnlyIdle takes the brain back to no action, the same state it started in.
            Assert.Equal(ERoleAction.eNone, brain.GetActionType());

            // A command the legion does not know goes on to the role brain.
            brain.ExecCmd("StopAll");
            Assert.Equal(ERoleAction.eStop, brain.GetActionType());

            flag.Destroy();
            // Destroying the flag and stepping once keeps the next test from seeing this legion's
            // objects.
            EngineHost.Step(0f);
        }

        [Fact]
        public void ALockingSkillTakesTheSoldiersOfTheLockedEnemyLegion()
        {
            DbTests.StartDb();
            // The two legions are built the same way and differ only in side.
            Legion ours = HeroLegion(EPlayerSide.ePlayerA), theirs = HeroLegion(EPlayerSide.ePlayerB);
            Team ourTeam = (Team)ours.GetHeroTeam(), theirTeam = (Team)theirs.GetHeroTeam();
            foreach (Team team in new[] { ourTeam, theirTeam })
            {
                // Each team with its own flag and one soldier, as the group places them.
                team.SetCenterFlag(team, 1, team.RelaInLegion, Vector3.zero, Vector3.zero, true);
                team.AddMember(team, 1, Vector3.zero, Vector3.zero, true, 1);
            }
            // TargetLegion is the locked enemy legion. Without it the filter has no legion to take
            // soldiers from.
            ours.TargetLegion = theirs;

            Event_HeroSkill cast = new Event_HeroSkill { Legion = ours, ep = new EffectParas(Vector3.zero, null, Vector2.zero, 2f, 2f) };
            skill_active_info_data_Extend skill = new skill_active_info_data_Extend { skillData = new skill_active_info.skill_active_info_data { skill_target = 3 } };
            List<ITargetActor> targets = new List<ITargetActor>();
            SkillSearchTargetsFilter.GetInstance().Filter(skill, ref targets, cast);
            // Exactly one target is expected: the single soldier added to the enemy hero team, not
            // the enemy team or flag.
            Assert.Same(theirTeam.GetMemberList()[0], Assert.Single(targets));

            foreach (Flag flag in new[] { ours.GetCenterFlag(), theirs.GetCenterFlag(), ourTeam.GetCenterFlag(), theirTeam.GetCenterFlag() }) flag.Destroy();
            EngineHost.Step(0f);
        }

        [Fact]
        public void AttackIsCalculatedIntoAttackAndLeavesTheDefense()
        {
            RoleCommonParameter rcp = new RoleCommonParameter { property = new Property { attack_base = 40f, defense = 10f } };
            // Only attack is expected to change. Defense keeps the 10 it was given directly.
            RoleUtil.CalculateAtk(rcp);
            Assert.Equal(40f, rcp.property.attack);
            Assert.Equal(10f, rcp.property.defense);
        }

        [Fact]
        public void AttackDefenseAndSpeedAreEachCalculatedFromTheirBases()
        {
            RoleCommonParameter rcp = new RoleCommonParameter { property = new Property { attack_base = 40f, defense_base = 10f, defaultMoveSpeed = 2f, moveSpeed = 0f } };
            RoleUtil.CalculateAtkDefSpd(rcp);
            Assert.Equal(40f, rcp.property.attack);
            Assert.Equal(10f, rcp.property.defense);
            // moveSpeed starts at 0 and comes out as defaultMoveSpeed 2 times the balance time
            // scale. So the result is built from the default, not from the current speed.
            Assert.Equal(2f * GameClock.GetInstance().GetSysBalanceTimeScale(), rcp.property.moveSpeed);
        }

        [Fact]
        public void ASkillGroupFiresTheSkillAfterTheChosenOneWhenAnUnusableOneBeforeItIsRemoved()
        {
            DbTests.StartDb();
            // Legion 1 of card 1 on the enemy side; legion 2 has its role data but no legion on the field.
            EnemyCardLegion(1, 1);
            Dictionary<int, RoleData> roles = BattleData.GetInstance().GetBattleRoleDic(EPlayerSide.ePlayerB);
            // Both legion ids share one role data, so any difference between the skills comes from
            // the SkillInfo entries alone.
            roles[1] = roles[2] = Formula_cs.GetRoleDataByAllCardsInfo(1, 1, 1, 101, 1, 0, 1, 1);
            // Side B's energy is set to 0, so a cost of 99 can never be paid.
            BattleData.GetInstance().InitEnergyDotDic(EPlayerSide.ePlayerB, 0f);
            try
            {
                int ends = 0;
                // The callback counts how many times the group reports its end and returns true.
                SkillGroup group = new SkillGroup(EPlayerSide.ePlayerB, () => { ends++; return true; });
                // Each costs more energy than the side has, so no skill event is sent.
                group.AddInfo(new SkillInfo(1, 1, 99, 2, EPlayerSide.ePlayerB));
                group.AddInfo(new SkillInfo(1, 2, 99, 1, EPlayerSide.ePlayerB));
                group.AddInfo(new SkillInfo(1, 3, 99, 1, EPlayerSide.ePlayerB));

                // The second skill fires and the first is taken out: the third is still to come.
                Assert.True(group.UseSkill());
                Assert.Equal(0, ends);
                Assert.True(group.UseSkill());
                // Only the second call reaches the end callback, once.
                Assert.Equal(1, ends);
            }
            finally
            {
                // These roles, the energy entry and the legion live in shared singletons, so they
                // are removed even when an assert fails.
                roles.Remove(1);
                roles.Remove(2);
                BattleData.GetInstance().EnergyDotDic.Remove(EPlayerSide.ePlayerB);
                IBattleTeamFactory.GetInstance().ClearLegionById(EPlayerSide.ePlayerB, 1);
                EngineHost.Step(0f);
            }
        }

        [Fact]
        public void AHealOverTimeGivesTheArmyItsHealOnceOverTheDuration()
        {
            DbTests.StartDb();
            // Legion 3 of card 1 on the enemy side, with a team of soldier role 101.
            EnemyCardLegion(3, 101);
            // Legion 3 was added with the hero team first and the soldier team second, so Teams[0]
            // and Teams[1] follow that order.
            Legion legion = IBattleTeamFactory.GetInstance().GetLegionById(EPlayerSide.ePlayerB, 3);
            Soldier healer = legion.Teams[0].GetMemberList()[0], soldier = legion.Teams[1].GetMemberList()[0];
            int healed = 0;
            // healed adds up every heal the soldier receives, so repeated ticks are summed.
            soldier.AttachOnSkillHeal(hp => healed += hp);
            Clock clock = Clock.GetInstance();
            // The current scale is saved so the finally block can put it back for later tests.
            int scale = clock.GetCShapeTimeScale();
            try
            {
                // A heal of 300 for the army over 3 seconds.
                skill_active_info_data_Extend skill = new skill_active_info_data_Extend { skillData = new skill_active_info.skill_active_info_data { army_ratio = 100, add_to = 300 }, duration = 3 };
                new SkillDamageCal().TreatmentOverTime(healer, skill, new List<ITargetActor> { soldier });
                // Each frame counts as a second or more.
                clock.SetCShapeTimeScale(1000);
                // Each frame sleeps 2 ms, which at scale 1000 is at least 2 s. Six frames
                // therefore run well past the 3 s duration.
                for (int i = 0; i < 6; i++)
                {
                    Thread.Sleep(2);
                    clock.Update();
                    ((TimerMgr)TimerFactory.GetInstance()).Update();
                }
                // The total must be exactly 300: the full heal arrives, and nothing more is added
                // after the duration ends.
                Assert.Equal(300, healed);
            }
            finally
            {
                clock.SetCShapeTimeScale(scale);
                // The clock is updated again after the scale is restored, so later readings use
                // the old scale.
                clock.Update();
                IBattleTeamFactory.GetInstance().ClearLegionById(EPlayerSide.ePlayerB, 3);
                EngineHost.Step(0f);
            }
        }

        /// <summary>A legion of card 1 on the enemy side, as the battle group adds it: a hero team and a team of the soldier role.</summary>
        static void EnemyCardLegion(int legionId, int soldierRole)
        {
            TeamData hero = new TeamData(1, 1, 1f, Vector3.zero, Vector3.zero, 1, (int)ETeamType.eHero, 1, ESuit.eSpade, 1, 1, 1, 1, 0, legionId);
            TeamData soldiers = new TeamData(1, 1, 1f, Vector3.zero, Vector3.zero, 1, (int)ETeamType.eSoldier, soldierRole, ESuit.eSpade, 1, 2, 1, 1, 0, legionId);
            // Both calls use the same two leading arguments as the TeamData entries above, each
            // with that entry's formPos.
            TeamData.GetMembers(1, 1, hero.formPos);
            TeamData.GetMembers(1, 1, soldiers.formPos);
            // Both teams go to side B in one call, which is how EnemyCardLegion puts them into a
            // single legion.
            IBattleTeamFactory.GetInstance().AddPlayerRoleTeams(EPlayerSide.ePlayerB, new[] { hero, soldiers }, Vector3.zero, Vector3.zero);
        }

        /// <summary>A battle stage on a scene root with the two sides' places.</summary>
        class FormStage : NeedForRole
        {
            public FormStage() : base(0)
            {
                sceneRoot = new GameObject("scene");
                new GameObject("OffensePos").transform.parent = sceneRoot.transform;
                new GameObject("DefensePos").transform.parent = sceneRoot.transform;
            }
            /// <summary>
            /// This gives the test a way to run SetPlayerRole for the offense side on this stage.
            /// </summary>
            public void SetOffenseRole() { SetPlayerRole(EGroupState.eOffense); }
        }

        [Fact]
        public void AFormsBuildingEntryMakesNoLegionOfTheCardBeforeIt()
        {
            DbTests.StartDb();
            LocalUserData user = LocalUserData.GetInstance();
            // The form entry at place 1 refers to card 901, so this role data must be in place
            // before the stage reads the form.
            user.roleDatasDic[901] = Formula_cs.GetRoleDataByAllCardsInfo(1, 1, 1, 101, 1, 0, 1, 1);
            // The card in place 1, then the building (team type 3) in place 0.
            user.formDatasDic[1] = new Dictionary<int, FormListData>
            {
                { 1, new FormListData { formListData = new form_list.form_list_data { form_id = 1, team_type = 2, card_id = 901, idx = 1 } } },
                { 0, new FormListData { formListData = new form_list.form_list_data { form_id = 1, team_type = 3, idx = 0 } } },
            };
            try
            {
                new FormStage().SetOffenseRole();
                Dictionary<int, BattleLegionData> legions = BattleData.GetInstance().mLegionDataDic;
                // Place 1's legion must hold the very object registered for card 901, not a copy.
                Assert.Same(user.roleDatasDic[901], legions[1].roleData);
                // The building entry at place 0 is expected to give a legion with no role data.
                // The card entry must not leak into it.
                Assert.Null(legions[0].roleData);
            }
            finally
            {
                // Card 901 and form 1 live in the shared LocalUserData, so they are removed even
                // if an assert fails.
                user.roleDatasDic.Remove(901);
                user.formDatasDic.Remove(1);
            }
        }
    }
}
