/*
 * Keeps the game notices received from the server as a list of grid items for the announcement
 * display. NetUpdate replaces the whole list, wrapping each notice with a 1-based position. The
 * display reads the items back through GetListData and the item getters. ShutDown drops the
 * singleton, so the next GetInstance starts with an empty list.
 */
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
    public class GameAnnounItemData : GridContentUserData
    {
        public notice noticeData;
        /// <summary>
        /// This is the 1-based position from the last NetUpdate; GetAnnounId returns it rather than
        /// any id carried by the notice.
        /// </summary>
        public int index = 1;
        public int GetAnnounId()
        {
            return index;
        }

        public string GetServerTime()
        {
            // This comes from LocalUserData, not from the notice, so every item reports the same
            // value.
            return LocalUserData.GetInstance().serverTime;
        }

        public string GetListTitle()
        {
            return noticeData.title;
        }

        public string GetTitle()
        {
            return noticeData.title;
        }

        public string GetContent()
        {
            return noticeData.content;
        }

        public bool GetIsNew()
        {
            return noticeData.newFlag == 1;
        }
    }//GameAnnounItemData

    public class GameNoticeData
    {
        private static GameNoticeData instance;
        private List<GameAnnounItemData> listData = new List<GameAnnounItemData>();
        private GameNoticeData()
        {
        }

        public List<GameAnnounItemData> GetListData()
        {
            return listData;
        }

        public bool HasNoticeData()
        {
            if (null == listData || 0 >= listData.Count)
            {
                Logger.LogWarning(" [[[no notice data for show!]]] ");
                return false;
            }

            return true;
        }

        public void NetUpdate(List<notice> noticeList)
        {
            // The list is cleared before the null check, so a null or empty update leaves no
            // notices. Three notices get indexes 1, 2 and 3.
            listData.Clear();
            if (null == noticeList || 0 >= noticeList.Count)
            {
                Logger.LogWarning("noticeList info is Null! ");
                return;
            }

            GameAnnounItemData tmpData;

            int tix = 1;
            foreach (notice pp in noticeList)
            {
                tmpData = new GameAnnounItemData();
                tmpData.noticeData = pp;
                tmpData.index = tix++;
                listData.Add(tmpData);
            }
            
        }

        public static GameNoticeData GetInstance()
        {
            if (null == instance)
                instance = new GameNoticeData();
            return instance;
        }

        public void ShutDown()
        {
            instance = null;
        }
    }
}
