/*
 * Stores the two sides' formation data and gathering-point positions for one formation replay.
 * SetGroup stores a new GroupData built from the given one, under A or B depending on the side.
 * The position setters copy the vector's components, and the getters return the stored values. A
 * group stays null until SetGroup has been called for its side.
 */
using System;
using System.Linq;
using Welvavex.Logic.Formation.Mgr;
using UnityEngine;
using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.PlayBack
{
    //阵法回放类
    public class PlayBackFormation
    {
        public int Id; //阵法回放Id
        //阵法数据
        GroupData groupA;
        GroupData groupB;
        //聚集点的位置
        Vector3 groupA_pos = Vector3.zero;
        Vector3 groupB_pos = Vector3.zero;
        public PlayBackFormation()
        {
        }

        //设置源数据的GroupPosA
        public void SetGroupAPos(Vector3 v)
        {
            groupA_pos.x = v.x;
            groupA_pos.y = v.y;
            groupA_pos.z = v.z;
        }
        //设置源数据的GroupPosB
        public void SetGroupBPos(Vector3 v)
        {
            groupB_pos.x = v.x;
            groupB_pos.y = v.y;
            groupB_pos.z = v.z;
        }

        //获取源数据的GroupPosA
        public Vector3 GetGroupAPos()
        {
            return groupA_pos;
        }

        //获取源数据的GroupPosB
        public Vector3 GetGroupBPos()
        {
            return groupB_pos;
        }
        

        //获取阵法groupA
        public GroupData GetGroupA()
        {
            return groupA;
        }
      
        //获取阵法groupB
        public GroupData GetGroupB()
        {
            return groupB;
        }

        //设置阵法Group
        public void SetGroup(GroupData group, EPlayerSide side)
        {
            if (side == EPlayerSide.ePlayerA)
            {
                // The stored group is a new GroupData constructed from group, not the caller's
                // instance.
                groupA = new GroupData(group);
            }
            else if (side == EPlayerSide.ePlayerB)
            {
                // Any side other than ePlayerA or ePlayerB leaves both groups unchanged.
                groupB = new GroupData(group);
            }

        }


        //打印Group中的TeamList，用来调试
        public void PrintGroupTeamList()
        {
            Debug.Log("GroupA : ");
            // Only group A's team count is logged. If SetGroup was never called for side A, groupA
            // is null and this line throws.
            Debug.Log(groupA.TeamList.Count);
        }
    }
}
