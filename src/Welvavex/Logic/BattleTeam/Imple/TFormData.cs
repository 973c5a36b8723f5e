/*
 * Holds one row of a formation table: a role type string, a group id, and the positions where
 * flags stand at one spawn point.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Logic.BattleTeam.Imple
{
    /// <summary>
    /// 一个TFormData对象代表阵型里的某个产兵点的一次内容
    /// 所以一个阵型表格包含了好多行，每行的结构相同
    /// 所以我们用一个TFormData 的List 来装表格的每一行
    /// 
    /// 
    /// 每个产兵点可以放五个Flag，那么formPos就有5个V3，记录Flag所站位置
    /// 
    /// </summary>
    public class TFormData
    {
        public string strRoleType;
        public int grpId;
        public List<Vector3> formPos;
    }
}
