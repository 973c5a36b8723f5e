/*
 * Drives a 3D ranged hero that throws a projectile. Enter registers the animation-event callback
 * and, when a bullet resource is configured, adds an EffectArrow to the role object that flies a
 * hidden copy of the weapon prefab in a straight line toward the target. StartAttack plays
 * attack01 only while not busy, spawns a fresh projectile, and raises HitPoint itself; HitPoint
 * sets isBusy and sends BeginFlyArrow to the role object. OnArrowEffectEnd clears isBusy so the
 * next attack can start, and InitWeapon must run before Enter so weaponStr is already set.
 */
using System;
using UnityEngine;
using Welvavex.Base;
using Welvavex.Base.Time;
using Welvavex.Base.Db;
using Welvavex.Base.Util;
using Welvavex.Logic.Player;
using Welvavex.Logic.Role.Imple;


namespace Welvavex.Logic.Role.Anim
{
    public class Anim3D_Master : Anim3D
    {
        /// <summary>
        /// Created in Enter only when a weapon resource exists. While it is null, StartAttack plays
        /// the clip but returns before any projectile work.
        /// </summary>
        protected EffectArrow effect = null;
        /// <summary>
        /// Weapon prefab that is instantiated again for every attack.
        /// </summary>
        protected UnityEngine.Object typeGo = null;
        /// <summary>
        /// Lower bound on projectile speed used by LimitEffectSpeed; InitWeapon raises it to 35.
        /// </summary>
        protected float throwObjMinSpeed = 1f;


        public Anim3D_Master()
            : base()
        {

        }


        /// <summary>
        /// Runs from the factory before Enter, so weaponStr holds the bullet resource name by the time
        /// Enter checks it.
        /// </summary>
        public override void InitWeapon()
        {
            weaponStr = GetWeaponStr();
			throwObjMinSpeed = 35f;
        }



        protected override void Enter()
		{
            base.Enter();

            animator.AddAnimEventCB(OnAnimEventCB);

            // The text "NULL" is treated like an empty name, so no projectile effect is set up.
            if (string.IsNullOrEmpty(weaponStr) || "NULL" == weaponStr)
            {
                return;
            }

			effect = roleCommonObj.go.gameObject.AddComponent<EffectArrow>();
			effect.SetMoveType(ECalculateType.eStraightLine);
			global::AttackPlayer ap = roleCommonObj.go.gameObject.GetComponentInChildren(typeof(global::AttackPlayer)) as global::AttackPlayer;
			// The projectile starts from a child AttackPlayer's weaponSrc when both exist, and
			// from the role object otherwise.
			effect.srcGo = (null == ap) ? roleCommonObj.go : ((null == ap.weaponSrc) ? roleCommonObj.go:(ap.weaponSrc.gameObject));
			effect.srcOffset = Vector3.up;
			effect.desOffset = Vector3.up;
            typeGo = RolePrefabFactory.GetWeaponPrefab_effect(weaponStr, false);
            Logger.Assert(null != typeGo, "load Role/Prefab/Arrow2D failed!");
			effect.sprite = GameObject.Instantiate(typeGo, effect.srcGo.transform.position, new Quaternion(0f, 186f, 0f, 1f)) as GameObject;
			
			RemoveOtherComp(effect.sprite);
			// RemoveOtherComp has stripped any NcAutoDestruct, and the sprite stays inactive until
			// the flight begins.
			effect.sprite.SetActiveRecursively(false);
			effect.OnEffectEndEvent = OnArrowEffectEnd;

            if (null != roleCommonParam)
            {
                // Makes the projectile available to other code through the role's
                // property.throwObj.
                roleCommonParam.property.throwObj = effect.sprite;
            }
		}

		public override void Destroy()
		{
			base.Destroy();

			if (null != effect)
			{
				effect.Destroy();
                // The EffectArrow was added to roleCommonObj.go, so destroying effect.gameObject
                // destroys the role's own GameObject.
                UnityEngine.Object.Destroy(effect.gameObject);
				effect = null;
			}
		}


		public override void MoveStart()
		{
			// Starts the looping run clip at a random offset between 0 and 0.5.
			animator.Play("run", UnityEngine.Random.Range(0f,0.5f), EPlayMode.eLoop);
		}


