/*
 * Holds arena and plunder view data: a rank wrapper, plunder target and defence lineups, and two
 * countdowns. RobTarget and ArenaTime each start one timer with interval 1000 through the shared
 * TimerFactory and keep its id in a private field. Each tick runs the optional timeCb first, then
 * lowers timeLength toward zero. RobTarget keeps ticking at zero until StopTime is called, while
 * ArenaTime stops itself once it reaches zero.
 */
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
    public class ArenaListRe
    {
        public playerArenaRank m_playerArenaRank;
    }

    public class RobTarget
    {
        public Void_Void timeCb;
        public int timeLength;
        public List<playerShowInfo> show;
        public List<int> success;
        private int time = -1;
        /// <summary>
        /// The time &lt; 0 check stops a second call from creating another timer. StopTime does not
        /// reset time to -1, so once an id is stored, later calls create nothing.
        /// </summary>
        public void StarMarquee()
        {
            if (0 > time)
            {
                Base.Time.TimerFactory.GetInstance().CreateAndStart(1000, TimeCb, out time, true, true, true);
            }
        }
        /// <summary>
        /// The callback runs before the decrement, so it sees the value from before this tick.
        /// Starting at 3, it sees 3, 2, 1, 0, 0, and the value is clamped at 0 rather than going
        /// negative.
        /// </summary>
        public void TimeCb()
        {
            if (null != timeCb)
            {
                timeCb();
            }
            if (0 >= timeLength )
            {
                timeLength = 0;               
            }
            else
            {
                --timeLength;
            }
        }
        /// <summary>
        /// The timer is removed only if the factory still reports it as running.
        /// </summary>
        public void StopTime()
        {
            if ( Base.Time.TimerFactory.GetInstance().IsRunning(time))
            {
                Base.Time.TimerFactory.GetInstance().Remove(time);
            }
        }
    }
    public class RobArena
    {
        public List<playerForm> form;
        public List<playerCard> card;
        public playerBuilding building;
        public List<formInfo> npcinfo;
    }

    public class ArenaTime
    {
        public Void_Void timeCb;
        public int timeLength;
        public int timelength
        {
            get { return timeLength; }
            set { timeLength = value; }
        }
        private int time = -1;
        public void StarMarquee()
        {
            if (0 > time)
            {
                Base.Time.TimerFactory.GetInstance().CreateAndStart(1000, TimeCb, out time, true, true, true);
            }
        }
        /// <summary>
        /// This runs in the same order as RobTarget.TimeCb but also ends the countdown. Starting at
        /// 2, the callback sees 2, 1, 0, and the tick that sees 0 calls StopTime.
        /// </summary>
        public void TimeCb()
        {
            if (null != timeCb)
            {
                timeCb();
            }
            if (0 >= timeLength)
            {
                timeLength = 0;
                StopTime();
            }
            else
            {
                --timeLength;
            }
        }
        public void StopTime()
        {
            if (Base.Time.TimerFactory.GetInstance().IsRunning(time))
            {
                Base.Time.TimerFactory.GetInstance().Remove(time);
            }
            
        }
    }
   
}
