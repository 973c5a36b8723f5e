/*
 * Accumulates casualty counts per brain type for two sides of a battle. BattleResultInfo stores a
 * dead count and a total in a two-slot array. BattleResult keeps static win and lose tables: Add
 * sends PlayerA entries to the win table and all other sides to the lose table, merging into any
 * entry of the same type. ChangeInfo swaps the tables, and Destroy clears them and the singleton
 * when the battle ends.
 */
using System.Collections.Generic;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.CoDef;
namespace Welvavex.Logic.BattleTeam.Imple
{

    /// <summary>
    /// 战斗统计信息
    /// </summary>
    public class BattleResultInfo
    {
        /// <summary>
        /// 阵亡
        /// </summary>
        public int die;

        /// <summary>
        /// 总数
        /// </summary>
        public int all =1;

        /// <summary>
        /// 信息内容
        /// </summary>
        protected float[] info = new float[2];

        /// <summary>
        /// 构造一个战斗统计
        /// </summary>
        /// <param name="_die">阵亡数</param>
        /// <param name="_all">总数</param>
        public BattleResultInfo(float _die,float _all)
        {
            // die and all serve as indices into info: die is 0 and all is 1 by initializer, so
            // slot 0 holds the dead count and slot 1 the total. For example, new
            // BattleResultInfo(3, 10) gives GetDie 3 and GetAll 10.
            info[die] = _die;
            info[all] = _all;
        }

        /// <summary>
        /// 获取阵亡数量
        /// </summary>
        /// <returns>阵亡数量</returns>
        public float GetDie()
        {
            return info[die];
        }

        /// <summary>
        /// 获取总数
        /// </summary>
        /// <returns>总数</returns>
        public float GetAll()
        {
            return info[all];
        }

        /// <summary>
        /// 增加信息
        /// </summary>
        /// <param name="_die">阵亡</param>
        /// <param name="_all">总数</param>
        public void Add(float _die, float _all) 
        {
            // Adds slot by slot; for example, (3, 10) plus (1, 5) gives (4, 15).
            info[die] += _die;
            info[all] += _all;
        }

        /// <summary>
        /// 增加信息
        /// </summary>
        /// <param name="_info">使用参数</param>
        public void Add(BattleResultInfo _info)
        {
            // Indexes the other object's array with this object's die and all values.
            Add(_info.info[die], _info.info[all]);
        }


        ~BattleResultInfo()
        {
        }
    }

    /// <summary>
    /// 战斗报告
    /// </summary>
    public class BattleResult
    {
        private BattleResult()
        {
            // The static tables already have initializers, so an existing table and its contents
            // are kept.
            if (null == winReport)
            {
                winReport = new Dictionary<EBrainType, BattleResultInfo>();
            }


            if (null == loseReport)
            {
                loseReport = new Dictionary<EBrainType, BattleResultInfo>();
            }
        }
        public static int totalA = 0;

        public static int totalB = 0;

        /// <summary>
        /// 塔血量
        /// </summary>
        public Dictionary<Welvavex.Logic.CoDef.EPlayerSide, float> TowerBlood = new Dictionary<Welvavex.Logic.CoDef.EPlayerSide, float>();

        /// <summary>
        /// 战斗胜利报告
        /// </summary>
        public static Dictionary<EBrainType, BattleResultInfo> winReport =new Dictionary<EBrainType, BattleResultInfo>();

        /// <summary>
        /// 战斗失败报告
        /// </summary>
        public static Dictionary<EBrainType,BattleResultInfo> loseReport = new Dictionary<EBrainType, BattleResultInfo>();

        /// <summary>
        /// 战斗结果信息的单件
        /// </summary>
        private static BattleResult btResult = null;

        /// <summary>
        /// change() sets these to B and A rather than toggling them.
        /// </summary>
        public string side = "A";
        public string l_side = "B";

     


        /// <summary>
        /// 获取战斗报告，如果没有就创建一份
        /// </summary>
        /// <returns>当前战斗报告</returns>
        public static BattleResult GetInstance()
        {
            if (btResult == null)
            {
                btResult = new BattleResult();
            }
            return btResult;
        }

        /// <summary>
        /// 增加报告信息
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="info">详细信息</param>
        public static void Add(EPlayerSide _side, EBrainType type,BattleResultInfo info)
        {
            // The first entry for a type stores the caller's object itself, so later merges for
            // that type modify that same object.
            if (_side == EPlayerSide.PlayerA)
            {
                if (winReport.ContainsKey(type))
                {
                    winReport[type].Add(info);
                }
                else 
                {
                    winReport.Add(type, info);
                }
               
            }
            else
            {
                if (loseReport.ContainsKey(type))
                {
                    loseReport[type].Add(info);
                }
                else
                {
                    loseReport.Add(type, info);
                }
            }
        }

        /// <summary>
        /// 转变战斗侧向
        /// </summary>
        public static void ChangeInfo()
        {
            Dictionary<EBrainType, BattleResultInfo> tempResult;
            // Only references are exchanged, so calling this twice restores the original tables.
            tempResult = winReport;
            winReport = loseReport;
            loseReport = tempResult;
            
        }
        
        public void change()
        {
            // The labels always end as B and A, while the tables swap on every call, so a second
            // call swaps the tables back but leaves the labels unchanged.
            l_side = "A";
            side = "B";

            ChangeInfo();
        }


        /// <summary>
        /// 析构战斗报告，战斗结束时要析构一次
        /// </summary>
        public static void Destroy()
        {
            // Also drops the singleton, so the next GetInstance builds a fresh one with an empty
            // TowerBlood.
            totalA = 0;
            totalB = 0;

            winReport.Clear();
            loseReport.Clear();
            btResult = null;
        }
    }
}
