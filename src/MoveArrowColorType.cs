/*
 * Move arrow colour modes: free movement, aiming, or none.
 */
using Welvavex;
using UnityEngine;

public enum MoveArrowColorType
{
    eFree = 0, // 绿
    eAim = 1, // 红
    eNone = 2
}
