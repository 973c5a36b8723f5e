/*
 * Player skill that applies its effect at a point chosen by a ground click. UseSkill runs the base
 * flow, then subscribes to the battle stage's ground click; the click stores the point,
 * unsubscribes, and applies the skill by ID: damage to living targets plus a pause, healing, or an
 * effect only. The effect prefab is spawned at the clicked point and the camera closes up on it.
 * Tracked effects report back as they end, and when none remain the saved skill time scale is
 * restored and the close-up is released.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Base.Res;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Player;
using Welvavex.EffectNumber;
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;


namespace Welvavex.Logic.Player
{
    public class GuideSkill : PlayerSkill
    {
        public GuideSkill()
            : base()
        {
        }

        /// <summary>
        /// Last clicked ground point; Vector3.zero until the first click.
        /// </summary>
        protected Vector3 desPoint = Vector3.zero;

        public override void UseSkill(ITargetActor aSkillUser, List<ITargetActor> aTargetActorList)
        {
            // The base flow ends the skill, and ending removes the click handler, so subscribing
            // must come after it or the subscription would be undone at once.
            base.UseSkill(aSkillUser, aTargetActorList);
            OnPrepareUseSkill();
        }

        public virtual void OnPrepareUseSkill()
        {
            // Adds the handler on every call, so two calls without a click in between register it
            // twice.
            StageBattleFactory.GetCurStageBattle().onClickGround += this.OnTriggerGuideSkill;
        }

        public override void EndUseSkill()
        {
            base.EndUseSkill();
            // Removing a handler that is not subscribed has no effect on a C# event, so this is
            // fine after a click has already unsubscribed.
            StageBattleFactory.GetCurStageBattle().onClickGround -= this.OnTriggerGuideSkill;
           

        }

        protected void OnTriggerGuideSkill(Vector3 aDesPos)
        {
            desPoint = aDesPos;
            // Unsubscribes first, so one UseSkill call is triggered by only one click.
            StageBattleFactory.GetCurStageBattle().onClickGround -= this.OnTriggerGuideSkill;
            ProcessSkillForSkillUser();
            ProcessSkillForSkillReceiver();
            SoundMgr.GetInstance().Play(skillData.se_res_name, 1.0f, false);
           
        }



        public override void ProcessSkillForSkillReceiver()
        {
            string effectPath = string.Empty;
            // Starts a fresh set of tracked effects for this cast.
            ClearNCsList();
            switch (skillData.id)
            {
                // Skill 1 deals 10 damage to each living target through OnAttack, with no attacker
                // or team, adds a combo, then pauses skill time until the effect ends.
                case 1:
                    foreach (ITargetActor actor in targetActorList)
                    {
                        if (actor.IsAlive())
                        {
                            actor.OnAttack(null, 0, null, 10, EAttackType.eUserSkill);
                        }
                    }
                    ComboNumMgr.GetInstance().Combo(10, true, 1);
                    effectPath = "Role/Prefab/Effect_Skill_Attack.prefab";
                    Pause();
                    break;
                // Skill 2 heals each living target by 100; it does not pause, so the time scale is
                // left as it is.
                case 2:
                    foreach (ITargetActor actor in targetActorList)
                    {
                        if (actor.IsAlive())
                        {
                            actor.OnHeal(100 , EAttackType.eHeal);
                        }
                    } 
                    effectPath = "Role/Prefab/Effect_Skill_Blood.prefab";
                    break;
                // Skill 3 only shows an effect; any other ID leaves effectPath empty, so nothing
                // is spawned.
                case 3:
                    effectPath = "Role/Prefab/Ring 14.prefab";
                    break;
            }
            if (effectPath.Length > 0)
            {
                Vector3 curDesPos = desPoint;
                // Spawns the effect 0.2 above the clicked point.
                curDesPos.y += 0.2f;
                AssetRef asset = IResFact.Inst().LoadAssetImmediately(effectPath, true);
                GameObject effectGO = UnityEngine.Object.Instantiate(asset.Asset, curDesPos, Quaternion.identity) as GameObject;
                // Adds 10 to each axis of the prefab's scale rather than multiplying it, so a
                // scale of 1 becomes 11.
                effectGO.transform.localScale += new Vector3(10f, 10f, 10f);
                CloseUpTeam(effectGO);
                NcAutoDestruct nc = effectGO.GetComponent<NcAutoDestruct>();
               AddNCAnimation(nc);
                // The effect reports back through ClearNCAnimation when it ends, and time is
                // restored once no tracked effect is left.
                nc.ncEffectCB = this.ClearNCAnimation;
            }
        }
        /// <summary>
        /// Camera found by CloseUpTeam; ResetTimeScale uses it to end the close-up.
        /// </summary>
        FollowTargetCamera ftc = null;
        /// <summary>
        /// Key passed to the close-up and matched in OnCloseUpEnd.
        /// </summary>
        const string teamDieKey = "PlaySkill";

        List<NcAutoDestruct> ncs = new List<NcAutoDestruct>();

        /// <summary>
        /// -1 means no time scale is saved. Pause saves only on its first call, so repeated pauses
        /// keep the original value.
        /// </summary>
        private int oldTimeScale = -1;
        public void ResetTimeScale()
        {
            // Restores the saved scale under the skill time type, then clears the marker; soldier
            // speeds are refreshed either way.
            if (oldTimeScale != -1)
            {
                GameClock.GetInstance().SetCSharpTimeScale(EScaleTimeType.eSkill, oldTimeScale);
            }
            StageBattleFactory.GetCurStageBattle().ChangeAllSoldierSpeed();
            oldTimeScale = -1; 
            if (null != ftc)
            {
                // Returns the camera from its close-up, but only if CloseUpTeam found one.
                ftc.CloseUpBack(0.5f, null, string.Empty, false);
            }
        }
        public void ClearNCsList()
        {
            ncs.Clear();
        }
        public void AddNCAnimation(NcAutoDestruct nc)
        {
            ncs.Add(nc);
        }
         public void ClearNCAnimation(NcAutoDestruct nc)
        {
            // Removing an effect that is not in the list changes nothing. Time resets as soon as
            // the list is empty, including when it was already empty.
            if (ncs != null && ncs.Count != 0)
            {
                ncs.Remove(nc);
            }
            if (ncs.Count == 0)
            {
                ResetTimeScale();
            }
        }
        public void Pause()
        {
            if (oldTimeScale == -1)
            {
                oldTimeScale = GameClock.GetInstance().GetCSharpTimeScale();
            }
            // Setting the skill time scale to 0 stops skill-scaled time; soldier speeds are
            // refreshed so they follow the change.
            GameClock.GetInstance().SetCSharpTimeScale(EScaleTimeType.eSkill, 0);
            StageBattleFactory.GetCurStageBattle().ChangeAllSoldierSpeed();
        }
        private void CloseUpTeam(GameObject flagGo)
        {
            // The cast gives null when the camera parent lacks this component, and then no
            // close-up happens.
            ftc = StageBattleFactory.GetCurStageBattle().GetCameraParentComp(
                typeof(FollowTargetCamera)) as FollowTargetCamera;
            if (null != ftc)
            {
                ftc.CloseUp(
                    flagGo,
                    OnCloseUpEnd,
                    teamDieKey, 1f, 0.7f,
                    false,
                    false);
            }
        }

        /// <summary>
        /// Both branches do nothing; the end of the close-up has no follow-up here.
        /// </summary>
        private void OnCloseUpEnd(string endKey)
        {
            switch (endKey)
            {
                
                case teamDieKey:
                    break;
                

                default:
                    break;
            }
        }
        private static Dictionary<string, int> lr = null;
    }

}
