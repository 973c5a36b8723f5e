/*
 * Builds guide 1 as a single step group holding one Step_Cartoon step.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
	//1、进入游戏开始动画
	public class Guide_BeginCartoon : GuideBase
	{
		public const int GUIDE_ID = 1;
		public Guide_BeginCartoon() : base(GUIDE_ID)
		{
			stepMgr.AppendGroup();

				var cartoon = new Step_Cartoon(){}.AppendTo(stepMgr);
		}
	}
}
