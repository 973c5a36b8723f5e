/*
 * Combines pause and speed requests from four sources into the two time scales held by Clock: an
 * integer 0/1 scale for the game's C# timer and a float scale for Unity time. Each source owns one
 * factor per clock, and every Set call stores that factor and lets FreshTimeScale multiply all
 * four. A single source at 0 therefore stops its clock, and resetting one source does not resume
 * the clock while another still holds 0. Clock is written only when the product differs from its
 * current value.
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Base.Time;

namespace Welvavex.Logic.TimeClock
{
	public class GameClock
	{
		//CSharpTimerClock for LogicTimeScale
		//UnityTimer(Time.deltaTime) for GUI Component

		//time scale binding:
		//UnityTimeScale,  CSharpTimeScale
		//		1,    		     0
		//		0,			     1
		//		1,		         1
		//		x,				 -

		private int   skillScale_CSharp    = 1;
		private int   battleScale_CSharp   = 1;
		private int   newbieScale_CSharp   = 1;
		private int   applicationPause_CSharp = 1;

		private float skillScale_Unity    = 1.0f;
		private float battleScale_Unity   = 1.0f;
		private float newbieScale_Unity   = 1.0f;
		private float applicationPause_Unity = 1.0f;

		//管理全局同步器
		private static GameClock instance = null;

		private GameClock()
		{
		}

		public static GameClock GetInstance()
		{
			if(null == instance)
			{
				instance = new GameClock();
			}

			return instance;
		}

		/// <summary>
		/// Only drops the static instance, so the next GetInstance starts with every factor at 1;
		/// scales already pushed to Clock stay as they are.
		/// </summary>
		public void ShutDown()
		{
			instance = null;
		}

		public void SetCSharpTimeScale(EScaleTimeType eType ,int curScale)
		{
			// Any nonzero value is stored as 1, e.g. both 3 and -2 become 1.
			curScale = (0 == curScale)? 0 : 1;

			switch(eType)
			{
				case EScaleTimeType.eSkill:
					skillScale_CSharp = curScale; break;
				case EScaleTimeType.eBattle:
					battleScale_CSharp = curScale; break;
				case EScaleTimeType.eNewBie:
					newbieScale_CSharp = curScale; break;
				case EScaleTimeType.eAppPause:
					applicationPause_CSharp = curScale;break;
			}

			FreshTimeScale(false);
		}

		public void SetUnityTimeScale(EScaleTimeType eType, float curScale)
		{
			switch(eType)
			{
				case EScaleTimeType.eSkill:
					// Only the skill source may store a non-unit Unity scale, e.g. 0.5, which with
					// the other factors at 1 makes Unity scale 0.5. Zero is refused for this
					// source, and the other three sources are reduced to 0 or 1.
					if(0 == curScale)
						Logger.LogWarning(" not allow set UnityTime 0 by Skill! ");
					else
						skillScale_Unity = curScale;
					break;
				case EScaleTimeType.eBattle:
					curScale = (0 == curScale)? 0 : 1;
					battleScale_Unity = curScale;break;
				case EScaleTimeType.eNewBie:
					curScale = (0 == curScale)? 0 : 1;
					newbieScale_Unity = curScale;break;
				case EScaleTimeType.eAppPause:
					curScale = (0 == curScale)? 0 : 1;
					applicationPause_Unity = curScale;break;
			}

			FreshTimeScale(true);
		}

		public void ReSetCSharpTimeScale(EScaleTimeType eType)
		{
			SetCSharpTimeScale(eType , 1);
		}

		public void ReSetUnityTimeScale(EScaleTimeType eType)
		{
			SetUnityTimeScale(eType , 1.0f);
		}

	    /// <summary>
		/// transfer C# TimeScale to Unity, humanView,only for UI. maybe error when zoomTo
		/// </summary>
		public float GetSysBalanceTimeScale()
		{
			if(0 == UnityEngine.Time.timeScale)
			{
				Logger.LogError("UnityTimeScale is 0!");
				return 1.0f;
			}

			// Example: a C# scale of 1 with a Unity scale of 0.5 returns 2; with the C# clock at 0
			// it returns 0 whatever the Unity scale is.
			return GetCSharpTimeScale() / UnityEngine.Time.timeScale;
		}

		public int GetCSharpTimeScale()
		{
			return Clock.GetInstance().GetCShapeTimeScale();
		}

		public float GetUnityTimeScale()
		{
			return Clock.GetInstance().GetUnityTimeScale();
		}



		private void FreshTimeScale(bool unityScale)
		{
			if(unityScale)
			{
				float result = skillScale_Unity * battleScale_Unity
					* newbieScale_Unity *applicationPause_Unity;
				Logger.LogWarning("FreshTimeScale skillScale_Unity:" + skillScale_Unity + "  battleScale_Unity:" + battleScale_Unity
				    + "  newbieScale_Unity:" + newbieScale_Unity 
				    +"  applicationPause_Unity" + applicationPause_Unity);
				// float.Epsilon is the smallest positive float, so any difference at all makes
				// Clock update.
				if( Mathf.Abs (result - Clock.GetInstance().GetUnityTimeScale()) >= (float.Epsilon) )
				{
					Logger.LogWarning(" SetUnityTimeScale:" + result);
				    Clock.GetInstance().SetUnityTimeScale(result);
				}
			}
			else
			{
				int result = skillScale_CSharp * battleScale_CSharp
					* newbieScale_CSharp * applicationPause_CSharp;
				Logger.LogWarning("FreshTimeScale skillScale_CSharp:" + skillScale_CSharp + "  battleScale_CSharp:" + battleScale_CSharp
					+ "  newbieScale_CSharp:" + newbieScale_CSharp 
				    +"  applicationPause_CSharp" + applicationPause_CSharp);
				if(result != Clock.GetInstance().GetCShapeTimeScale())
				{
					Logger.LogWarning(" SetCSharpTimeScale:" + result);
					Clock.GetInstance().SetCShapeTimeScale(result);
				}
			}
				
		}
	}
}
