/*
 * Result frame for a rob battle, used for both win and loss. On activation it subscribes GoOnGame
 * to the rob continue event and fills the frame through Ref. Ref sets whether a talent fragment
 * was gained, the win or lose header sprite, and the names and force values of the enemy and the
 * local player. Continuing sends the current stage battle back to the map, and deactivation
 * removes the subscription.
 */
using System;

using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.Res;
using UnityEngine;
using Welvavex.Logic.Stage;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
    public class PvpRobWinAndLoseFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Sprite names for the header; Ref picks one by BattleData.isVictory.
        /// </summary>
        private string winLab = "gui_battle_result_victory";
        private string loseLab = "gui_battle_result_defeated";

        public PvpRobWinAndLoseFrame(int id)
            : base(id)
        { 
        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIEventID.eRobGoOnGame] += GoOnGame;
            // Ref reads the root directly, so the prefab must already be loaded when the frame is
            // activated.
            Ref();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIEventID.eRobGoOnGame] -= GoOnGame;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/RobBattleResultWin.prefab", this, "OnLoadFinished", true);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        protected void GoOnGame(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Leaves the battle for the map through the current stage battle.
            StageBattleFactory.GetCurStageBattle().GoBattle2Map();
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            asset.AddRef();
            this.SetRoot(go);
        }

        public void Ref()
        {
            // isGet = 1(获得Talent碎片),0
            if (BattleData.GetInstance().isGet == 0)
            {
                // Sets StageHome's rob flag for the home screen. The gained branch sets the
                // treasure rob flag instead.
                StageHome.GetInstance().bHomeShowRob = true;
                GetRoot().transform.FindChild("robfragtext/notget").gameObject.SetActive(true);
                GetRoot().transform.FindChild("robfragtext/get").gameObject.SetActive(false);
            }
            else
            {
                StageHome.GetInstance().bHomeShowTreaRob = true;
                GetRoot().transform.FindChild("robfragtext/get").gameObject.SetActive(true);
                GetRoot().transform.FindChild("robfragtext/notget").gameObject.SetActive(false);
                // The fragment name is looked up in MLangMgr by its language ID from BattleData.
                GetRoot().transform.FindChild("robfragtext/get/fragname").GetComponent<UILabel>().text
                    = MLangMgr.Inst().GetText(BattleData.GetInstance().robTalLangId);
            }
            GetRoot().transform.FindChild("background/box_upLab").GetComponent<UISprite>().spriteName
                   = BattleData.GetInstance().isVictory ? winLab : loseLab;
            GetRoot().transform.FindChild("Player2/player2name").GetComponent<UILabel>().text
                = BattleData.GetInstance().enemyName;
            GetRoot().transform.FindChild("Player2/fightnum").GetComponent<UILabel>().text
                = BattleData.GetInstance().enemyForce.ToString();
            // Player1 shows the local user's stored name and show_force, while Player2 above shows
            // the enemy values from BattleData.
            GetRoot().transform.FindChild("Player1/player1name").GetComponent<UILabel>().text
                = LocalUserData.GetInstance().userListData.user_name;
            GetRoot().transform.FindChild("Player1/fightnum").GetComponent<UILabel>().text
                = LocalUserData.GetInstance().userListData.show_force.ToString();
        }
    }
}
