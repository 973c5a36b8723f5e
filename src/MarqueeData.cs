/*
 * Queues scrolling banner messages in three priority lists and hands the display one message at a
 * time. Table-driven messages arrive through DealLiveMesData and plain strings through
 * AddStringMes. Two repeating timers started by StartMarquee add the scheduled and GM messages
 * through AddStringMes. Every path that queues a message appends it and then trims that list to
 * ten entries. The display reads the head of the highest non-empty list with GetCurrLiveMes and
 * reports back with PlayFinish, which counts down the remaining plays and removes the message at
 * the end.
 */
using System.Collections.Generic;
using Welvavex.Base.MLan;
using Welvavex.Base.Db;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using System;
using Welvavex.Base.Event;
using Welvavex.Base.Time;

public class MarqueeData
{

	private const int MAXMESCOUNT = 10;//最大数据个数
    private const int STRPLAYCOUNT = 1;////字符直接播报，播报次数
	private const string MARQUEETYPETWO = "2";//定时信息
	private const string MARQUEETYPETHREE = "3";//GM信息
    private const int FIVEMINUTES = 300000;//5分钟
    private const int TENMINUTES = 600000; //10分钟
	private static MarqueeData inst;
	private static Dictionary<string, int> kd;

	/// <summary>
	/// Each list is first in, first out: new messages go to the end, the head is what gets shown,
	/// and trimming drops the head.
	/// </summary>
	private List<MarqueeMesData> HigPriority = new List<MarqueeMesData>();//高优先级信息队列
	private List<MarqueeMesData> MidPriority = new List<MarqueeMesData>();//中优先级信息队列
	private List<MarqueeMesData> LowPriority = new List<MarqueeMesData>();//低优先级信息队列
	/// <summary>
	/// Holds the id returned by the timer factory; -1 is the value before StartMarquee runs and
	/// after Shutdown.
	/// </summary>
	public int time2 = -1;//type2计时器
	public int time3 = -1;//type3计时器

	/// <summary>
	/// 退出游戏，清空所有数据
	/// </summary>
	public void Shutdown()
	{
		HigPriority.Clear();
		MidPriority.Clear();
		LowPriority.Clear();

        TimerFactory.GetInstance().Remove(time2);
        TimerFactory.GetInstance().Remove(time3);

		time2 = -1;
		time3 = -1;
}

	/// <summary>
	/// 获取喇叭系统数据
	/// </summary>
	public static MarqueeData GetInstance()
	{
		if (inst == null)
        {
			inst = new MarqueeData();
		}

		return inst;
	}

	/// <summary>
	/// 负责将广播信息放入对应的队列中
	/// </summary>
	/// <param name="id">对应数据表中的id</param>
	public void DealLiveMesData(int id,List<string> argsList)
    {
        if (!EnableAddMsg(string.Empty))
            return;
		broadcast_info.broadcast_info_data data = broadcast_info.GetDataById (id);
		if (data == null)
        {
            Logger.Assert(false, "broadcast_info id：" + id + " not fond");
			return;
		}

		int level = LocalUserData.GetInstance().userListData.level;
        bool bCheckLevel1 = level >= data.LV1_min && level <= data.LV1_max;
        bool bCheckLevel2 = level >= data.LV2_min && level <= data.LV2_max;
        if (bCheckLevel1 || bCheckLevel2)
        {
			MarqueeMesData dat = new MarqueeMesData();
			dat.Number = data.num;


			if (argsList != null && argsList.Count > 0)
            { 
				string[] args = argsList.ToArray();
                string arg;
                int nMax = args.Length;
                for (int i = 0; i < nMax; i++)
                {
                    arg = args[i];
                    // An argument starting with '$' carries a numeric id. TrimStart strips every
                    // leading '$', so "$$42" and "$42" both give 42, which Formula_cs turns into a
                    // name and MLangMgr turns into localized text. Other arguments pass through
                    // unchanged, and a non-numeric remainder makes int.Parse throw with nothing
                    // here to catch it.
                    if (arg.StartsWith("$"))
                    {
                        arg = MLangMgr.Inst().GetText(Formula_cs.GetLangNameByID(int.Parse((arg.TrimStart('$')))));
                    }
                    args[i] = arg;
                }
				dat.Message = MLangMgr.Inst().GetTextById(data.messag_id, args);
				
			}
			else {
				dat.Message = MLangMgr.Inst().GetText(data.messag_id);
			}
			
			// An empty message only raises an assertion; the entry is still queued below.
			if (string.IsNullOrEmpty(dat.Message))
            {
                Logger.Assert(false, "MultiLangMgr id：" + data.messag_id + " not fond");
			}

            // Both level ranges are inclusive. With LV1 10–20 and LV2 15–30, level 18 matches both
            // and takes priority1, while level 25 matches only LV2 and takes priority2.
            int nPriority = bCheckLevel1 ? data.priority1 : data.priority2;
            // Any priority other than 1, 2 or 3 leaves the message unqueued.
            switch (nPriority)
            {
                case 1:
                    HigPriority.Add(dat);
                    DeleteMoreDate(HigPriority);
                    break;
                case 2:
                    MidPriority.Add(dat);
                    DeleteMoreDate(MidPriority);
                    break;
                case 3:
                    LowPriority.Add(dat);
                    DeleteMoreDate(LowPriority);
                    break;
				default:
						break;
			}
		}
	}

