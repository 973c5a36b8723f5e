/*
 * Long-lived modal block driven by UI_WaitBLOCK events; its handler is registered once at init and
 * removed on destroy. Enabling shows the modal with the card texture hidden and schedules the card
 * to appear after 2000 ms. Disabling hides the card and deactivates the frame. m_blockSeq is
 * bumped on every event, and a timer shows the card only if no later event has arrived, so a timer
 * left over from an earlier block cannot show it.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Base.Time;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    //一个常驻的UI,用于显示block 2秒,只用于 game logic的block
    public class WaitingBlockFrame : GUIFrameDefaultImpl
    {

        /// <summary>
        /// Counts block events so that timer callbacks can detect that they are stale.
        /// </summary>
        private int m_blockSeq = 0;

        public WaitingBlockFrame(  int id ) : base(id)
        {
        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();           
            IEventFactory.GetInstance().RegisterEvent((ushort)GameEventID.UI_WaitBLOCK , OnWaitingBlockEvent );
        }

        public override void OnDestroy()
        {
            IEventFactory.GetInstance().UnregisterEvent((ushort)GameEventID.UI_WaitBLOCK, OnWaitingBlockEvent);
            base.OnDestroy();
        }

        public override void OnActive()
        {
            base.OnActive();
        }


        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // Loaded synchronously, so the root is set before OnLoadAsset returns; the added
            // reference is not stored.
            AssetRef asset = IResFact.Inst().LoadAssetImmediately( "Default/WaitingFrame.prefab", true);
            asset.AddRef();

            GameObject obj = InstantiateFrame(asset.Asset);
            SetRoot( obj );
        }

        /// <summary>
        /// Like hideBlock, does nothing until a root is set.
        /// </summary>
        void showBlock()
        {
            if (null != GetRoot())
            {
                GetRoot().transform.FindChild("background/card/card").GetComponent<UITexture>().enabled = true; ;
            }
        }

        private void hideBlock()
        {
            if (null != GetRoot())
            {
                GetRoot().transform.FindChild("background/card/card").GetComponent<UITexture>().enabled = false;
            }
        }

         /// <summary>
         /// Enabling shows this frame at once, but the card texture only appears after 2000 ms, so
         /// short waits show no visible card.
         /// </summary>
         private void OnWaitingBlockEvent(EventDataBase data )
        {
             Event_WaitingBlock eventData = (Event_WaitingBlock)data;
             if (eventData.enable == true)
             {
                 //Block active & show 2s
                 m_blockSeq++;
                 hideBlock();
                 GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eWaitingBlockFrame, true);
                 int time_2s = 0;
                 // Captures this block's number. If enable (seq 1) is followed within 2 s by
                 // disable (seq 2), the timer sees 1 != 2 and does nothing.
                 int seq = m_blockSeq;
                 Void_Void c = new Void_Void(() => { if (seq == m_blockSeq) showBlock(); });
                 TimerFactory.GetInstance().CreateAndStart(2000, c, out time_2s, false, false, true);
             }
             else
             {
                 //Block deactive
                 m_blockSeq++;
                 hideBlock();
                 GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eWaitingBlockFrame, true);
             }                    
        }





    }
}
