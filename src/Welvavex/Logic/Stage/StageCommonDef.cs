/*
 * Holds one string constant that stage code shares as a message name.
 */
using UnityEngine;

namespace Welvavex.Logic.Stage
{
    public class StageCommonDef
    {
        /// <summary>
        ///  点击建筑物消息
        /// </summary>
        public const string ClickBuildingMsg = "Tremble";
    }
}
