/*
 * Keeps the reminder markers on four role tab buttons in step with the selected tab. The tab frame
 * is looked up by the id given to the constructor and cast to TabFrameBaseImpl. The role data for
 * that frame's current page is then read. For each of BannerBtn1 to BannerBtn4, the marker of the
 * button just selected is hidden and the markers of the other three are re-evaluated for that
 * role. OnReOrderTag and UpdateRemind have empty bodies.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    public class MyTabChange : ITabChange
    {
        /// <summary>
        /// Starts as eNone and is set only by the public constructor; the private constructor keeps
        /// the class from being built without a frame id.
        /// </summary>
        private GUIFrameID tabFrameId = GUIFrameID.eNone;

        private MyTabChange()
        {
            
        }
        
        public MyTabChange(GUIFrameID mTrabFrameId)
        {
            tabFrameId = mTrabFrameId;
        }

        public void OnReOrderTag(int _id, GameObject _tabGo)
        {

        }

        public bool OnChangeTab(GameObject lastGo, GameObject newGo)
        {
            // The cast throws InvalidCastException if the frame registered under tabFrameId is not
            // a TabFrameBaseImpl.
            TabFrameBaseImpl _tabFrame = (TabFrameBaseImpl)GUIFrameMgrFactory.GetInstance().GetFrame((int)tabFrameId);
            int pageNo = _tabFrame.Page;
            // The banner buttons are siblings under the selected button's parent, so each button's
            // RemindRoot is found by a relative path from there.
            Transform _tabGo = newGo.transform.parent;
            RoleData data = _tabFrame.GetRoleListRoleData(pageNo);
            // Example: selecting BannerBtn3 hides the evolve marker and updates the level-up,
            // add-soldier and grow-star markers.
            if (!newGo.name.Equals("BannerBtn1"))
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleLevelUp_Tab, new RoleRemindParam(data), _tabGo.FindChild("BannerBtn1/RemindRoot").gameObject, false);
            }
            else
            {
                RemindShowFactory.GetPromptShow().HideRemind(ERemindType.eRoleLevelUp_Tab, new RoleRemindParam(data), _tabGo.FindChild("BannerBtn1/RemindRoot").gameObject, false);
            }

            if (!newGo.name.Equals("BannerBtn2"))
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleAddSoldier_Tab, new RoleRemindParam(data), _tabGo.FindChild("BannerBtn2/RemindRoot").gameObject, false);
            }
            else
            {
                RemindShowFactory.GetPromptShow().HideRemind(ERemindType.eRoleAddSoldier_Tab, new RoleRemindParam(data), _tabGo.FindChild("BannerBtn2/RemindRoot").gameObject, false);
            }

            if (!newGo.name.Equals("BannerBtn3"))
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleEvolve_Tab, new RoleRemindParam(data), _tabGo.FindChild("BannerBtn3/RemindRoot").gameObject, false);
            }
            else
            {
                RemindShowFactory.GetPromptShow().HideRemind(ERemindType.eRoleEvolve_Tab, new RoleRemindParam(data), _tabGo.FindChild("BannerBtn3/RemindRoot").gameObject, false);
            }

            if (!newGo.name.Equals("BannerBtn4"))
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleGrowStar_Tab, new RoleRemindParam(data), _tabGo.FindChild("BannerBtn4/RemindRoot").gameObject, false);
            }
            else
            {
                RemindShowFactory.GetPromptShow().HideRemind(ERemindType.eRoleGrowStar_Tab, new RoleRemindParam(data), _tabGo.FindChild("BannerBtn4/RemindRoot").gameObject, false);
            }
            // The switch is never refused; true is returned in every case.
            return true;
        }

        private void UpdateRemind() 
        { 
        
        
        }
    }
}
