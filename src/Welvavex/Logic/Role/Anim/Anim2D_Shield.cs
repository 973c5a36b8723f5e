/*
 * Plays SixWayAnim clips named animNamePrefix plus a suffix for a 2D shield role, with no
 * projectile.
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
	public class Anim2D_Shield : Anim2D
	{
		private tk2dSpriteAnimator tk2dAnimator;

	    public Anim2D_Shield()
	    {
	    }

		override protected void Enter()
		{
			// Only fetches the animator: the base Enter steps and Anim2D's null assert are not
			// run.
			animator = roleCommonObj.go.GetComponentInChildren<SixWayAnim>();
		}

		public override void MoveStart()
		{
			animator.Play(animNamePrefix + "_run", UnityEngine.Random.Range(0f, 0.5f), EPlayMode.eLoop);
		}
		
		public override void Idle()
		{
			// Idle plays _idle once, with no random alternative.
			animator.Play(animNamePrefix + "_idle", 0, EPlayMode.eOnce);
		}
		
		public override void StartAttack(int extension_para = -1)
		{
			// The attack uses playParam.mode at the default rate, with no animFpsRatio scaling,
			// and extension_para is ignored.
			animator.Play(animNamePrefix + "_attack", 0, playParam.mode);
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
