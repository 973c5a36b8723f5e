/*
 * Singleton registry of reminder types. Register stores, for each ERemindType, a judge callback, a
 * child path and a hide callback, which defaults to DefaultHiddenCb. UpdateRemind runs the judge
 * and passes its int result to the hide callback, along with the given object or its child at the
 * stored path. HideRemind passes 0 instead. Unregistered types log an error and do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class RemindShow
    {
        public delegate void HiddenCb(GameObject go, int result);
        public delegate int RemindJudgeCb(IRemindParam param);


        private class RemindData
        {
            public ERemindType remindType;
            public string goPath;
            public HiddenCb hiddenCb;
            public RemindJudgeCb judgeCb;

            public RemindData(ERemindType aRemindType,
                            string aGoPath,
                            HiddenCb aHiddenCb,
                            RemindJudgeCb aRemindJudgeCb)
            {
                remindType = aRemindType;
                goPath = aGoPath;
                hiddenCb = aHiddenCb;
                judgeCb = aRemindJudgeCb;
            }
        }

        /// <summary>
        /// Private, so GetInstance is the only way to create an instance.
        /// </summary>
        private RemindShow()
        {
        }

        private Dictionary<ERemindType, RemindData> remindDic = new Dictionary<ERemindType, RemindData>();

        private static RemindShow instance = null;

        public void UpdateRemind(ERemindType mindType, IRemindParam param, GameObject go, bool findChild = false)
        {
            if (!remindDic.ContainsKey(mindType))
            {
                Logger.LogError("mindType:" + mindType.ToString() + "  is not register!");
                return;
            }
            RemindData remindData = remindDic[mindType];
            // The judge runs before the go check, so it is called even when go is null.
            int judgeResult = remindData.judgeCb(param);

            if (go == null)
            {
                return;
            }

            // With findChild, goPath is resolved under go; a missing child asserts and skips the
            // hide callback.
            if (findChild)
            {
                Transform childTrans = go.transform.FindChild(remindData.goPath);
                if (null == childTrans)
                {
                    Logger.Assert(false, "UpdateRemind Transform not found child : " + remindData.goPath);
                    return;
                }

                go = childTrans.gameObject;
            }

            remindData.hiddenCb(go, judgeResult);
        }

        public void HideRemind(ERemindType mindType, IRemindParam param, GameObject go, bool findChild = false)
        {
            if (!remindDic.ContainsKey(mindType))
            {
                Logger.LogError("mindType:" + mindType.ToString() + "  is not register!");
                return;
            }
            RemindData remindData = remindDic[mindType];
            // The result is fixed at 0, and no judge is called.
            int judgeResult = 0;

            if (findChild)
            {
                Transform childTrans = go.transform.FindChild(remindData.goPath);
                if (null == childTrans)
                {
                    Logger.Assert(false, "UpdateRemind Transform not found child : " + remindData.goPath);
                    return;
                }

                go = childTrans.gameObject;
            }

            remindData.hiddenCb(go, judgeResult);
        }

        public void Register(ERemindType mindType, RemindJudgeCb cb, string goPath = "", HiddenCb hiddenCb = null)
        {
            // The default is chosen before the duplicate check; a duplicate call leaves the first
            // registration entirely unchanged.
            if (hiddenCb == null)
            {
                hiddenCb = DefaultHiddenCb;
            }
            if (remindDic.ContainsKey(mindType))
            {
                Logger.LogWarning("Duplicate remindType :" + mindType);
                return;
            }

            remindDic.Add(mindType, new RemindData(mindType, goPath, hiddenCb, cb));
        }

        public void UnRegister(ERemindType mindType)
        {
            if (!remindDic.ContainsKey(mindType))
            {
                return;
            }

            remindDic.Remove(mindType);
        }

        /// <summary>
        /// Forwards the result to the RemindMono on go; without that component it only logs a
        /// warning.
        /// </summary>
        public void DefaultHiddenCb(GameObject go, int result)
        {
            if (null == go)
            {
                Logger.Assert(false, "RemindShow go is Null!");
                return;
            }

            RemindMono remindMono = go.GetComponent(typeof(RemindMono)) as RemindMono;
            if (null != remindMono)
            {
                remindMono.Hidden(result);
            }
            else
            {
                Logger.LogWarning(" Remind Mono is Null! RemindShow   DefaultHiddenCb");
            }
        }

        /// <summary>
        /// Creates the instance on first use and returns the same one afterwards.
        /// </summary>
        public static RemindShow GetInstance()
        {
            if (instance == null)
            {
                instance = new RemindShow();
            }
            return instance;
        }
    }
}
