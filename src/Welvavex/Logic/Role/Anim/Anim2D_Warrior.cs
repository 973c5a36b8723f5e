/*
 * Drives a melee 2D role: clips named animNamePrefix plus a suffix play on SixWayAnim, and attacks
 * spawn no projectile.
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
	public class Anim2D_Warrior : Anim2D
	{
		private tk2dSpriteAnimator tk2dAnimator;
		
	    public Anim2D_Warrior()
	    {
	  
	    }

		override protected void Enter()
		{
			// Enter skips the base Enter and looks up both the SixWayAnim and a
			// tk2dSpriteAnimator; only the first is asserted.
			animator = roleCommonObj.go.GetComponentInChildren<SixWayAnim>();
            tk2dAnimator = roleCommonObj.go.GetComponentInChildren<tk2dSpriteAnimator>();
			Logger.Assert(null != animator, string.Empty);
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
            // Picks _idle or _arder with equal chance, since the int Random.Range excludes 2;
            // OnlyIdle below always plays _idle.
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
			// The attack rate equals animFpsRatio, so 0.8 passes 0.8, and the play mode comes from
			// playParam.mode.
			float animSpeedRate = 1f;
			if (playParam.animFpsRatio != 1f)
			{
				animSpeedRate *= playParam.animFpsRatio;
			}
			animator.Play(animNamePrefix + "_attack", 0, playParam.mode, animSpeedRate);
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
	}
}
