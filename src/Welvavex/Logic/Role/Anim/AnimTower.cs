/*
 * Drives a tower's attack and death visuals. Enter attaches an EffectBuildingArrow to the tower,
 * places its launch point 15 units above the tower and loads a hidden missile sprite. For an
 * attack, GetAnimTime points the effect at the current target and works out the flight time, and
 * StartAttack rebuilds the arrow unless one is still flying. Dead stops the arrow, sends the
 * battle-end and base-broken events, and destroys the actor at once on the player's side or after
 * the TowerExplor delay otherwise.
 */
using System;
using UnityEngine;
using Welvavex.Base.Time;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;
using Welvavex.Base.Db;
using Welvavex.Base;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.Imple;
using Welvavex.Base.Event;
using Welvavex.Logic.Skill;


namespace Welvavex.Logic.Role.Anim
{
    public class AnimTower : AnimBase
    {
        private tk2dSpriteAnimator tk2dAnimator = null;
        private EffectBuildingArrow effect = null;
        private UnityEngine.Object typeGo = null;

        private EPlayAnimType curAnimType = EPlayAnimType.eNone;

        private ITimer timer = null;
        private int timerId = 0;

        private int timeOfOverEffect = 1000;//1000ms
        #region 继承

       

        protected override void Enter()
        {
            // 初始化变量
            this.curAnimType = EPlayAnimType.eNone;

            // 获得普通攻击的动画机
            effect = roleCommonObj.go.gameObject.AddComponent<EffectBuildingArrow>();
            Logger.Assert(null != effect, "AddComponent< EffectArrow > Failed!");

            effect.srcGo = new GameObject("TowerArrow");
            var pos = roleCommonObj.go.gameObject.transform.position;
            effect.srcGo.transform.position = new Vector3(pos.x, pos.y + 15, pos.z);
            // Parenting the launch point to the tower keeps it moving with the tower.
            effect.srcGo.transform.parent = roleCommonObj.go.transform;

            // 获得资源文件
            this.typeGo = RolePrefabFactory.GetWeaponPrefab("mask_missile_14", true);
            Logger.Assert(null != typeGo, "load Role/Prefab/mask_missile_14 failed!");

            // 初始化箭矢预设
            effect.sprite = UnityEngine.Object.Instantiate(this.typeGo, Vector3.zero, new Quaternion(0, 186, 0, 1)) as GameObject;
            RemoveOtherComp(effect.sprite);
            // Kept hidden until the flight logic shows it.
            effect.sprite.SetActiveRecursively(false);

            // 构建建筑物像素点的速度
            effect.speed = roleCommonParam.property.attackSpeed;
        }

        public override void SpecialExec_msg(EPlayAnimType msg)
        {

        }
       
        public override void Destroy()
        {
            // 初始化变量
            this.curAnimType = EPlayAnimType.eNone;
            if (null != effect)
            {
               effect.Destroy();
               GameObject.Destroy(effect.gameObject);
               effect = null;
            }
            base.Destroy();
        }

        public override void Idle()
        {
            if (timer != null)
            {
                // Stops this animator's timer if one was created.
                timer.Stop(timerId);
            }
        }

        public override void StartAttack(int extension_para = -1)
        {
            curAnimType = EPlayAnimType.eStartAttack;

            // A sprite still in flight is left alone, so a new attack does not cut the current
            // arrow short; an idle sprite is stopped and destroyed, then rebuilt below.
            if (null != effect.sprite)
            {
                // 判定是否飞行中
                if (effect.IsFlying)
                {
                    return;
                }

                // 移除对象
                effect.StopFlyArrow();
                GameObject.DestroyImmediate(effect.sprite);
                effect.sprite = null;
            }

            if (null != effect
                && null != roleCommonObj.targetActor
                && null != roleCommonObj.targetActor.GetGameObject())
            {
                // Builds the new arrow from the missile prefab only when a target object exists.
                SetBuildingAttackEffect(ref effect, typeGo, -1);
            }
        }

        public override void Dead()
        {
            //// 初始化变量
            this.curAnimType = EPlayAnimType.eDead;

            // 移除对象
            if (null != effect)
            {
                effect.StopFlyArrow();
            }

            #region 基地爆炸以及发送事件

            var comp = roleCommonObj.go.GetComponent(typeof(TowerExplor)) as TowerExplor;
            float timeDelay = comp.showResultDelay;
            var evtClear = new Event_BattleEndClear();
            // The battle-end clear event is sent before the base-broken event.
            IEventFactory.GetInstance().SendEvent(evtClear);
            var evt = new Event_BasecampBroken();
            evt.basecampGo = roleCommonObj.go;
            evt.playerSide = roleCommonParam.playerSide;
            IEventFactory.GetInstance().SendEvent(evt);

            // 基地爆破
            if (roleCommonParam.playerSide == SidePlayer.ePlayer)
            {
                // On the player's side the actor is destroyed at once, skipping the TowerExplor
                // delay.
                timeDelay = 0.0f;
            }

            if (0.0f >= timeDelay)
            {
                OnEffectOver();
            }
            else
            {
                int overTimerId = -1;
                // The delay is in seconds and the timer takes milliseconds: 2.5 s becomes 2500.
                TimerFactory.GetInstance().CreateAndStart((int)(timeDelay * 1000), OnEffectOver, out overTimerId, false, false, true);
            }
            #endregion

        }

        #endregion


        public void OnEffectOver()
        {
            roleCommonObj.thisActor.Destroy();
        }

        #region 特殊处理
        public override float GetAnimTime(EPlayAnimType animName)
        {
            float restultTime = -1;
            switch(animName)
            {
                case EPlayAnimType.eAttack:
                    {
                        this.effect.desGo = roleCommonObj.targetActor.GetGameObject();
                        float distance = Vector3.Distance(this.effect.desGo.transform.position, this.effect.srcGo.transform.position);
                        // Flight time is distance divided by buildingAttackSpeed: 30 units at 10
                        // per second gives 3 s, which is also the returned animation time. Other
                        // animation types return -1.
                        this.effect.duration = distance / buildingAttackSpeed;


                        restultTime = this.effect.duration;
                    }
                    break;
            }
            return restultTime;
        }

        public override EPlayAnimType PlayingAnim()
        {
            return this.curAnimType;
        }
        private void OnArrowEffectEnd()
        {
            if (null != this.effect.sprite)
            {
                this.effect.sprite.SetActiveRecursively(false);
            }
        }
        #endregion 特殊处理
    }
}
