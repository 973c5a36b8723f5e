/*
 * Shows the player's profile and settings. OnLoadAsset loads the prefab asynchronously, and
 * OnLoadUIFinished instantiates it as the root. OnActive subscribes five button events, then fills
 * the name, id, level, experience, guild, signature, head icon, gift-exchange button and sound
 * label from LocalUserData. The signature label is kept in a field so the confirm handler can
 * compare its text with the stored status and, when they differ, send CTSupdateStatus. The reply
 * then either commits the new text to local data or restores the label.
 */
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Base.NetWork;
using Welvavex.Base.MLan;
using Welvavex.Logic.Audio.Mgr;


namespace Welvavex.Logic.UI.Frame
{
    public class PlayerInfoFrame : GUIFrameDefaultImpl
    {
        public PlayerInfoFrame(int id) : base(id) { }
        /// <summary>
        /// Bound in OnShow; OnOK and the reply handler in SignatureSync both check it for null.
        /// </summary>
        UILabel signature;

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/PlayerInfo.prefab", this, "OnLoadUIFinished", true);
        }
        void OnLoadUIFinished(string name, AssetRef asset)
        {
            UnityEngine.GameObject go = UnityEngine.GameObject.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            asset.AddRef();
            SetRoot(go);
        }
        public override void OnActive()
        {
            base.OnActive();
            // Each handler is added here as a new delegate and removed in OnDeactive as another
            // new delegate. The removal still works because delegates with the same target and
            // method compare equal.
            GUIEventMgr.funcs[GUIFrameEventID.ePlayerIfOK] += new GUIEventMgr.EventFunction(OnOK);
            GUIEventMgr.funcs[GUIFrameEventID.eSoundOpen] += new GUIEventMgr.EventFunction(OnOpenOrCloseMusic);
            GUIEventMgr.funcs[GUIFrameEventID.ePlayerGM] += new GUIEventMgr.EventFunction(OnGM);
            GUIEventMgr.funcs[GUIFrameEventID.ePlayerExchangeGift] += new GUIEventMgr.EventFunction(OnExchangeGift);
            GUIEventMgr.funcs[GUIFrameEventID.eCancel] += new GUIEventMgr.EventFunction(OnCloseFrame);

            OnShow();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.ePlayerIfOK] -= new GUIEventMgr.EventFunction(OnOK);
            GUIEventMgr.funcs[GUIFrameEventID.eSoundOpen] -= new GUIEventMgr.EventFunction(OnOpenOrCloseMusic);
            GUIEventMgr.funcs[GUIFrameEventID.ePlayerGM] -= new GUIEventMgr.EventFunction(OnGM);
            GUIEventMgr.funcs[GUIFrameEventID.ePlayerExchangeGift] -= new GUIEventMgr.EventFunction(OnExchangeGift);
            GUIEventMgr.funcs[GUIFrameEventID.eCancel] -= new GUIEventMgr.EventFunction(OnCloseFrame);

        }

        void OnShow()
        {
            Welvavex.Base.Db.user_list.user_list_data userInfo = LocalUserData.GetInstance().userListData;
            UnityEngine.GameObject rootGo = GetRoot();
            // The common path prefix for the labels under the player info panel.
            string path = "Window_Up/Player_Info/";
            UILabel label = null;
            // show name
            label = rootGo.transform.Find(path + "PlayerName/Name").GetComponent(typeof(UILabel)) as UILabel;
            label.text = userInfo.user_name;
            // show id
            label = rootGo.transform.Find(path + "PlayerId/Number").GetComponent("UILabel") as UILabel;
            label.text = LocalUserData.GetInstance().userid;
            // show level
            label = rootGo.transform.Find(path + "PlayerLevel/Number").GetComponent("UILabel") as UILabel;
            label.text = userInfo.level.ToString();
            // show exp
            label = rootGo.transform.Find(path + "PlayerExp/Number1").GetComponent("UILabel") as UILabel;
            // Shows current exp over the maximum for the next level; at level 5 it reads exp /
            // getCurrentExpMax(6).
            label.text = userInfo.exp + " / " + Formula_cs.getCurrentExpMax(LocalUserData.GetInstance().userListData.level + 1);
            // show guild
            label = rootGo.transform.Find(path + "PlayerGuild/GuildName").GetComponent("UILabel") as UILabel;
            // Shows the numeric guide_id field as it is.
            label.text = userInfo.guide_id.ToString();
            // show player signature
            signature = rootGo.transform.Find(path + "PlayerNote/Label").GetComponent("UILabel") as UILabel;
            signature.text = userInfo.self_status;
            // show player icon
            string playerHeadIconPath = UtilForFrame.GetPlayerHeadIcon();
            UITextureWrap iconTexture = rootGo.transform.Find(path + "PlayerIcon/Texture").GetComponent("UITextureWrap") as UITextureWrap;
            iconTexture.textureFileName = playerHeadIconPath;
            // The lookup is null-checked, so a prefab without KeyBtn is skipped; otherwise the
            // button shows only when gift exchange is open.
            UnityEngine.Transform tranExchangeKey = GetRoot().transform.FindChild("KeyBtn");
            if (null != tranExchangeKey)
            {
                tranExchangeKey.gameObject.SetActive(LocalUserData.GetInstance().IsExChangeGiftOpen());                
            }
			//音乐的开关
			int id = 0;
			// Uses text id 101122 while sound is closed and 101121 while it is open, the same
			// choice OnOpenOrCloseMusic makes after a toggle.
			if(Welvavex.Logic.Audio.Mgr.SoundMgr.CLOSE_SOUND)
			{
				id = 101122;
			}
			else
			{
				id = 101121;
			}
			GetRoot().transform.Find("SoundBtn/sound_on").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(id);
        }
        //点击关闭
        void OnOK(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // A sync is sent only when the label exists and its text differs from the stored
            // self_status; an unchanged signature sends nothing.
            bool sig = false;
            Welvavex.Base.Db.user_list.user_list_data userInfo = LocalUserData.GetInstance().userListData;
            if (null != signature && !userInfo.self_status.Equals(signature.text))
            {
                sig = true;
            }

            if (sig)
            {
                SignatureSync(signature.text);
            }

        }
        //点击返回
        void OnCloseFrame(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive(GetID(), true);
        }

        void OnOpenOrCloseMusic(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            int id = 0;
            // The sound and audio flags are each negated, so they stay equal only if they were
            // equal before.
            SoundMgr.CLOSE_SOUND = ! SoundMgr.CLOSE_SOUND;
            AudioMgr.CLOSE_AUDIO = !AudioMgr.CLOSE_AUDIO;
            if(SoundMgr.CLOSE_SOUND)
            {
                id = 101122;
                // Closing stops the current audio; opening plays bgm_home at 0.6 with the final
                // flag set to true.
                AudioMgr.GetInstance().Stop();
            }
            else
            {
                id = 101121;
                AudioMgr.GetInstance().Play("bgm_home", 0.6f,true); 
            }
            GetRoot().transform.Find("SoundBtn/sound_on").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(id);
        }
        void OnGM(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGM, true);
        }

        //点击兑换礼物
        void OnExchangeGift(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eExchangeGift, true);

        }

        #region 消息回调

        void SignatureSync(string sig)
        {
            // The screen stays blocked while waiting for the reply; the success branch unblocks
            // it.
            UIUtil.BlockScreenForWaiting(true);
            CTSupdateStatus ctsUpdateStatus = new CTSupdateStatus();
            ctsUpdateStatus.Self_status = sig;
            SocketClient.ShareInstance().SendMsg(ctsUpdateStatus, (SimpleJson.JsonObject jd) =>
            {
                STCupdateStatus stcUpdateStatus = new STCupdateStatus();
                stcUpdateStatus.Parse(jd);
                if (stcUpdateStatus.code == ErrorCode.OK)
                {
                    UIUtil.BlockScreenForWaiting(false);
                    if (null != signature)
                    {
                        // Local data takes the label text only after the server accepts the
                        // change.
                        LocalUserData.GetInstance().userListData.self_status = signature.text;
                    }
                    
                }
                else
                {
                    Base.Event.EventSystem.Instance().DispatchEvent("nethint", stcUpdateStatus.code);
                    if (null != signature)
                    {
                        // On failure the label goes back to the stored status, undoing the edit.
                        signature.text = LocalUserData.GetInstance().userListData.self_status;
                    }
                }
            });
        }
        #endregion
    }
}
