/*
 * Tracks the selected tab index and notifies per-tab callbacks: ChangeTab calls the old tab's
 * callback with false, then the new tab's with true. Clear deselects the current tab and forgets
 * all callbacks.
 */
namespace Welvavex.Logic.UI.Frame
{
    using System.Collections.Generic;

    using Welvavex.Base.UI;
    using Welvavex.Base.Util;

    using UnityEngine;

    public class TabParam
    {
        public OnTabSelectedCb selectedCb;

        public TabParam(OnTabSelectedCb aSelectedCb)
        {
            selectedCb = aSelectedCb;
        }
    }

    public class CommonTab
    {
        /// <summary>
        /// Sentinel for no selection, so -999 cannot serve as a real tab index.
        /// </summary>
        private const int DEFAULT_UNUSED = -999;
        //子Tab下拉菜单文字切换回调列表
        private Dictionary<int, TabParam> changeCbDic = new Dictionary<int, TabParam>();

        //当前选中的Tab的index
        private int curTabIndex = DEFAULT_UNUSED;

        public CommonTab()
        {
        }

        public void SetTabData(int tabIndex, TabParam param)
        {
            if (null == param)
                return;

            if(changeCbDic.ContainsKey(tabIndex))
                changeCbDic[tabIndex] = param;
            else
                changeCbDic.Add(tabIndex, param);
        }

        /// <summary>
        /// Re-selecting the current tab calls its callback with false, then true. An index with no
        /// data still becomes current.
        /// </summary>
        public void ChangeTab(int tabIndex)
        {
            LostSelected();
            curTabIndex = tabIndex;

            if(changeCbDic.ContainsKey(tabIndex))
                changeCbDic[tabIndex].selectedCb(true);
        }

        //take off the tab was selected before
        private void LostSelected()
        {
            if(curTabIndex != DEFAULT_UNUSED 
                && changeCbDic.ContainsKey(curTabIndex))
                changeCbDic[curTabIndex].selectedCb(false);
        }

        public void Clear()
        {
            LostSelected();
            changeCbDic.Clear();
            curTabIndex = DEFAULT_UNUSED;
        }

        /// <summary>
        /// The setter bypasses all callbacks.
        /// </summary>
        public int mCurTabIndex
        {
            get
            {
                return this.curTabIndex;
            }
            set
            {
                this.curTabIndex = value;
            }
        }
    }

}
