/*
 * Stands in for the local player as a skill user and target. It is a lazily created singleton
 * whose members do nothing and return fixed values: always alive, at the origin, on side A, with
 * 100 HP and full health. Object, flag, property and list getters give null, position helpers give
 * Vector3.zero, and the attack, engage, damage and property-change values are -1. PlayerSkillMgr
 * passes it as the user of every skill it runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Base.Db;
using Welvavex.Logic.CoDef;
using Welvavex.Base.Util;
using Welvavex.Logic.BattleTeam;


namespace Welvavex.Logic.Player
{
    public class LocalPlayer : IActor, ITargetActor , SkillTarget
    {
        public LocalPlayer()
        {
        }

        /// <summary>
        /// Created on the first GetInstance call and kept from then on; the public constructor
        /// still allows other instances to be made.
        /// </summary>
        private static LocalPlayer instance = null;

        public static LocalPlayer GetInstance()
        {
            if (null == instance)
            {
                instance = new LocalPlayer();
            }
            return instance;
        }

        /// <summary>
        /// Always true, so IsAlive filters such as GuideSkill's never drop it.
        /// </summary>
        public bool IsAlive()
        {
            return true;
        }

        public Vector3 GetPosition()
        {
            return Vector3.zero;
        }

        public Vector3 GetBirthPosition()
        {
            return Vector3.zero;
        }

        public void Die()
        {
        }
     
        public EPlayerSide GetActorPlayerSide()
        {
            return EPlayerSide.ePlayerA;
        }

        public void SetTurnAround(Vector3 angle)
        {
        }

        /// <summary>
        /// Null, so callers must not dereference the object or its transform.
        /// </summary>
        public GameObject GetGameObject()
        {
            return null;
        }

        public ITargetFlag GetLegionCenterFlag()
        {
            return null;
        }

        public int GetID()
        {
            return 0;
        }

        /// <summary>
        /// A fixed 100 HP that no attack or heal changes, since OnAttack and OnHeal ignore their
        /// inputs.
        /// </summary>
        public float GetHP()
        {
            return 100.0f;
        }

        /// <summary>
        /// Returns -1 rather than a count of engaged actors.
        /// </summary>
        public int GetMaxEngage()
        {
            return -1;
        }

        public float GetDamage()
        {
            return -1.0f;
        }

        public bool IsHpFull()
        {
            return true;
        }

        public bool IsOnPosition()
        {
            return true;
        }

        public void ReSetTarget(Team _targetTeam)
        {
        }

        public GameObject GetFlyNumLoc()
        {
            return null;
        }

        public void SetActorPosition(Vector3 pos)
        {
        }

        public void SetActorPositionDelay(Vector3 pos, int delay)
        {
        }

        public void PlaySkillBeHitAnim(bool start, ESkillEffectType eType)
        {
           
        }

        public void SetSkillMove(Vector3 goEffectCenter, float skillRadius)
        {
           
        }

        public void ScaleSelf(WrapMode wrapMode)
        {
            
        }

        public void StopScale()
        {
           
        }

        public float StartAttack(ITargetActor targetActor)
        {
            return -1.0f;
        }

        public bool StartSkillAction()
        {
            return false;
        }

        /// <summary>
        /// Both OnAttack overloads ignore the hit and return -1, so no damage is applied.
        /// </summary>
        public float OnAttack(ITargetActor atkActor, int type, Team team, ActorAttack actorAttack, EAttackType attackType = EAttackType.NORMAL)
        {
            return -1.0f;
        }

        public float OnAttack(ITargetActor atkActor, int type, Team team, float damage, EAttackType attackType = EAttackType.NORMAL)
        {
            return -1;
        }

        /// <summary>
        /// Returns 0, unlike the -1 returned by the attacks above.
        /// </summary>
        public float OnSkillAttack(ITargetActor actor, float curDamage)
        {
            return 0.0f;
        }

        /// <summary>
        /// Returns -1 and applies no property change; the void overload below is also empty.
        /// </summary>
        public int ChangeActorProperty(EAttrProType type, float value, EBuffAddType buffAddType)
        {
            return -1;
        }

        public void RemoveBuff(int buffId)
        {
        }

        /// <summary>
        /// Null; there are no stats to read.
        /// </summary>
        public Property GetProperty()
        {
            return null;
        }

        /// <summary>
        /// Every position helper returns Vector3.zero whatever its inputs.
        /// </summary>
        public Vector3 GetOnAttackPosition(ITargetActor ItargetActor, ITargetFlag iTargetFlag, Vector3 targetPos, float attackRadius, float roleRadius, float distance = 0.0f)
        {
            return Vector3.zero;
        }

        public Vector3 GetOnAttackPosition(Vector3 v3, Vector3 targetFlagPos, float attackRadius, float roleRadius, float distance = 0.0f)
        {
            return Vector3.zero;
        }

        public Vector3 GetOnAttackPostionFromTeam(Vector3 v3, float attackRadius, float roleRadius)
        {
            return Vector3.zero;
        }

        public void OnHeal(float hp, EAttackType attackType = EAttackType.NORMAL)
        {
        }

        public void OnSkillHeal(int hp)
        {
        }

        public ITargetFlag GetCenterFlag()
        {
            return null;
        }

        /// <summary>
        /// Null rather than an empty list, so callers must check it before iterating.
        /// </summary>
        public List<ITargetActor> GetEngageList()
        {
            return null;
        }

        public void AddEngageList(ITargetActor actor)
        {
        }

        public void ChangeActorProperty(EAttrProType type, int pro)
        {
        }

        public float GetRadius()
        {
            return 0;
        }

        public void initParam()
        {
        }
    }
}
