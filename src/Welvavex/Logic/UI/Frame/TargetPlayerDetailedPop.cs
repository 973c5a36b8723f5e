/*
 * Shows a popup with one ranked player's level, name, rank, force, head icon and up to five team
 * cards. The caller sets playerId and playerRank before showing it. OnActive then subscribes the
 * close button, and RefreshTeam reads the PlayerDottRankInfo that GameActInstance holds for
 * playerId. ShowArenaHeadportrait destroys the cards made by the previous call and places new
 * SquareCard instances into the slots "Info/Icon1" onward, using the NPC cards when the detail has
 * any and the player's cards otherwise.
 */
using System;
using System.Collections.Generic;

using Welvavex.Base.UI;

using Welvavex.Logic;
using Welvavex.Base.Db;
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;

using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class TargetPlayerDetailedPop : GUIFrameDefaultImpl
    {
        private String mPlayerId;
        /// <summary>
        /// Shown in the popup as given, with no formatting.
        /// </summary>
        private String mPlayerRank;

        public TargetPlayerDetailedPop(int id)
            : base(id)
        { }

        public String playerId
        { 
            set { mPlayerId = value; }
            get { return mPlayerId; }
        }

        public String playerRank
        {
            set { mPlayerRank = value; }
            get { return mPlayerRank; }
        }

        public override void OnActive()
        {
            base.OnActive();

            ///////////////////////////
            //close
            GUIEventMgr.funcs[(int)GUIEventEnum.INT_ArenaCloseDetailInfoPop] += FormBack;
            // Runs on each activation, so the popup shows whichever playerId was set last.
            RefreshTeam();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            ///////////////////////////
            //close
            GUIEventMgr.funcs[(int)GUIEventEnum.INT_ArenaCloseDetailInfoPop] -= FormBack;
        }

        public void FormBack(GameObject go, UnityEngine.Object obj, string command)
        {
            // Closes by deactivating eDottRankDetailInfoFrame directly rather than going back
            // through the frame stack.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDottRankDetailInfoFrame);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            Base.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ArenaBattleList/ArenaPopupWindow.prefab", this, "OnLoadFinished");
        }

        public void OnLoadFinished(string name, Welvavex.Base.Res.AssetRef ass)
        {
            GameObject go = GameObject.Instantiate(ass.Asset, Vector3.one, Quaternion.identity) as GameObject;
            SetRoot(go);
        }

        private Transform GetPath(string path)
        {
            return GetRoot().transform.FindChild(path);
        }

        #region refresh

        /// <summary>
        /// GetDottDetailInfo casts the result to PlayerDottRankInfo, so an override must return
        /// that type or null; any other type throws InvalidCastException.
        /// </summary>
        public virtual object GetDetailData()
        {
            return LocalUserData.GetInstance().GameActInstance.GetDottRankPlayerDetail(playerId);
        }

        public PlayerDottRankInfo GetDottDetailInfo()
        {
            return (PlayerDottRankInfo)GetDetailData();
        }

        public void RefreshTeam()
        {
            // A missing detail logs an error and leaves every label and card unchanged.
            if (GetDottDetailInfo() == null)
            {
                Logger.LogError("GetDottDetailInfo is Null!");
                return;
            }

            GetPath("Title/lv_num").GetComponent<UILabel>().text = GetDottDetailInfo().detailShow.level.ToString();
            GetPath("Title/name").GetComponent<UILabel>().text = GetDottDetailInfo().detailShow.player_name;

            GetPath("Info/Pro1/pro").GetComponent<UILabel>().text = playerRank;
            GetPath("Info/Pro2/pro").GetComponent<UILabel>().text = GetDottDetailInfo().detailShow.force.ToString();

            // The head icon is found in two steps: show_card_id gives the card row, whose hero_id
            // gives the role row that holds icon_name.
            GetPath("Icon").GetComponent<UITextureWrap>().textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(
                Formula_cs.GetAllCardsInfoById(GetDottDetailInfo().detailShow.show_card_id).hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);

            ShowArenaHeadportrait(GetDottDetailInfo().detailShow);
        }

        private List<GameObject> lCards = new List<UnityEngine.GameObject>();
        public virtual void ShowArenaHeadportrait(playerDetailShow detail)
        {
            // Loaded synchronously on every call; every card below is an instance of this one
            // prefab.
            Welvavex.Base.Res.AssetRef outAssetRef = Welvavex.Base.Res.IResFact.Inst().
                LoadAssetImmediately("UI/Prefab/Icon/SquareCard.prefab", true);

            // Cards from an earlier call are destroyed first; entries already destroyed elsewhere
            // are skipped by the null check.
            foreach (GameObject oldCard in lCards)
            {
                if (oldCard != null)
                {
                    GameObject.Destroy(oldCard);
                }
            }
            lCards.Clear();

            //NPC
            bool isNpc = false;
            int squareCount = 0;

            //卡牌小方块
            if (detail.npcForms != null && 0 < detail.npcForms.Count)
            {
                // NPC cards take precedence whenever that list is non-empty.
                isNpc = true;
                squareCount = detail.npcForms.Count;
            }
            else
            {
                squareCount = detail.form.Count;
            }

            // The cap matches the slots "Info/Icon1" to "Info/Icon5".
            if(squareCount > MAX_DISPLAY_COUNT)
            {
                squareCount = MAX_DISPLAY_COUNT;
            }

            for (int i = 0; i < squareCount; ++i)
            {
                if (isNpc)
                {
                    // An invalid NPC entry (null, or card_id not above 0) is removed from
                    // detail.npcForms itself. The count shrinks if the list is now shorter than
                    // it, and --i revisits the same index, which now holds the next entry. With
                    // six entries and entry 2 invalid, five remain, squareCount stays 5, and index
                    // 2 shows the former entry 3. With four entries and one invalid, squareCount
                    // drops from 4 to 3.
                    if (detail.npcForms[i] == null ||
                        0 >= detail.npcForms[i].card_id)
                    {
                        Logger.LogWarning(" npc DataError! ");
                        detail.npcForms.RemoveAt(i);
                        if (squareCount > detail.npcForms.Count)
                        {
                            squareCount = detail.npcForms.Count;
                        }
                        --i;
                        continue;
                    }
                }

                int quality = 0;
                int grade = 0;
                int cardId = 0;
                int star = 0;

                // Each field comes from the NPC entry or from the player card at the same index.
                quality = isNpc ? detail.npcForms[i].quality : detail.cards[i].quality;
                grade = isNpc ? detail.npcForms[i].grade : detail.cards[i].grade;
                cardId = isNpc ? detail.npcForms[i].card_id : detail.cards[i].card_id;
                star = isNpc ? detail.npcForms[i].star : detail.cards[i].star;

                GameObject squareCard = GameObject.Instantiate(outAssetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;

                (squareCard.gameObject.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono).SetInfo(0, star, quality, 0, grade);

                var cardStaticInfo = Formula_cs.GetAllCardsInfoById(cardId);

                // Created cards are collected in lCards so they are destroyed before the next
                // activation adds new cards to the slots.
                lCards.Add(squareCard);
                squareCard.transform.FindChild("suit_num").GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(cardStaticInfo.num);
                squareCard.transform.FindChild("suit").GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(cardStaticInfo.suits);
                squareCard.transform.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName 
                    = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(cardStaticInfo.hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);

                UtilForFrame.ShowCardStart(squareCard, star);

                // Parented into slot i+1 and reset to zero position and unit scale, so the card
                // sits in the slot's local space wherever it was instantiated.
                squareCard.transform.parent = GetPath("Info/Icon" + (i + 1)).transform;
                squareCard.transform.localPosition = Vector3.zero;
                squareCard.transform.localScale = Vector3.one;
            }
        }

        

        /// <summary>
        /// Upper bound on the cards shown; ShowArenaHeadportrait clamps both the NPC and the player
        /// counts to it.
        /// </summary>
        public const int MAX_DISPLAY_COUNT = 5;

       

        #endregion
    }
}
