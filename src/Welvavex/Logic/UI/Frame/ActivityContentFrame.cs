/*
 * Base for activity frames: holds the activityId the frame shows and looks up its ActivityInfo,
 * returning null when the data dictionary is missing or has no entry for that id.
 */
using UnityEngine;

using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    public class ActivityContentFrame : GUIFrameDefaultImpl
    {
        public int activityId;
        public ActivityContentFrame(int id) : base(id)
        {
        }

        protected virtual ActivityInfo GetActivityInfo()
        {
            if (null == LocalUserData.GetInstance().GameActInstance.ActivityDataDic ||
                !LocalUserData.GetInstance().GameActInstance.ActivityDataDic.ContainsKey(activityId))
            {
                return null;
            }
            else
            {
                return LocalUserData.GetInstance().GameActInstance.ActivityDataDic[activityId];
            }
        }
    }
}
