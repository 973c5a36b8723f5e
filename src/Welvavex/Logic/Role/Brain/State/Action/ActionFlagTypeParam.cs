/*
 * Parameter telling flag actions to drive a legion brain (eLegion) or a flag brain; the default is
 * eNone.
 */
using System;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionFlagTypeParam : ActionParameterBase
    {
        public enum EType
        {
            eLegion = 1,
            eTeam = 2,
            eNone = 3,
        }

        public EType flagType = EType.eNone;

        public ActionFlagTypeParam()
        {
        }
    }
}
