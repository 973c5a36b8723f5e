using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Base.Event;
using Welvavex.Base.MLan;
using Welvavex.Base.Res;
using Welvavex.Base.Time;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Logger = Welvavex.Base.Util.Logger;
using EPlayerSide = Welvavex.Logic.CoDef.EPlayerSide;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 卡牌对战界面: before a battle the five cards of each side make a poker hand. The stronger
    /// hand wins the passive skill of that hand for its side (Event_CardFightEnd, which the battle
    /// stage applies); equal hands give no winner. The screen closes by itself after showTime ms,
    /// and onFrameDeactive is called once when it closes.
    /// </summary>
    public class CardFightFrame : GUIFrameDefaultImpl
    {
        public delegate void FrameDeactiveCB();
        public FrameDeactiveCB onFrameDeactive;

        public int showTime = 3000;

        private int closeTimerId = -1;

        public CardFightFrame(int id) : base(id)
        {
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/CardFight.prefab", this, "OnLoadFinished", true);
        }

        void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            GameObject go = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(go);
        }

        public override void OnActive()
        {
            base.OnActive();

            EShowHand playerHand = GetSideHand(BattleData.GetInstance().playerRoleDic);
            EShowHand enemyHand = GetSideHand(BattleData.GetInstance().enemyRoleDic);
            ShowHand("left/patterns", playerHand);
            ShowHand("right/patterns", enemyHand);

            // The hand's text id follows the hand's strength (suits of a flush count the same).
            int playerRank = Formula_cs.CalculateShowHand(playerHand);
            int enemyRank = Formula_cs.CalculateShowHand(enemyHand);

            Util.Event_CardFightEnd evt = new Util.Event_CardFightEnd();
            evt.winSide = EPlayerSide.ePlayerCount;
            if (playerRank > enemyRank)
            {
                evt.winSide = EPlayerSide.ePlayerA;
                evt.proPro = Formula_cs.GetPassiveSkillByID((int)playerHand);
            }
            else if (enemyRank > playerRank)
            {
                evt.winSide = EPlayerSide.ePlayerB;
                evt.proPro = Formula_cs.GetPassiveSkillByID((int)enemyHand);
            }
            IEventFactory.GetInstance().SendEvent(evt);

            TimerFactory.GetInstance().CreateAndStart(showTime, Close, out closeTimerId, false, false, true);
        }

        public override void OnDeactive()
        {
            if (-1 != closeTimerId)
            {
                TimerFactory.GetInstance().Stop(closeTimerId);
                closeTimerId = -1;
            }
            base.OnDeactive();

            FrameDeactiveCB cb = onFrameDeactive;
            onFrameDeactive = null;
            if (null != cb)
            {
                cb();
            }
        }

        private void Close()
        {
            closeTimerId = -1;
            GUIFrameMgrFactory.GetInstance().Deactive(GetID(), true);
        }

        /// <summary>
        /// The side's cards renumbered 1..n and filled up to five, as the formation screens rank
        /// them; roles without a card are left out.
        /// </summary>
        private EShowHand GetSideHand(Dictionary<int, RoleData> roleDic)
        {
            Dictionary<int, RoleData> cards = new Dictionary<int, RoleData>();
            int index = 0;
            if (null != roleDic)
            {
                foreach (KeyValuePair<int, RoleData> kvp in roleDic)
                {
                    if (null != kvp.Value && null != kvp.Value.cardInfoData && cards.Count < 5)
                    {
                        cards.Add(++index, kvp.Value);
                    }
                }
            }
            UtilForFrame.AddCards(cards);
            return Formula_cs.CalculateShowHand(cards, null);
        }

        private void ShowHand(string path, EShowHand hand)
        {
            if (null == GetRoot())
            {
                Logger.LogWarning("CardFightFrame: no root");
                return;
            }
            Transform tran = GetRoot().transform.FindChild(path);
            UILabel label = null == tran ? null : tran.GetComponent(typeof(UILabel)) as UILabel;
            if (null != label)
            {
                label.text = MLangMgr.Inst().GetText(Formula_cs.CalculateShowHand(hand));
            }
        }
    }
}
