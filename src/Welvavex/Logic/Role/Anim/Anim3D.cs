/*
 * Drives 3D role animation through an AnimationWrap found under the role's game object, using
 * fixed clip names rather than a prefix. GetAnimName maps play messages to those names, and the
 * timing queries know only the attack clip.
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
	public class Anim3D : AnimBase
	{		
	    public Anim3D()
	    {
	  
	    }

		override protected void Enter()
		{
			base.Enter();
			
			animator = roleCommonObj.go.GetComponentInChildren(typeof(AnimationWrap)) as AnimationWrap;
		}
		
		public override void MoveStart()
		{
			animator.Play("run", UnityEngine.Random.Range(0f, 0.5f), EPlayMode.eLoop);
		}

		public override string GetAnimName(EPlayAnimType msg)
		{
			// Messages not listed map to an empty string, and the attack maps to "StartAttack"
			// rather than to the attack01 or attack02 clips StartAttack plays.
			switch(msg)
			{
				case EPlayAnimType.eMoveStart:
					return "run";
				case EPlayAnimType.eIdle:
					return "idle";
				case EPlayAnimType.eOnlyIdle:
					return "idle";
				case EPlayAnimType.eBeStatic:
					return "idle";
				case EPlayAnimType.eStartAttack:
					return "StartAttack";
				case EPlayAnimType.eDead:
					return "dead";
				case EPlayAnimType.eVictory:
					return "win";
				case EPlayAnimType.eBeHit:
					return "hit";
			}
			return string.Empty;
		}
		
		public override void Idle()
		{
			string str = UnityEngine.Random.Range(0, 2) == 0 ? "idle" : "leisure";
            animator.Play(str);
		}

        protected override void OnlyIdle()
        {
            string str = "idle";
            animator.Play(str);
        }

		public override void StartAttack(int extension_para = -1)
		{
			float animSpeedRate = 1f;

			if (playParam.animFpsRatio != 1f)
			{
				animSpeedRate *= playParam.animFpsRatio;
			}

			// for 3D
			int ranNum = UnityEngine.Random.Range(0, 3);

			// ranNum is 0, 1 or 2, so attack02 plays one time in three and attack01 two times in
			// three, both with playParam.mode and the animFpsRatio rate.
			if (ranNum == 0)
			{
				animator.Play("attack02", 0, playParam.mode, animSpeedRate);
			}
			else
			{
				animator.Play("attack01", 0, playParam.mode, animSpeedRate);
			}
		}

		public override float GetAnimTime(Role.Anim.EPlayAnimType animName)
		{
			// Returns -1 with no animator or for any message but the attack, whose length is read
			// from attack01 even when attack02 played.
			float time = -1f;
			if (animator != null)
			{
				switch (animName)
				{
				case EPlayAnimType.eStartAttack:
					time = animator.GetClipTimeSecondByName("attack01");
					break;
				}
			}
			return time;
		}

		public override float GetAnimFrameFps(EPlayAnimType animName)
		{
			// Same pattern as GetAnimTime: -1 unless an animator exists and the message is the
			// attack, then the attack01 frame rate.
			float fps = -1f;
			if (animator != null)
			{
				switch (animName)
				{
					case EPlayAnimType.eStartAttack:
					fps = animator.GetClipFpsByName("attack01");
					break;
				}
			}

			return fps;
		}

        protected override void BeHit()
        {
            if (animator != null)
            {
                animator.Play("hit", 0, EPlayMode.eOnce);
            }
        }

		public override void Dead()
		{
            DanceOfDeath();
		}

		public override void Victory()
		{
			// Turns the role to face the main camera before playing win once.
			if (null != roleCommonObj.go)
			{
				roleCommonObj.go.transform.LookAt(Camera.main.transform);
			}

			animator.Play("win", 0, EPlayMode.eOnce);
		}
	}
}
