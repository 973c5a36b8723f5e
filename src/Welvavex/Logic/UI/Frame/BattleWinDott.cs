/*
 * Win variant of the dott result screen: it sets activeSoundName to SE_19.ogg and otherwise
 * inherits everything from BattleDottResultBase.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.Time;
using Welvavex.Logic.Audio.Mgr;

namespace Welvavex.Logic.UI.Frame
{
    public class BattleWinDott : BattleDottResultBase
    {
        public BattleWinDott(int id)
            : base(id)
        {
			activeSoundName = "SE_19.ogg";
        }
    }
}
