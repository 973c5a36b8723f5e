/*
 * Builds guide 5, which leads from the home frame's quest button to the quest list and then to the
 * go-to control of a quest item. Four top-left home buttons (gold, gem, player icon, vitality) are
 * set to false with Step_EnableBtn before the prompts. After the quest item prompt and an eDisable
 * collider step, the same four paths are set back to true. The guide id is synced only after all
 * four buttons are restored, as the final step.
 */
using Welvavex.Base.UI;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_ShowTaskFirst : GuideBase
    {
        public const int GUIDE_ID = 5;

        public Guide_ShowTaskFirst()
            : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            Step_Login2Home login2Home = new Step_Login2Home();
            stepMgr.AppendStep(login2Home);

            stepMgr.AppendGroup();
            Step_FrameOpenListener openHomeFrame = new Step_FrameOpenListener();
            openHomeFrame.destFrameId = GUIFrameID.eStageHomeFrame;
            openHomeFrame.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openHomeFrame);

            // Each of the four paths set to false here has a matching b = true step below;
            // changing a path in one place without its counterpart makes the two steps address
            // different objects.
            Step_EnableBtn closeCoinPop = new Step_EnableBtn();
            closeCoinPop.b = false;
            closeCoinPop._frame = GUIFrameID.eStageHomeFrame;
            closeCoinPop.name = "Anchor_LT/gold/Button";
            stepMgr.AppendStep(closeCoinPop);

            Step_EnableBtn closeDiamondPop = new Step_EnableBtn();
            closeDiamondPop.b = false;
            closeDiamondPop._frame = GUIFrameID.eStageHomeFrame;
            closeDiamondPop.name = "Anchor_LT/gem/Button";
            stepMgr.AppendStep(closeDiamondPop);

            Step_EnableBtn closePlayerPop = new Step_EnableBtn();
            closePlayerPop.b = false;
            closePlayerPop._frame = GUIFrameID.eStageHomeFrame;
            closePlayerPop.name = "Anchor_LT/PlayerAInfo/playerA_Icon";
            stepMgr.AppendStep(closePlayerPop);

            Step_EnableBtn closeVitalityPop = new Step_EnableBtn();
            closeVitalityPop.b = false;
            closeVitalityPop._frame = GUIFrameID.eStageHomeFrame;
            closeVitalityPop.name = "Anchor_LT/PlayerAInfo/vitality/Button";
            stepMgr.AppendStep(closeVitalityPop);

            Step_EnableColliders enableHome3DBuildingColliders = new Step_EnableColliders();
            // Only the quest button collider is enabled, paired with the HOME_BTN_QUEST hand and
            // the eHome2Quest event.
            enableHome3DBuildingColliders._colliderID = ENewbieColliderID.eHomeFrameQuest;
            stepMgr.AppendStep(enableHome3DBuildingColliders);
            Step_ShowAssistantNHand showHomeHand = new Step_ShowAssistantNHand();
            showHomeHand.langTextId = 21090;
            showHomeHand.mClickToDeactive = false;
            showHomeHand.frameEventId = GUIFrameEventID.eHome2Quest;
            showHomeHand._frameID = GUIFrameID.eStageHomeFrame;
            showHomeHand.hand_root = StepCommon.HOME_BTN_QUEST;
            stepMgr.AppendStep(showHomeHand);

            Step_FrameOpenListener questFrameOpenListener = new Step_FrameOpenListener();
            questFrameOpenListener.destFrameId = GUIFrameID.eQuestFrame;
            questFrameOpenListener.onDestFrameAfterActived = null;
            stepMgr.AppendStep(questFrameOpenListener);
            // StepCommon.WaitQuestListLoaded plays the part here that WaitCardListLoaded plays
            // before the list-item hand in the card guides.
            stepMgr.AppendStep(new Step_ConditionListener
            {
                conditionCheckCB = StepCommon.WaitQuestListLoaded,
            });

            Step_ShowAssistantNShowHandOnListItem arrowStep2 = new Step_ShowAssistantNShowHandOnListItem();
            // root is set only on this list-item hand among these guides, and no _index is
            // assigned, so the step keeps its default index.
            arrowStep2.root = "GameObject/root";
            arrowStep2.show_mode = true;
            arrowStep2.langTextId = 21091;
            arrowStep2.mClickToDeactive = true;
            arrowStep2.frameEventId = GUIFrameEventID.eQuestGoTo;
            arrowStep2.list_name = "QuestListScroll(Clone)/Anchor/Offset";
            // The quest list uses 20 by 50 for w and h, half the 40 by 100 used for the card
            // lists; z stays at -500.
            arrowStep2.w = 20f;
            arrowStep2.h = 50f;
            arrowStep2.z = -500f;
            stepMgr.AppendStep(arrowStep2);

            Step_EnableColliders closeCollider = new Step_EnableColliders();
            // The eDisable collider step runs before the four buttons are restored.
            closeCollider.type = Step_EnableColliders.EnableType.eDisable;
            stepMgr.AppendStep(closeCollider);

            Step_EnableBtn openCoinPop = new Step_EnableBtn();
            openCoinPop.b = true;
            openCoinPop._frame = GUIFrameID.eStageHomeFrame;
            openCoinPop.name = "Anchor_LT/gold/Button";
            stepMgr.AppendStep(openCoinPop);

            Step_EnableBtn openDiamondPop = new Step_EnableBtn();
            openDiamondPop.b = true;
            openDiamondPop._frame = GUIFrameID.eStageHomeFrame;
            openDiamondPop.name = "Anchor_LT/gem/Button";
            stepMgr.AppendStep(openDiamondPop);

            Step_EnableBtn openPlayerPop = new Step_EnableBtn();
            openPlayerPop.b = true;
            openPlayerPop._frame = GUIFrameID.eStageHomeFrame;
            openPlayerPop.name = "Anchor_LT/PlayerAInfo/playerA_Icon";
            stepMgr.AppendStep(openPlayerPop);

            Step_EnableBtn openVitalityPop = new Step_EnableBtn();
            openVitalityPop.b = true;
            openVitalityPop._frame = GUIFrameID.eStageHomeFrame;
            openVitalityPop.name = "Anchor_LT/PlayerAInfo/vitality/Button";
            stepMgr.AppendStep(openVitalityPop);

            // The sync comes last, after the four buttons are restored, whereas Guide_HeroAddStar
            // syncs before its closing steps.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }

        private bool AutoForm()
        {
            return true;
        }
    }
}
