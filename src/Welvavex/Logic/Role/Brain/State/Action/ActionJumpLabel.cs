/*
 * Marks a jump point in an action sequence: the action always reports itself as a jump label and
 * returns the jump direction held in its parameter, which SetParameter must supply before
 * GetJumpLableType is read.
 */
namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionJumpLabelParam : ActionParameterBase
    {
        public enum EType
        {
            eLabel,
            eBackward,
            eForward,
            /// <summary>
            /// eNone has the same value as eLabel, so a parameter set to eNone reads back as
            /// eLabel.
            /// </summary>
            eNone = eLabel,
        }
        public EType jumpType = EType.eLabel;
    }
    
    public class ActionJumpLabel : ActionBase
    {
        public ActionJumpLabel()
            : base()
        {

        }

        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionJumpLabelParam)param;
        }

        public override bool IsJumpLable()
        {
            return true;
        }

        public ActionJumpLabelParam.EType GetJumpLableType()
        {
            return this.param.jumpType;
        }

        private ActionJumpLabelParam param = null;
    }
}
