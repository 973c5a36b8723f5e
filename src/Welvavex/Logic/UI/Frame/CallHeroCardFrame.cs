/*
 * A confirmation dialog for summoning a role's hero card with collected soul. Init shows the
 * role's name and gold cost, and Yes checks soul and gold before sending the summon request. The
 * role is picked by page, so page must be set before the frame is activated. If the server
 * accepts, the dialog opens the card-result modal and runs SucceedCb once. If it refuses, the
 * local soul count and card flag go back to their earlier values.
 */
using System;


using Welvavex.Base.UI;
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using SimpleJson;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;
namespace Welvavex.Logic.UI.Frame
{
    public class CallHeroCardFrame : GUIFrameDefaultImpl
    {
        private RoleData rd;
        /// <summary>
        /// This is run once after a successful summon and then cleared, so a caller must assign it
        /// again for each summon.
        /// </summary>
        public Welvavex.Base.Util.Void_Void SucceedCb;
        /// <summary>
        /// Init reads the role with this index, so it must be assigned before the frame is shown.
        /// </summary>
        public int page = -1;

        public CallHeroCardFrame(int id) : base(id)
        {
        }

        public override void OnInitOnce()
        {

        }

        public override void OnActive()
        {
            base.OnActive();
            // Yes runs OnYes (summon) and No runs OnNo (close); OnDeactive removes both.
            GUIEventMgr.funcs[TabEvents.bYes] += OnYes;
            GUIEventMgr.funcs[TabEvents.bNo] += OnNo;
            Init();
        }

        
        private void Init()
        {
            Welvavex.Base.Util.Logger.Assert(false, "Init : page : " + page.ToString());
            // page is the role's place in roleDatas (the soul item's page, as RoleListFrame's success refresh reads it).
            rd = LocalUserData.GetInstance().roleDatas[page];
            // Text 100832 takes two arguments: the translated role name and this gold cost.
            int growStarGold = Formula_cs.GetGoldNeededForGrowStar(rd);
            GetRoot().transform.Find("Label_in")
                .gameObject
                .GetComponent<UILabel>()
                .text = MLangMgr.Inst().GetTextById(100832, new string[] { MLangMgr.Inst().GetText(rd.roleHeroInfo.role_name), growStarGold.ToString() });
        }
        

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[TabEvents.bYes] -= OnYes;
            GUIEventMgr.funcs[TabEvents.bNo] -= OnNo;
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Determine.prefab", this, "OnLoadFinished", true);

        }

        void OnLoadFinished(String name, AssetRef asset)
        {
            GameObject frame = UnityEngine.Object.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as GameObject;

            SetRoot(frame);
        }


        private void OnYes(GameObject go, UnityEngine.Object obj, string command)
        {
            // If the card is already owned, Yes does nothing and the dialog stays open.
            if (rd.cardListData.has_card == (int)ECardConstData.eHas_Card)
            {
                return;
            }

            int cur_soul_num = rd.cardListData.soul_num;
            int needSoulNumLevelUp = Formula_cs.SoulNeedForCall(rd);
            // Soul is checked before gold. For example, needing 30 soul while holding 25 shows the
            // error and sends nothing.
            if (cur_soul_num < needSoulNumLevelUp)
            {
                ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughCardSoulForEvolve);
                return;
            }

            int curGold = LocalUserData.GetInstance().userListData.gold;
            int curStarGold = Formula_cs.GetGoldNeededForGrowStar(rd);
            if (curGold < curStarGold)
            {
                // When gold is short, every modal, this dialog included, is closed before the gold
                // purchase flow opens.
                GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
                UICommonUtil.OnBuyGoldByMode();
                return;
            }

            // Local data changes before the server replies, and the previous flag is kept for
            // rollback. For example, 50 soul with 30 needed becomes 20 now and goes back to 50 if
            // the request fails.
            int prevHasCard = rd.cardListData.has_card;
            rd.cardListData.soul_num -= needSoulNumLevelUp;
            rd.cardListData.has_card = (int)ECardConstData.eHas_Card;

            CTSunite pak_req = new CTSunite();

            pak_req.Target_id = rd.cardListData.id;

     
            // Screen input is blocked while the request is pending.
            UIUtil.BlockScreenForWaiting(true);
            SocketClient.ShareInstance().SendMsg(pak_req, (JsonObject resjd) => 
            {
                STCunite stc = new STCunite();
                stc.Parse(resjd);

                if (stc.code == ErrorCode.OK)
                {
                    UIUtil.BlockScreenForWaiting(false);
                    GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
                    // The result frame gets the role and show mode before ShowModal, so it opens
                    // on this role.
                    var noviceCardGetResult = GUIFrameMgrFactory.GetInstance().GetFrame((int)EModalID.eMID_NOVICE_CALL_CARD_RESULT) as NoviceTeachingCardFrame;
                    noviceCardGetResult.rd = rd;
                    noviceCardGetResult.is_show_mode = true;
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)EModalID.eMID_NOVICE_CALL_CARD_RESULT, true);

                    if (null != SucceedCb)
                    {
                        SucceedCb();
                        SucceedCb = null;
                    }

                }
                else
                {
                    rd.cardListData.soul_num += needSoulNumLevelUp;
                    rd.cardListData.has_card = prevHasCard;
                }
            });
        }

        private void OnNo(GameObject go, UnityEngine.Object obj, string command)
        {

            // No closes every open modal, not only this dialog.
            GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
        }

    }
}
