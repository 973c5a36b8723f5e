/*
 * Schedules one player side's hero skills as a cycle of SkillGroups. AddSkillInfo splits entries
 * into default ones (skill_order -1) and normal ones. Start turns them into groups keyed 1, 2, 3
 * and so on, sizes a SkillIndex to the group count and empties both lists. Each UseSkill call
 * requires that no skill is running, takes the group at the current key and purges its dead
 * entries. If the side's energy covers the whole group, it fires that group's next skill. A
 * group's end callback advances the machine to the next key, wrapping to 1.
 */
#region

using System.Collections.Generic;

using Welvavex.Base.Util;

using Welvavex.Logic.CoDef;

using Welvavex.Logic.Role;

using Welvavex.Logic.Skill;

using Welvavex.Logic.UData;

using Welvavex.Logic.Stage;
#endregion

namespace Welvavex.Logic.BattleTeam
{
    /// <summary>
    /// 技能管理模块：
    /// 负责在每次技能组使用完毕时，查询下一个技能组并使用
    /// </summary>
    public class SkillMachine
    {
        /// <summary>
        /// First group key, matching SkillIndex starting at 1; groups are keyed consecutively from
        /// here.
        /// </summary>
        public const int INDEX_INIT = 1;
        EPlayerSide playerSide = EPlayerSide.ePlayerCount;

        /// <summary>
        /// 记录战斗技能组 队列
        /// 为0，表示此组合有问题，就是 SkilllGroup没有问题但是staticList里不存在这个技能组，这种情况暂时未知
        /// </summary>
        Dictionary<int, SkillGroup> skillInfoDic = new Dictionary<int, SkillGroup>();

        /// <summary>
        /// Filled by AddSkillInfo and emptied by Start, so entries added after Start wait for the
        /// next Start.
        /// </summary>
        List<SkillInfo> normalSkillList = new List<SkillInfo>();
        List<SkillInfo> defaultSkillList = new List<SkillInfo>();

        SkillIndex skillIndex;

		private bool mCloseSkill = false;

		public bool closeSkill
		{
			set { mCloseSkill = value; }
			get { return mCloseSkill; }
		}

        ESkillMachineState mState = ESkillMachineState.ePowerOff;

        public SkillMachine(EPlayerSide aSide)
        {
            playerSide = aSide;
            mCloseSkill = false;
            InitSkillIndex();
            mState = ESkillMachineState.ePowerOff;
        }

        /// <summary>
        /// wo ta ma!! 一定要在SkillMachine成功构建后再初始化！！ 主动指定！！
        /// </summary>
        public void InitNewBeiGuide()
        {
            // Groups copy playerSide when they are created, so this override only affects groups
            // built by a later Start.
            playerSide = EPlayerSide.ePlayerB;
        }

        void InitSkillIndex()
        {
            skillIndex = new SkillIndex();
        }

        /// <summary>
        /// 构建list 等等一系列伴随性函数
        /// </summary>
        public void Start()
        {
            // Example: normal orders 2, 1, 2 plus one default entry give key 1 to order 1, key 2
            // to both order-2 entries and key 3 to the default entry. With no normal entries, each
            // default entry gets its own group from key 1.
            if (0 >= normalSkillList.Count)
            {
                UseDefaultList();
            }
            else
            {
                UseNormalList();
                if (null != defaultSkillList && 0 < defaultSkillList.Count)
                {
                    AddDefaultList();
                }
            }
            normalSkillList.Clear();
            defaultSkillList.Clear();

            Logger.LogMsg(" ---------------skillInfoDic.Count :  " + skillInfoDic.Count.ToString());
            // The index length equals the group count, so the current key cycles through 1..Count.
            // The current key is not reset, so a later Start continues from where it was.
            skillIndex.SetIndexLen(skillInfoDic.Count);

            mState = ESkillMachineState.ePowerOff;
        }

        void UseDefaultList()
        {
            skillInfoDic.Clear();

            // Only this path sorts default entries; AddDefaultList appends them in insertion
            // order.
            defaultSkillList.Sort(SkillInfo.SortSkillorder);
            int curSkillIndex = SkillMachine.INDEX_INIT;
            SkillDicAddList(defaultSkillList, curSkillIndex);
        }

        void AddDefaultList()
        {
            // Keys run 1..Count, so Count + 1 is the first free key.
            int curSkillIndex = skillInfoDic.Count + 1;
            SkillDicAddList(defaultSkillList, curSkillIndex);
        }

        /// <summary>
        /// 使用添加进的技能排列
        /// </summary>
        void UseNormalList()
        {
            skillInfoDic.Clear();
            SkillGroup curSG = null;
            int useOrderId = -1;
            // This local counter shadows the skillIndex field, which this method leaves untouched;
            // it holds the next free key.
            int skillIndex = SkillMachine.INDEX_INIT;

            // Sorting by order makes equal orders adjacent, so a new group starts whenever the
            // order changes.
            normalSkillList.Sort(SkillInfo.SortByOrder);
            foreach (SkillInfo info in normalSkillList)
            {
                if (useOrderId != info.skill_order)
                {
                    curSG = new SkillGroup(playerSide, OnGroupEnd);

                    skillInfoDic.Add(skillIndex++, curSG);

                    curSG.AddInfo(info);

                    useOrderId = info.skill_order;
                }
                else
                {
                    // skillIndex - 1 is the key of the group created most recently, because the
                    // key was post-incremented.
                    curSG = skillInfoDic[skillIndex - 1];

                    curSG.AddInfo(info);
                }
            }
        }

