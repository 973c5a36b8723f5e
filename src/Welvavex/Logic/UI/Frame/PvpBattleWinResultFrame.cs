/*
 * Result frame for a won PVP battle that waits for an outside signal before filling in rewards. On
 * activation, InitResultUI checks the static StartIncrease flag, and while the flag is false a
 * timer keeps calling InitResultUI back. Once other code sets the flag, the next call removes the
 * timer, clears the flag and fills the reward icon, the gold number and the stage product info
 * from BattleData.
 */
using System;
using System.Collections.Generic;

using Welvavex.Base.UI;
using Welvavex.Base.Time;
using Welvavex.Logic.Stage;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using Welvavex.Base.Res;
using Welvavex.Logic.Audio.Mgr;

namespace Welvavex.Logic.UI.Frame
{
    public class PvpBattleWinResultFrame : BattleResultFrame
	{
        /// <summary>
        /// Set elsewhere once the result may be shown. InitResultUI clears it after use, so each
        /// activation waits for a fresh signal.
        /// </summary>
        public static bool StartIncrease = false;

        private int resultTimerId = -1;

        private int waitingTimerId = -1;

		public PvpBattleWinResultFrame(int id)
			: base(id)
		{
			this.nn = GUIFrameID.eBattleWinResultFrame;
		}

		public override void OnActive()
		{
			base.OnActive();
			InitResultUI();
		}

        public override void OnDeactive()
        {
            base.OnDeactive();
        }
       
        public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/PvpBattleWinResult.prefab", this, "OnLoadFinished", true);
		}

        public override void OnRelease()
        {
            base.OnRelease();
        }

        //是否需要隐藏Button(这里是对手PVP战斗结果界面检查隐藏按钮)
        protected override bool NeedHiddenBtn()
        {
            return false;
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            asset.AddRef();
            this.SetRoot(go);
        }
        
        private void InitResultUI()
        { 
            // Not ready yet: start the polling timer if needed and return. The timer calls this
            // method again.
            if (!StartIncrease)
            { 
                //检查等待回复
                StartWaitingResponse();
                //等待回复后调用此方法
                return;
            }
            //关掉定时器
            TimerFactory.GetInstance().Remove(this.waitingTimerId);
            // Cleared before the UI is filled, so a later activation starts waiting again.
            StartIncrease = false;

            GameObject frameRoot = this.GetRoot();
            if (null == frameRoot)
            {
                return;
            }
            
            //显示Icon
            Transform tranIcon = this.GetRoot().transform.FindChild("Award/Gold_Icon");
            if (null != tranIcon)
            {
                UISprite uiSprite = tranIcon.GetComponent(typeof(UISprite)) as UISprite;
                // The battle's resourceType is cast to a stage output type, mapped to a money
                // type, then turned into the icon sprite name.
                uiSprite.spriteName = UICommonUtil.GetMoneyIconName(UData.Formula_cs.StageOutputType2MoneyType((UData.EStageOutputType)UData.BattleData.GetInstance().resourceType));
            }
            //显示金币数值增加
            Transform tran = this.GetRoot().transform.FindChild("Award/Gold_Num");
            if (null != tran)
            {
                IncreaseNumber iNum = tran.GetComponent(typeof(IncreaseNumber)) as IncreaseNumber;
                // The IncreaseNumber component gets newGold as the gold value to display.
                iNum.SetNumberInfo(BattleData.GetInstance().newGold);
            }
            //显示关卡相关的资源产出信息
            Welvavex.Base.Db.stage_info.stage_info_data stage_st = UData.Formula_cs.GetPveStageInfoDataByID(BattleData.GetInstance().stageData.stageInfoData.id);

            UILabel labelPipe1Desc = frameRoot.transform.FindChild("Award/pipe1/attack_txt2").GetComponent<UILabel>();
            UISlider sliderPipe2Percent = frameRoot.transform.FindChild("Award/pipe2/Progress Bar").GetComponent<UISlider>();
            UILabel labelPipe2Desc = frameRoot.transform.FindChild("Award/pipe2/attack_txt2").GetComponent<UILabel>();
			UILabel labelPipe2Percent = frameRoot.transform.FindChild("Award/pipe2/attack_txt3").GetComponent<UILabel>();
			UISprite labelPipe2Icon1 = frameRoot.transform.FindChild("Award/pipe2/icon_gold/Sprite").GetComponent<UISprite>();
			UISprite labelPipe2Icon2 = frameRoot.transform.FindChild("Award/pipe2/icon_diamond/Sprite").GetComponent<UISprite>();
            // The pipe labels, slider and icons found above are handed together to UICommonUtil,
            // which fills them from the battle's stage data.
            UICommonUtil.ShowPvpStageProductInfo(BattleData.GetInstance().stageData, sliderPipe2Percent, labelPipe1Desc, labelPipe2Desc, labelPipe2Icon1, labelPipe2Icon2, labelPipe2Percent);
        }

        private void StartWaitingResponse()
        { 
            //如果定时器已经开始则返回
            if (TimerFactory.GetInstance().IsRunning(this.waitingTimerId))
            { 
                return;
            }
            // Creates and starts a timer with a 1000 interval that calls InitResultUI. Its ID is
            // stored so InitResultUI can remove it once the flag is set.
            TimerFactory.GetInstance().CreateAndStart(1000, new Void_Void(InitResultUI), out this.waitingTimerId, true, true, true);
        }
	}
}
