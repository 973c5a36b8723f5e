using UnityEngine;

/// <summary>
/// 摄像机平移的类型设置
/// </summary>
public enum EPanOutType
{
    eNone = 0,
    /// <summary>
    /// Each value is a single bit, so directions combine, e.g. eLeft | eTop = 0x03.
    /// </summary>
    eLeft = 0x01,
    eTop = 0x02,
    eRight = 0x04,
    eDown = 0x08,

    eForward = 0x10,
    eBackward = 0x20,

    // Names the pan clamps report the sides with.
    eMostLeft = eLeft,
    eMostRight = eRight,
    eMostLRMost = eForward,
    eMostRMost = eBackward,
    EPanOutType_LeftX = eLeft,
    EPanOutType_RightX = eRight,
}

public enum ECameraMoveState
{
    ePanWithCenter = 0,
    eFree,
    eFollowTargetMove,
    eShowing,
    eNone
}
