/*
 * Kinds of formation change: 0 for none, then role, location and order as 1 to 3.
 */
using UnityEngine;

namespace Welvavex.Logic.Formation
{
    public enum EFormInfoChangeType
    {
        eNone = 0,      //暂时无设置
        eRole = 1,      //修改英雄卡牌
        eLoc = 2,       //修改位置
        eIdx = 3,       //修改顺序
    }
}
