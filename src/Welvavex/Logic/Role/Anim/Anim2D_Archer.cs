/*
 * Gives a 2D role a ranged attack on top of the SixWayAnim clips. Enter registers an animation
 * event callback and, when a weapon prefab name is set, adds an EffectArrow and an
 * EffectArrowBarrage to the role and gives both one instantiated copy of the weapon prefab.
 * StartAttack plays the attack clip and readies a new projectile, its target and a scattered
 * barrage point. The clip's "OnHitPoint" event then sends BeginFlyArrow or BeginFlyArrowBarrage to
 * the role object, chosen by is_desPos. The effect end callback re-aims the arrow and clears
 * isBusy, which the hit point set to block further attacks.
 */
using System;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Base.Res;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Anim
{
	public class Anim2D_Archer : Anim2D
	{
		protected EffectArrow effect;
		protected EffectArrowBarrage effectBarrage;
		
		protected UnityEngine.Object typeGo;
		//是否是描点
		protected bool is_desPos;
        protected
        string weaponPrefabName;

		public Anim2D_Archer()
		{
		}        

        public override void InitWeapon()
        {
            // Enter reads this name, so an Enter that runs before InitWeapon finds it null and
            // skips all projectile setup.
            weaponPrefabName = GetWeaponStr();
        }

		override protected void Enter()
		{
		    base.Enter ();

			animator.AddAnimEventCB(OnAnimEventCB);
            // With no weapon name, or the literal "NULL", effect and effectBarrage stay null while
            // the event callback above stays registered; StartAttack and Destroy check both fields
            // for null.
            if (string.IsNullOrEmpty(weaponPrefabName) || weaponPrefabName == "NULL")
            {
                return;
            }
			effect = roleCommonObj.go.gameObject.AddComponent<EffectArrow>();
            effect.SetMoveType(ECalculateType.eParabola);
            Logger.Assert(null != effect, "AddComponent< EffectArrow > Failed!");
			effect.srcGo = roleCommonObj.go.gameObject;
			effectBarrage = roleCommonObj.go.gameObject.AddComponent<EffectArrowBarrage>();
            Logger.Assert(null != effectBarrage, "AddComponent< EffectArrowBarrage > Failed!");
			effectBarrage.srcGo = roleCommonObj.go.gameObject;
			
			typeGo = RolePrefabFactory.GetWeaponPrefab_effect(weaponPrefabName);
            Logger.Assert(null != typeGo, "load Role/Prefab/Arrow failed!");
			
			var tmpBarrage = effectBarrage;
			var tmpArrow = effect;
			// One new projectile object is shared by both effects and, when the parameters exist,
			// published as the role's throwObj; it starts inactive.
			tmpBarrage.sprite = tmpArrow.sprite = (Instantiate( typeGo, effect.srcGo.transform.position , new Quaternion(0, 186, 0, 1) )) as GameObject;
            if (roleCommonParam != null )
            {
                roleCommonParam.property.throwObj = effect.sprite;
            }
			effect.sprite.SetActiveRecursively(false);
			effect.OnEffectEndEvent = OnArrowEffectEnd;
			effectBarrage.OnEffectEndEvent = OnArrowEffectEnd;
		}

        override public void SpecialExec_msg(EPlayAnimType msg)
        {
        }

		public override void MoveStart()
		{
			animator.Play(animNamePrefix + "_run", UnityEngine.Random.Range(0f, 0.5f), EPlayMode.eLoop);
		}
		
		public override void Idle()
		{
            // Random.Range(0, 2) on ints yields 0 or 1, so _idle and _arder each play about half
            // the time; OnlyIdle below drops the choice.
            string str = UnityEngine.Random.Range(0, 2) == 0 ? "_idle" : "_arder";
            animator.Play(animNamePrefix + str);
		}

        protected override void OnlyIdle()
        {
            string str = "_idle";
            animator.Play(animNamePrefix + str);
        }

		public override void StartAttack(int extension_para = -1)
		{
			// While isBusy the call does nothing, neither clip nor projectile; extension_para 1
			// selects barrage mode, and any other value, the default -1 included, selects the
			// single arrow.
			if(!isBusy)
			{
				// extension_para 扩展参数
				if(extension_para == 1)
				{
					is_desPos = true ;
				}
				else
				{
					is_desPos = false ;
				}
				// Ends up equal to animFpsRatio, so a ratio of 1.5 passes 1.5 to Play; the check
				// only skips a multiply by 1.
				float animSpeedRate = 1f;
				if (playParam.animFpsRatio != 1f)
				{
					animSpeedRate *= playParam.animFpsRatio;
				}
				animator.Play(animNamePrefix + "_attack", 0, EPlayMode.eOnce, animSpeedRate);
				if(null != effect)
				{
					effect.speed = 50f;
					var tmpBarrage = effectBarrage;
					var tmpArrow = effect;
					// Each attack instantiates a fresh projectile from typeGo and points both
					// effects and throwObj at it, replacing the reference to the earlier one.
					tmpBarrage.sprite = tmpArrow.sprite = (Instantiate( typeGo, effect.srcGo.transform.position , new Quaternion(0, 186, 0, 1) )) as GameObject;
                    if (roleCommonParam != null)
                    {
                        roleCommonParam.property.throwObj = effect.sprite;
                    }
                    effect.sprite.SetActiveRecursively(false);
				}
				if(null != effectBarrage)
				{
					effectBarrage.speed = playParam.LongRandAttackTime;
				}
				if(null != effect && roleCommonObj.targetActor != null)
				{
				    effect.desGo = roleCommonObj.targetActor.GetGameObject();
                }
				if(null != effectBarrage)
				{
				    // The barrage lands at a random point in a square around the flag's target
				    // position, r to each side on x and z, with y kept; pos (10, 0, 4) and r = 3
				    // give x in 7..13 and z in 1..7.
				    var pos = roleCommonObj.centerFlag.GetTargetPosition();
				    var r = roleCommonParam.property.max_attack_scope;
                    var x = UnityEngine.Random.Range(pos.x - r, pos.x + r);
				    var z = UnityEngine.Random.Range(pos.z - r, pos.z + r);
				    pos.x = x;
				    pos.z = z;
					effectBarrage.desPosition = pos;
				}
			}
		}

		public override void Dead()
		{
			DanceOfDeath();
		}

		public override void Victory()
		{
            string str = "_arder";
            animator.Play(animNamePrefix + str, 0, EPlayMode.eLoop);
		}

        public override void Destroy()
        {
            if(null != effect)
            {
                effect.Destroy();
                Destroy(effect);
                effect = null;
            }
            base.Destroy();
        }

        protected virtual void OnAnimEventCB(string evtName)
		{
			if(evtName == "OnHitPoint")
			{
				// isBusy is set before the null checks, so even a hit point on a role without a
				// game object blocks attacks until OnArrowEffectEnd clears it.
				isBusy = true;
				if (roleCommonObj == null || null == roleCommonObj.go)
				{
					return;
				}

				if (!is_desPos)//根据人物动画的点数来控制
				{
					roleCommonObj.go.SendMessage("BeginFlyArrow", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					roleCommonObj.go.SendMessage("BeginFlyArrowBarrage", SendMessageOptions.DontRequireReceiver);
				}
			}
		}


        protected virtual void OnArrowEffectEnd()
        {
            // In single-arrow mode the arrow is re-aimed at the target's current object, if there
            // is one, for the next shot; both effects share this callback.
            if (!is_desPos && roleCommonObj != null && roleCommonObj.targetActor != null && roleCommonObj.targetActor.GetGameObject() != null)
            {
                effect.desGo = roleCommonObj.targetActor.GetGameObject();
            }
			isBusy = false;
        }
	}
}
