/*
 * Registers handlers for two server broadcast routes and turns their payloads into client-side
 * notices. RegisterPushData is the entry point and registers both. "pushNotify" shows a message
 * box holding either a localized text looked up by numeric id or the raw message, then records
 * that text through IndulgeFactory. "pushLiveMessage" feeds the scrolling marquee through
 * MarqueeData, then raises a MarqueeMessage event. Both handlers catch every exception and report
 * its stack trace through Logger.Assert, so a malformed payload does not escape the callback.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Welvavex.Base.Event;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using SimpleJson;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NetWork
{
    /// <summary>
    /// 处理服务器的推送消息
    /// </summary>
    public class ServerPushNotify
    {
        static ServerPushNotify instance;

        ServerPushNotify()
        {

        }

        public static ServerPushNotify GetInstance()
        {
            if (instance == null)
            {
                instance = new ServerPushNotify();
            }
            return instance;
        }

        public void RegisterPushData()
        {
            RegisterPushNotifyData();
            RegPushLiveMes();
        }
        //系统通知
		public void RegisterPushNotifyData()
        {
			SocketClient.ShareInstance().RegisterBroadcastEvent("pushNotify", delegate(JsonObject jo)
                { 
                    try
                    {
						// Convert.ToInt32 accepts whichever numeric type the JSON parser produced,
						// where a direct cast might not.
						int messageType = Convert.ToInt32(jo["messageType"]);
						// The as cast yields null when message is not a string.
						string message = jo["message"] as string;
                        string info = string.Empty;
                        //文本
                        if ((int)EPushMeesageType.eAnyText == messageType)
                        {
							// For eAnyText, message holds a numeric text id. A non-numeric string
							// throws FormatException here, which the catch below reports.
							info = MLangMgr.Inst().GetText(Convert.ToInt32(message));
                        }
                        //类
                        else
                        if ((int)EPushMeesageType.eClassName == messageType)
                        {
                            info = message;
                        }
                        else
                        {
                            // Unknown types are reported and dropped before any box is shown or
                            // text is recorded.
                            Base.Util.Logger.Assert(false, " not found EPushMeesageType fit id:" + messageType.ToString());
                            return;
                        }
                        MessageBox.Show(info, EMsgBoxType.eOkBtn);

						// Records exactly the text that was shown in the box.
						IndulgeFactory.GetInstance().RecordText(info);

                      
                    }
                    catch (Exception ex)
                    {
                        Base.Util.Logger.Assert(false, ex.StackTrace);
                    }
                });
        }

        /// <summary>
        /// 游戏内滚动公告
        /// </summary>
		public void RegPushLiveMes()
        {
            SocketClient.ShareInstance().RegisterBroadcastEvent("pushLiveMessage", delegate(JsonObject jo)
            {              
                Base.Util.Logger.LogError("Marquee jo=：" + jo.ToString());
                try
                {
                    //将收到的消息转化成内存格式
                    string cont = string.Empty;
                    List<string> parameter = new List<string>();
                    // Reading message through ToString lets a numeric JSON value work as well as a
                    // string.
                    cont = jo["message"].ToString();
                    if (jo.ContainsKey("variable"))
                    {
                        // variable is optional. Each entry is stringified with line breaks
                        // replaced by spaces, so no parameter contains a line break.
                        var temp = jo["variable"] as List<object>;
                        for (int i = 0; i < temp.Count; ++i)
                        {
                            parameter.Add(temp[i].ToString().Replace('\n', ' '));
                        }
                    }
                    int idMark;
                    // A message that parses as an int is treated as an id and passed with the
                    // parameters to DealLiveMesData; any other text is queued as is, with line
                    // breaks replaced. For example, "42" takes the id path and "Hello" takes the
                    // plain-text path.
                    if ( int.TryParse( cont, out idMark) )
                    {
                        MarqueeData.GetInstance().DealLiveMesData(idMark, parameter);
                    }
                    else
                    {
                        MarqueeData.GetInstance().AddStringMes(cont.Replace('\n', ' '));
                    }
                    // Raised after the data is stored, in both branches.
                    Base.Event.IEventFactory.GetInstance().SendEvent(new EventDataBase((int)EEventID.MarqueeMessage));
                }
                catch (Exception ex)
                {
                    Base.Util.Logger.Assert(false, ex.StackTrace);
                }             
            });
        }

    }



}