	/// <summary>
	/// 删除多余数据
	/// </summary>
	public void DeleteMoreDate(List<MarqueeMesData> list)
    {
		// This runs right after every single Add, so removing one entry keeps a list at ten: the
		// eleventh add drops the oldest, at index 0.
		if (list.Count > MAXMESCOUNT)
        {
			list.RemoveAt (0);
		}
	}

	/// <summary>
	/// 添加翻滚字幕显示数据
	/// </summary>
	/// <param name="mes">需要显示的字幕内容</param>
	public void AddStringMes(string mes)
    {
        MarqueeMesData mesData = new MarqueeMesData();
		mesData.Message = mes;
		// One play only, and the message always goes ahead of anything waiting in the middle or
		// low lists.
		mesData.Number = STRPLAYCOUNT;
		HigPriority.Add(mesData);
		DeleteMoreDate (HigPriority);
	}

	/// <summary>
	/// 获取当前需要显示的字幕
	/// </summary>
	/// <returns>字幕数据</returns>
	public MarqueeMesData GetCurrLiveMes()
    {
		// Returns the head without removing it, so the same object comes back until PlayFinish is
		// called with it. The newline replacement changes the stored object itself.
		MarqueeMesData nMarqueeMesData = null;
		if (HigPriority.Count == 0)
        {
			nMarqueeMesData = null;	
		}
        else
        { 
			nMarqueeMesData = HigPriority [0];
		}
		if (nMarqueeMesData == null)
        {
			if (MidPriority.Count == 0)
            {
				nMarqueeMesData = null;	
			}
            else 
			{ 
				nMarqueeMesData = MidPriority [0];
			}
		}
		if (nMarqueeMesData == null)
        {
			if (LowPriority.Count == 0)
            {
				nMarqueeMesData = null;	
			}
            else 
			{ 
				nMarqueeMesData = LowPriority [0];
			}
		}
		if(nMarqueeMesData!=null)
			nMarqueeMesData.Message = nMarqueeMesData.Message.Replace('\n',' ');
		return nMarqueeMesData;
	}

	public void PlayFinish(MarqueeMesData data)
    {
		// Number counts the remaining plays. A message with Number 3 is returned three times,
		// dropping to 2, then 1, and is then removed; a Number of 0 or below removes it after one
		// play. Contains and Remove compare by reference, so pass the instance that GetCurrLiveMes
		// returned.
		if (data.Number > 1)
        {
			data.Number--;
		}
        else if (HigPriority.Contains(data))
        { 
			HigPriority.Remove(data);
		}
        else if (MidPriority.Contains(data))
        { 
			MidPriority.Remove(data);
		}
        else if (LowPriority.Contains(data))
        { 
			LowPriority.Remove(data);
		}
	}

