/*
 * Builds guide 18 in its constructor. After the login group, the guide waits for the player
 * level-up event. It then leads from the home army button through the card list to the level-up
 * frame's confirm button. The card-list portion reuses the listener, hero-type collider, load
 * condition and list-item hand used in Guide_HeroAddStar. The guide ends by syncing its id and
 * appending a Step_Goto that names eAdvanceHero.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_HeroLevelup : GuideBase
    {
        public const int GUIDE_ID = 18;

        public Guide_HeroLevelup()
            : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            Step_Login2Home login2Home = new Step_Login2Home();
            stepMgr.AppendStep(login2Home);
            // This second group is not passed to SetIgnoreGroupIdx, unlike the matching call in
            // Guide_HeroAddStar.
            stepMgr.AppendGroup();

            // player level up
            Step_LevelUp pLvUpStep = new Step_LevelUp();
            pLvUpStep.desEventId = EEventID.ePlayerLevelUp;
            // StepCommon.OnLevelUp handles the ePlayerLevelUp event, and every later step in the
            // group is appended after it.
            pLvUpStep.onReceiveEvent = StepCommon.OnLevelUp;
            stepMgr.AppendStep(pLvUpStep);

            /*show home frame*/
            Step_FrameOpenListener o00 = new Step_FrameOpenListener();
            o00.destFrameId = GUIFrameID.eStageHomeFrame;
            o00.onDestFrameAfterActived = null;
            stepMgr.AppendStep(o00);
            /*enable colliders in home frame (army)*/
            Step_EnableColliders s1 = new Step_EnableColliders();
            s1._colliderID = ENewbieColliderID.eHomeFrameArmy;
            stepMgr.AppendStep(s1);
            Step_ShowAssistantNHand s2 = new Step_ShowAssistantNHand();
            s2.langTextId = 21029;
            // This home prompt sets mClickToDeactive to false, while the list and level-up prompts
            // below set it to true.
            s2.mClickToDeactive = false;
            s2.frameEventId = GUIFrameEventID.eHome2Troops;
            s2._frameID = GUIFrameID.eStageHomeFrame;
            s2.hand_root = StepCommon.HOME_BTN_ARMY;
            stepMgr.AppendStep(s2);
            /*show card list frame*/
            Step_FrameOpenListener o11 = new Step_FrameOpenListener();
            o11.destFrameId = GUIFrameID.eCardListFrame;
            o11.onDestFrameAfterActived = null;
            stepMgr.AppendStep(o11);
            /*enable colliders in card list frame (group by hero type)*/
            Step_EnableColliders s3 = new Step_EnableColliders();
            s3.type = Step_EnableColliders.EnableType.eHeroType;
            stepMgr.AppendStep(s3);
            // waiting for CardListItemInstance loaded
            stepMgr.AppendStep(new Step_ConditionListener
            {
                conditionCheckCB = StepCommon.WaitCardListLoaded,
            });
            /*enable colliders in card list frame (i.e. cards)*/
            Step_ShowAssistantNShowHandOnListItem o11_1_1 = new Step_ShowAssistantNShowHandOnListItem();
            // right = true is set on this list-item hand but not on the matching hand in
            // Guide_HeroAddStar; index 2, the 40 by 100 size and z of -500 are the same.
            o11_1_1.right = true;
            o11_1_1.show_mode = true;
            o11_1_1.langTextId = 21030;
            o11_1_1.mClickToDeactive = true;
            o11_1_1._index = 2;
            o11_1_1.frameEventId = GUIFrameEventID.eCardListCardSelect;
            o11_1_1.list_name = "CardListScroll(Clone)/Anchor/Offset";
            o11_1_1.w = 40f;
            o11_1_1.h = 100f;
            o11_1_1.z = -500f;
            stepMgr.AppendStep(o11_1_1);

            /*show level up frame*/
            Step_FrameOpenListener o21 = new Step_FrameOpenListener();
            o21.destFrameId = GUIFrameID.eLevelUpFrame;
            o21.onDestFrameAfterActived = null;
            stepMgr.AppendStep(o21);
            /*enable colliders in level up frame (btn: OK)*/
            Step_EnableColliders s21 = new Step_EnableColliders();
            // Enables only the level-up update button, which the HERO_UPDATE hand below points at
            // under the eLevelUpConfirm event.
            s21._colliderID = ENewbieColliderID.eNewLevelUpUpdateBtn;
            stepMgr.AppendStep(s21);
            Step_ShowAssistantNHand s22 = new Step_ShowAssistantNHand();
            s22.show_mode = true;
            s22.langTextId = 21031;
            s22.mClickToDeactive = true;
            s22.frameEventId = GUIFrameEventID.eLevelUpConfirm;
            s22._frameID = GUIFrameID.eLevelUpFrame;
            s22.hand_root = StepCommon.HERO_UPDATE;
            stepMgr.AppendStep(s22);
            // 直接结束任务
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));

            // Appended after the sync, so it is the final step; it names eAdvanceHero as the task
            // to move to.
            stepMgr.AppendStep(new Step_Goto(ENewbieGuideTask.eAdvanceHero));
        }
    }
}
