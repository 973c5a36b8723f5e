/*
 * Opens or closes the frame for a given activity by looking up its data and mapping the activity
 * type to a frame id. Five battle types share the battle activity frame, and the other four mapped
 * types each have their own frame.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    public class ActivityContent
    {
        private ActivityContent()
        {
        }
        public void ShowContentFrame(int activityId, bool active = true)
        {
            // Missing ids and null entries assert and return without touching any frame.
            if (!LocalUserData.GetInstance().GameActInstance.ActivityDataDic.ContainsKey(activityId))
            {
                Logger.Assert(false, " Not found data for activityId:" + activityId);
                return;
            }
            ActivityInfo info = LocalUserData.GetInstance().GameActInstance.ActivityDataDic[activityId];
            if(null == info)
            {
                Logger.Assert(false, " activity info is Null for Id:" + activityId);
                return;
            }

            GUIFrameID frameId = GUIFrameID.eNone;
            EActivityType etype = (EActivityType)info.info.act_type;
            switch(etype)
            {
                case EActivityType.eGoldBattle:
                    frameId = GUIFrameID.eActivityBattleFrame;break;
                case EActivityType.eRuneBattle: 
                    frameId = GUIFrameID.eActivityBattleFrame;break;
                case EActivityType.eSoldierCardBattle: 
                    frameId = GUIFrameID.eActivityBattleFrame;break;
                case EActivityType.eSoulCardBattle:
                    frameId = GUIFrameID.eActivityBattleFrame;break;
                case EActivityType.eEquipBattle:
                    frameId = GUIFrameID.eActivityBattleFrame;break;
                case EActivityType.eOneWorldOneBoss:
                    frameId = GUIFrameID.eAct_WorldBossFrame;break;
                case EActivityType.eDott:
                    frameId = GUIFrameID.eAct_DottFrame; break;
                case EActivityType.eRobTreasure:
                    frameId = GUIFrameID.eActivTackFrame; break;				
				case EActivityType.eCrystalRefill:
                    frameId = GUIFrameID.eAct_CrystalRefillFrame; break;
                // An unknown type keeps frameId at eNone after the assert, and the code below
                // still runs with that id.
                default:
                    Logger.Assert(false, " Not found EActivityType for type:" + etype);
                    break;
            }

            // When active is false the frame is only deactivated, and its activityId is left as it
            // was.
            if (active)
            {
                ActivityContentFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)frameId) as ActivityContentFrame;
                // A frame that is missing or is not an ActivityContentFrame asserts and returns.
                if (null == frame)
                {
                    Logger.Assert(false, " ActivtiyFrame not Found for Frameid:" + frameId);
                    return;
                }
                // Set before Active because the frame's OnActive reads activityId, as
                // ActivityBattleFrame does through FreshContent and GetActivityInfo.
                frame.activityId = activityId;
                GUIFrameMgrFactory.GetInstance().Active((int)frameId);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)frameId, true);
            }
        }
		
        private static ActivityContent instance;
        /// <summary>
        /// Created on first call and reused after that.
        /// </summary>
        public static ActivityContent GetInstance()
        {
            if (null == instance)
            {
                instance = new ActivityContent();
            }
            return instance;
        }
    }
}