	/// <summary>
	/// 添加Type2广播信息
	/// </summary>
	public void AddType2Mes()
    {
        if (!EnableAddMsg(MARQUEETYPETWO))
            return;
        // Any exception from the lookup or parsing is caught and reported as an assertion instead
        // of leaving this timer callback.
        try
        {
            string stringID = GetBroadMesIDByTri(MARQUEETYPETWO);
            if (!string.IsNullOrEmpty(stringID))
            {
                string strMsg = MLangMgr.Inst().GetText(int.Parse(stringID));
                AddStringMes(strMsg);
                IEventFactory.GetInstance().SendEvent(new EventDataBase((int)ELogicDataNotify.Event_20));
            }
        }
        catch (Exception ex)
        {
            Logger.Assert(false, "Marquee ex.Message type2=：" + ex.Message);

        }
	}
    /// <summary>
    /// 添加Type3广播信息
    /// </summary>
    public void AddType3Mes()
    {
        // Type 3 messages are added only once the user's login state is eEntryAlready.
        if (!EnableAddMsg(MARQUEETYPETHREE))
            return;
        try
        {
            string stringID = GetBroadMesIDByTri(MARQUEETYPETHREE);
            if (!string.IsNullOrEmpty(stringID))
            {
                // The localized text is formatted with one argument taken from the current entry
                // info.
                string strMsg = MLangMgr.Inst().GetTextById(int.Parse(stringID), new string[] { LocalUserData.GetInstance().currEntryInfo.operatingQQ });
                AddStringMes(strMsg);
                IEventFactory.GetInstance().SendEvent(new EventDataBase((int)ELogicDataNotify.Event_20));

            }
        }
        catch (Exception ex)
        {
            Logger.Assert(false, "Marquee ex.Message type3=：" + ex.Message);

        }
    }
	public string GetBroadMesIDByTri(string trigger)
	{
        // Matches rows whose "open" column equals the trigger and uses only the first match's
        // message id; with no match, the empty string tells callers to skip.
        List<broadcast_info.broadcast_info_data> stringIdList = broadcast_info.GetDataByQuery(new string[] {"open"}, new string[] { "=" }, new string[] { trigger });
        if (stringIdList != null && stringIdList.Count > 0)
        { 
			return stringIdList[0].messag_id.ToString();
		}
		return string.Empty;
	}

    /// <summary>
    /// 是否允许添加此类型的广播数据
    /// <param name='trigger'>
    /// 广播数据类型
    /// </param>
    /// </summary>
    public bool EnableAddMsg(string trigger)
    {
        switch (trigger)
        { 
            case MARQUEETYPETHREE:
                return ELoginState.eEntryAlready == LocalUserData.GetInstance().eUserLoginState;        
            default:
                return true;
        }
    }
    /// <summary>
    /// Starts the marquee.
    /// </summary>
    public void StartMarquee()
    {
        TimerFactory.GetInstance().CreateAndStart(FIVEMINUTES, new Void_Void(AddType2Mes), out time2, true, true, false);
        // The ten-minute type 3 timer starts only when the game config exists and its broadcast
        // flag is 1; otherwise time3 keeps its previous value.
        if (null != LocalUserData.GetInstance().currGameConfig && LocalUserData.GetInstance().currGameConfig.broadcast == 1)
        {
            Logger.LogError("time3 start star,time3=" + time3.ToString());
            TimerFactory.GetInstance().CreateAndStart(TENMINUTES, new Void_Void(AddType3Mes), out time3, true, true, false);
        }
        else
        {
            Logger.LogError("Error:MarqueeMesData StarMarquee time3 is =-1");
        }
    }
    /// <summary>
    ///  停止播放
    /// </summary>
    public void StopMarquee()
    {
        // Unlike Shutdown, this leaves the queues and the stored timer ids as they are.
        TimerFactory.GetInstance().Remove(time2);
        TimerFactory.GetInstance().Remove(time3);
    }
}


/// <summary>
/// 跑马灯字幕数据
/// </summary>
public class MarqueeMesData
{
	/// <summary>
	/// 字幕数据
	/// </summary>
	public string Message{get;
		set;}
	/// <summary>
	/// 播放次数
	/// </summary>
	public int Number{ get;
		set;}
}
