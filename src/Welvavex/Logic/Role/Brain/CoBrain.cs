/*
 * Holds only string constants. A brain matches a command by its exact text, so changing a value
 * here changes which command every brain recognises.
 */
namespace Welvavex.Logic.Role.Brain
{
    /// <summary>
    /// Names of the commands a brain takes in ExecCmd; the brains switch on these strings.
    /// </summary>
    public class CoBrain
    {
        /// <summary>
        /// Referenced as CoBrain.CmdType; each value is spelled exactly as its field name.
        /// </summary>
        public static class CmdType
        {
            public const string BackToAttack = "BackToAttack";
            public const string Fight = "Fight";
            public const string BackToDefense = "BackToDefense";
            public const string Defense = "Defense";
            public const string Raid = "Raid";
            public const string FixedPos = "FixedPos";
            public const string NewTarget = "NewTarget";
            public const string Victory = "Victory";
            public const string Move = "Move";
            public const string FixedPosSelf = "FixedPosSelf";
            public const string FightTogether = "FightTogether";
            public const string OnAttack = "OnAttack";
            public const string DefenseImmediately = "DefenseImmediately";
            public const string ReinForce = "ReinForce";
            public const string OnlyIdle = "OnlyIdle";
            public const string ReSetTarget = "ReSetTarget";
        }
    }
}
