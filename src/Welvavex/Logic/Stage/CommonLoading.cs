/*
 * Drives a scene change behind a loading screen and moves its progress bar. RunNewScene records
 * the target scene and stage, opens the loading frame and hooks StageMgr as the listener. When the
 * frame becomes active, OnUIActived starts the async scene load and notifies the listener.
 * OnUpdate runs each frame through the frame's update callback, blends a time-based estimate with
 * the real progress, and at 1.0 calls LoadDone, which hides the frame, resets progress state,
 * releases the scene bundle and notifies the listener. isLoadDone keeps OnUpdate idle between
 * loads.
 */
using System;
using UnityEngine;

using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.UI;


namespace Welvavex.Logic.Stage
{
    public class CommonLoading
    {
        /// <summary>
        /// Clamp bounds used by SetPercent: the bar never shows less than 0.01, and anything over
        /// 0.99 is shown as full.
        /// </summary>
        const float LOADING_BEGIN = 0.01f;
        const float LOADING_FINISH = 0.99f;

        LoadingListener loadingListener;
        public LoadingListener mLoadingListener
        {
            get
            {
                return loadingListener;
            }
            set { loadingListener = value; }
        }

        private static CommonLoading instance = null;

        public static CommonLoading GetInstance()
        {
            if (instance == null)
                instance = new CommonLoading();

            return instance;
        }

        private AsyncOperation asyncOpera;          //异步加载场景
        private string nextScene = string.Empty;    //加载的场景名称

        private EStageType whereToGo;

        //刷新进度条
        private LoadingProgressHandler progressHandler;
        private LoadingUIFrame frame;

        private bool isLoadDone = true;


        /// <summary>
        /// lastExpectTime counts seconds since the AsyncOperation arrived, and expectProgress is
        /// the estimate built from it; OnLoadDone sets both back to zero so the next load starts
        /// fresh.
        /// </summary>
        private float lastExpectTime = 0.0f;
        private float expectProgress = 0.0f;
        /// <summary>
        /// With a 1 second duration, the timed estimate alone would reach 1.0 after one second of
        /// frames.
        /// </summary>
        private const float expectDuration = 1.0f;
        private const float expectDurationReciprocal = 1.0f / expectDuration;

        public CommonLoading()
        { }

        public void RunNewScene(string aSceneResName, EStageType nextStage, string loadingPrefab)
        {
            nextScene = aSceneResName;
            whereToGo = nextStage;

            ShowLoadingUI(loadingPrefab);

            //NGUI Load Finish will be hooked to Load Scene
            isLoadDone = false;

            mLoadingListener = StageMgr.GetInstance();
        }

        //loading UI
        private void ShowLoadingUI(string loadingPrefab)
        {
            if( null == GUIFrameMgrFactory.GetInstance().GetFrame( (int)GUIFrameID.eLoadingUIFrame))
            {
                //add frame
                frame = GUIFrameMgrFactory.GetInstance().
                            BuildFrame<LoadingUIFrame>((int)GUIFrameID.eLoadingUIFrame,GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                frame.onUpdateCB = this.OnUpdate;
                frame.onActivedCB = this.OnUIActived;
            }
            frame.assetName = loadingPrefab;
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eLoadingUIFrame);

        }

        void OnUIActived()
        {
            // This call passes the name of OnReceiveAsyncOperation as a string, so the two must be
            // kept in step if either is renamed.
            IResFact.Inst().LoadSceneAsync( nextScene,this, "OnReceiveAsyncOperation", true);
            if (mLoadingListener != null)
                mLoadingListener.OnLoadingStart();
        }

        private void OnReceiveAsyncOperation(string name , AsyncOperation aAsyncOper)
        {
            asyncOpera = aAsyncOper;
        }

        private void SetPercent(float aPercent)
        {
            if (frame == null)
                return;

            // Example: 0.995 is shown as 1.0, and 0.0 is shown as 0.01.
            if (aPercent > LOADING_FINISH)   //大于99之后不再变化
            { aPercent = 1.0f; }
            else if (aPercent < LOADING_BEGIN)
            { aPercent = LOADING_BEGIN; }

            frame.SetPercent(aPercent);
        }

        private void LoadDone()
        {
            OnLoadDone();
            if (mLoadingListener != null)
                mLoadingListener.OnLoadDone();

            isLoadDone = true;
        }

        private void OnLoadDone()
        {
            GUIFrameMgrFactory.GetInstance().Deactive( (int)GUIFrameID.eLoadingUIFrame,true);

            lastExpectTime = 0.0f;
            expectProgress = 0.0f;

            asyncOpera = null;

            // Unload Scene Resource in Memory
            IResFact.Inst().ReleaseSceneBundle(nextScene);
        }

        // OnUpdate
        private void OnUpdate()
        {
            if (isLoadDone)   //加载完成返回
                return;
            if (frame == null)
                return;
            // Until the AsyncOperation has been delivered the estimate does not advance, so the
            // timer starts only once loading is under way.
            if (asyncOpera == null)
                return;

            //预测进度条
            lastExpectTime += Time.deltaTime;
            expectProgress = lastExpectTime * expectDurationReciprocal;
            if (expectProgress > 1.0f)
            { expectProgress = 1.0f; }

            if (!asyncOpera.isDone)  //未加载完成
            {
                //得到实际进度
                float tempProgress = asyncOpera.progress;

                // If the real progress is ahead, the estimate jumps to it and the timer is rewound
                // to match, e.g. real 0.5 sets lastExpectTime to 0.5 so the next frame continues
                // from there. An estimate that is ahead but under 0.8 keeps its timed value. From
                // 0.8 up it falls back to the real value, e.g. estimate 0.9 with real 0.6 shows
                // 0.6.
                if (expectProgress < tempProgress) //如果预测进度条小于实际进度
                {
                    expectProgress = tempProgress;
                    lastExpectTime = expectProgress * expectDuration;
                }
                else if (expectProgress < 0.8f)
                {
                    expectProgress = expectProgress;
                }
                else
                {
                    expectProgress = tempProgress;
                }

                if (mLoadingListener != null)
                    mLoadingListener.OnLoading();
            }
            else //加载完成
            {
                expectProgress = 1.0f;
            }

            SetPercent(expectProgress);

            // The estimate alone cannot reach 1.0 while the operation is unfinished, since from
            // 0.8 up it is replaced by the real progress; isDone forcing 1.0 is what normally ends
            // the load.
            if (expectProgress >= 1.0f)
            {
                LoadDone();
            } 

        }

    }
}
