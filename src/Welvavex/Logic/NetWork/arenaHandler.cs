/*
 * Sends a list request built from a refresh flag and a type through the shared socket client. On
 * an OK reply it stores the returned list in local user data under that type and raises
 * Event_ArenaDataChanged with both values; any other code is dispatched as a Nethint game event.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using SimpleJson;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.NetWork
{
    public class arenaHandler
    {
        public static void ShowRankList(int isRef,int type)
        {

            //创建CTS
            CTSgetShopList ctsSo = new CTSgetShopList();
            ctsSo.Refresh = isRef;
            ctsSo.Type = type;

            //发送网络请求
            SocketClient.ShareInstance().SendMsg(ctsSo, (sData) =>
            {
                STCgetShopList stc = new STCgetShopList();
                stc.Parse(sData);
                if(stc.code == ErrorCode.OK)
                {

                    // type comes from the enclosing call, so the stored list and the event use the
                    // requested type, not anything in the reply.
                    LocalUserData.GetInstance().RefArenaShop(stc.List,type);
                    IEventFactory.GetInstance().SendEvent(new Event_ArenaDataChanged(isRef,type));
                }
                else
                {
                    EventSystem.Instance().DispatchEvent(GameEvent.Nethint,stc.code);
                }
            });

        }
    }
}
