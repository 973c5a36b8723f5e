using UnityEngine;

public enum TempLocusState
{
    eBegin = 0, // 初始状态
    eStop = 1, // 移动结束状态
    eEnd = 2, // 战斗后状态 - 箭头隐藏
    eRotateAndMoveOnly = 3,
    /// <summary>
    /// eNone is 4, so the zero default is eBegin.
    /// </summary>
    eNone = 4
}