        /// <summary>
        /// 添加到skill字典
        /// </summary>
        /// <param name="list"> 技能list</param>
        /// <param name="curSkillIndex"> 写入字典的Index</param>
        void SkillDicAddList(List<SkillInfo> list, int curSkillIndex)
        {
            SkillGroup curSG = null;
            foreach (SkillInfo info in list)
            {
                curSG = new SkillGroup(playerSide, OnGroupEnd);
                skillInfoDic.Add(curSkillIndex++, curSG);
                curSG.AddInfo(info);
            }
        }

        /// <summary>
        ///  添加一个技能 info
        /// </summary>
        /// <param name="aSkillInfo"> 技能信息</param>
        public void AddSkillInfo(SkillInfo aSkillInfo)
        {
            // Rejects entries whose skill_order is 0 or whose legionId is 0 or less. Duplicates
            // are found by reference, since SkillInfo does not override Equals.
            if (!aSkillInfo.EnableUseSkill())
            {
                Logger.LogWarning(" skillInfo is unenabel used! ");
                return;
            }

            if (aSkillInfo.IsDefaultOrder())
            {
                if (defaultSkillList.Contains(aSkillInfo))
                {
                    Logger.LogWarning("duplicate default SkillInfo!");
                    return;
                }
                defaultSkillList.Add(aSkillInfo);
            }
            else
            {
                if (normalSkillList.Contains(aSkillInfo))
                {
                    Logger.LogWarning("duplicate normal SkillInfo!");
                    return;
                }
                normalSkillList.Add(aSkillInfo);
            }
        }

        /// <summary>
        ///  使用技能 到队列中查询，获取下一个并调用
        /// </summary>
		public void UseSkill(bool isForStory = false)
        {
            // SkillBase.state is static, so any running skill blocks this call.
            if (SkillBase.state == ESkillState.eRunning)
            {
                Logger.LogWarning("-------------------One Skill is Running! ");
                return;
            }

            if (closeSkill || null == skillInfoDic || 0 >= skillInfoDic.Count)
            {
                Logger.LogWarning("-------------------no SkillInfo Dic!");
                return;
            }
            // Moves forward, wrapping to 1, until the current key names a stored non-null group.
            while (!skillInfoDic.ContainsKey(skillIndex.CurIndex) || null == skillInfoDic[skillIndex.CurIndex])
            {
                Logger.LogWarning("------------------- wrong index! ");
                skillIndex.Update();
            }

            SkillGroup curSG = skillInfoDic[skillIndex.CurIndex];
            if (null == curSG)
            {
                Logger.Assert(false, " ------------------- null  SkillGroup!");
                skillIndex.Update();
                return;
            }
            // Dead entries are purged before the energy check so that their points do not count.
            curSG.ClearDeadSkillInfo();

            // The group's whole point sum must be covered, even though one call fires at most one
            // skill. A group of 30 and 20 points waits until the side has at least 50.
            if (curSG.energyNeeded > BattleData.GetInstance().EnergyDotDic[playerSide])
            {
                Logger.LogMsg("-------------- playerSide: " + playerSide + "energy not enough! " + curSG.energyNeeded.ToString());
                return;
            }

            curSG.UseSkill();
        }

        bool OnGroupEnd()
        {
            // Moving to the next key makes the following UseSkill call start on the next group;
            // SkillGroup discards the returned false.
            skillIndex.Update();

            return false;
        }

        public ESkillMachineState state
        {
            get { return mState; }
        }
    }

    /// <summary>
    /// 管理SkillGroup 的循环工具
    /// </summary>
    public class SkillIndex
    {
        /// <summary>
        /// A 1-based cyclic counter: with length 3, Update goes 1, 2, 3, 1. With length 0 (never
        /// set), each Update resets to 1.
        /// </summary>
        int indexLen;
        int mCurIndex;

        public SkillIndex()
        {
            mCurIndex = 1;
        }

        public int CurIndex
        {
            get { return mCurIndex; }
            // The setter does not clamp; SkillGroup.Remove decrements the index through it.
            set { mCurIndex = value; }
        }

        /// <summary>
        /// Changing the length leaves CurIndex as it is, even if it now exceeds the length.
        /// </summary>
        public void SetIndexLen(int aLen)
        {
            indexLen = aLen;
        }

        /// <summary>
        ///  更新mCurIndex
        /// </summary>
        public void Update()
        {
            Update_Increase();
        }

        /// <summary>
        /// 递增式更新
        /// </summary>
        void Update_Increase()
        {
            mCurIndex++;
            if (mCurIndex > indexLen)
            {
                mCurIndex = 1;
            }
        }

        ~SkillIndex()
        {
        }
    }
}
