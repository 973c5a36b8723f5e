/*
 * Shows the defeat result: all behaviour comes from BattleDottResultBase, with the lose prefab and
 * an activation sound swapped in.
 */
using Welvavex.Base.MLan;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class BattleLoseDott : BattleDottResultBase
	{
		private int resultTimerId = -1;

		public BattleLoseDott(int id) : 
			base(id)
		{
			this.prefabName = "UI/Prefab/Layer_Background/TVEBattleResultLose.prefab";
			this.activeSoundName = "SE_18.ogg";
		}
	}
}
