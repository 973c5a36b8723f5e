/*
 * Event data that carries nothing beyond its identifier; the constructor forwards EVENT_ID to
 * EventDataBase, and the class declares no fields.
 */
using System;
using Welvavex.Logic.UData;
using Welvavex.Logic.CoDef;
using Welvavex.Base.Event;
using Welvavex.Logic.BattleTeam;
using Object = UnityEngine.Object;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.Util
{
    public class Event_BattleWinOkButtonEnable : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eBattleWinOkButtonEnable;

        public Event_BattleWinOkButtonEnable() : base(EVENT_ID)
        {
        }
    }
}
