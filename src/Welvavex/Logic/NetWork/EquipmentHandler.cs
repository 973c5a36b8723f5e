/*
 * Sends equipment and item sell or combine requests over the socket client and applies the
 * server's reply. Each static method builds a request object and sends it with a callback. The
 * callback parses the reply into the matching response type and checks its code. On success the
 * local package data is adjusted, or replaced for the one-key sell, and an Event_EquipDataChanged
 * is raised. On failure the code is dispatched as a "nethint" event. Local counts change only
 * inside the callback, so they follow what the server accepted rather than what was requested.
 */
using UnityEngine;
using SimpleJson;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NetWork
{
    public class EquipmentHandler : MonoBehaviour
    {
        /// <summary>
        /// Sells num of the fragment with this id. The event argument is 1 on success and -1 on
        /// failure, so listeners can tell the two outcomes apart.
        /// </summary>
        public static void FragSell(int id, int num)
        {
            CTSsellEqptChip _send = new CTSsellEqptChip();
            _send.EqptChipID = id;
            _send.Quantity = num;
            SocketClient.ShareInstance().SendMsg(_send, delegate(JsonObject data)
            {
                STCsellEqptChip _recive = new STCsellEqptChip();
                _recive.Parse(data);
                if (_recive.code == ErrorCode.OK)
                {
                    // Deducts from the local fragment count only after the server reports OK. It
                    // uses the same id and num that were sent, which the closure captures.
                    LocalUserData.GetInstance().mPlayerPackageData.FragMinsItemNum(id, num);
                    Base.Event.IEventFactory.GetInstance().SendEvent(new Util.Event_EquipDataChanged(1));
                }
                else
                {
                    Base.Event.IEventFactory.GetInstance().SendEvent(new Event_EquipDataChanged(-1));
                    EventSystem.Instance().DispatchEvent("nethint", _recive.code);
                }
            }
            );
        }

        /// <summary>
        /// Asks the server to combine the fragment with this id. Unlike the sell methods, it
        /// changes no local package count, and the event argument is 0 in both branches.
        /// </summary>
        public static void FragChip(int id)
        {
            CTScombineEqptChip _send = new CTScombineEqptChip();
            _send.EqptChipID = id;
            SocketClient.ShareInstance().SendMsg(_send, delegate(JsonObject data)
            {
                STCcombineEqptChip _recive = new STCcombineEqptChip();
                _recive.Parse(data);
                if (_recive.code == ErrorCode.OK)
                {
                    Base.Event.IEventFactory.GetInstance().SendEvent(new Util.Event_EquipDataChanged(0));
                }
                else
                {
                    Base.Event.IEventFactory.GetInstance().SendEvent(new Util.Event_EquipDataChanged(0));
                    EventSystem.Instance().DispatchEvent("nethint", _recive.code);
                }
            }
            );
        }

        //Net_PropSell
        public static void PropSell(int id, int num)
        {
            // Same flow as FragSell, but for props. On OK the local count drops by num through
            // MinsItemNum instead of FragMinsItemNum.
            CTSsellProp _send = new CTSsellProp();
            _send.Prop_id = id;
            _send.Quantity = num;
            SocketClient.ShareInstance().SendMsg(_send, delegate(JsonObject data)
            {
                STCsellProp _recive = new STCsellProp();
                _recive.Parse(data);
                if (_recive.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().mPlayerPackageData.MinsItemNum(id, num);
                    Base.Event.IEventFactory.GetInstance().SendEvent(new Util.Event_EquipDataChanged(1));
                }
                else
                {
                    Base.Event.IEventFactory.GetInstance().SendEvent(new Event_EquipDataChanged(-1));
                    EventSystem.Instance().DispatchEvent("nethint", _recive.code);
                }
            }
            );
        }

        public static void QuickSell()
        {
            CTSsellEqpt1Key _send = new CTSsellEqpt1Key();
            // The screen stays blocked from before the send until the reply has been parsed.
            UIUtil.BlockScreenForWaiting(true);
            SocketClient.ShareInstance().SendMsg(_send, delegate(JsonObject data)
            {
                STCsellEqpt1Key _recive = new STCsellEqpt1Key();
                _recive.Parse(data);
                // Unblocking happens before the code check, so the screen is released on both
                // success and failure.
                UIUtil.BlockScreenForWaiting(false);
                if (_recive.code == ErrorCode.OK)
                {
                    // Instead of subtracting counts, this replaces the whole local package with
                    // the one in the reply. The event then carries the reply's SoldGold value
                    // rather than a status flag.
                    LocalUserData.GetInstance().mPlayerPackageData.UpdatePackage(_recive.Package);
                    Base.Event.IEventFactory.GetInstance().SendEvent(new Util.Event_EquipDataChanged(_recive.SoldGold));
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", _recive.code);
                }
            }
            );
        }
    }
}