		public override void Idle()
		{
			// The integer Range(0, 2) returns 0 or 1, so idle and leisure each play about half the
			// time.
			string sWin = (0 == (UnityEngine.Random.Range(0, 2)))?"idle":"leisure";
            animator.Play(sWin, 0f, EPlayMode.eOnce);
		}



        public override void StartAttack(int extension_para = -1)
		{
			// Clip speed factor: 1 unless playParam.animFpsRatio differs, for example 1.5 plays
			// attack01 at one and a half times speed.
			float fCurRatio = 1f;
			if(1f != playParam.animFpsRatio)
			{
				fCurRatio *= playParam.animFpsRatio;
			}
			
			// While isBusy is set by HitPoint and not yet cleared by OnArrowEffectEnd, attack
			// requests are ignored.
			if(!isBusy)
			{
				animator.Stop();
                animator.Play("attack01", 0f, playParam.mode, fCurRatio);

				if(null != effect)
				{	
					// The flight takes 60% of the long-range attack time, so 2 s gives 1.2 s,
					// before LimitEffectSpeed may shorten it.
					effect.duration = playParam.LongRandAttackTime * 0.6f;
					effect.sprite = GameObject.Instantiate(typeGo, effect.srcGo.transform.position, new Quaternion(0f, 186f, 0f, 1f)) as GameObject;
					
					RemoveOtherComp(effect.sprite);
					effect.sprite.SetActiveRecursively(false);
				}
				else
				{
					isBusy = false;
					return;
				}
				if(null != effect && roleCommonObj.targetActor != null)
				{
					effect.desGo = roleCommonObj.targetActor.GetGameObject();
                    // Shortens the flight when needed so the projectile moves at least
                    // throwObjMinSpeed.
                    LimitEffectSpeed(throwObjMinSpeed);
				}

				// HitPoint is raised directly here rather than from the clip, so the flight begins
				// as the attack starts.
				OnAnimEventCB("HitPoint");
			}
		}

		/// <summary>
		/// If distance divided by duration falls below speedLimit, duration becomes distance /
		/// speedLimit. For example, 14 units over 1.2 s is about 11.7, which is below 35, so
		/// duration becomes 0.4 s; 70 units over 1.2 s stays unchanged.
		/// </summary>
		public virtual void LimitEffectSpeed(float speedLimit)
		{
			if(null != effect && null != effect.srcGo && null != effect.desGo)
			{
				float dis = UnityEngine.Vector3.Distance(effect.desGo.transform.position, effect.srcGo.transform.position);
				float speed = dis / effect.duration;
                if (speed < speedLimit)
                {
                    effect.duration = dis / speedLimit;
				}
			}
		}

		public override float GetAnimTime(EPlayAnimType animName)
		{
			float curTime = -1;//-1表示配置错误
			if(animator != null)
			{
				switch(animName)
				{
				case EPlayAnimType.eStartAttack:
					// Only eStartAttack is mapped, to the length of the attack01 clip.
					curTime = animator.GetClipTimeSecondByName("attack01");
					break;
				default:
					break;
				}
			}
			return curTime;
		}



		public override void Dead()
		{
			this.DanceOfDeath();
		}


		public override void Victory()
		{
			if(null != roleCommonObj.go)
			{
				// Turns to face the main camera before the win clip plays.
				roleCommonObj.go.transform.LookAt(Camera.main.transform);
			}
			animator.Play("win", 0f, EPlayMode.eOnce);
		}





		protected virtual void OnAnimEventCB(string evtName)
        {
            if (evtName == "HitPoint")
			{
				isBusy = true;
                // isBusy is set before this null check, so it stays set even when no message can
                // be sent.
                if (roleCommonObj == null || null == roleCommonObj.go) return;
				roleCommonObj.go.SendMessage("BeginFlyArrow", SendMessageOptions.DontRequireReceiver);
			}
		}

		protected virtual void OnArrowEffectEnd()
		{
			if(roleCommonObj != null && roleCommonObj.targetActor != null 
				&& roleCommonObj.targetActor.GetGameObject() != null
				&& effect != null)
			{
				// Re-aims desGo at the current target's object for the next shot before releasing
				// isBusy.
				effect.desGo = roleCommonObj.targetActor.GetGameObject();
			}
			isBusy = false;
		}
    }
}
