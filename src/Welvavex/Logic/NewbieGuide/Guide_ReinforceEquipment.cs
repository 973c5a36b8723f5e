/*
 * Builds guide 28, a chain of prompts from the home formation button to the first hero card and
 * its equipment screen. It continues through the first equipment slot and the strengthen control,
 * and ends at the strengthen button. The steps after login fall into three groups: the home
 * button, the formation frame, and everything from the equipment frame on. From the equipment
 * frame on, each prompt is preceded by a collider step for its one control and then a delay. After
 * the last prompt the guide id is synced, and an eDisable collider step is the final step.
 */
using Welvavex.Base.UI;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_ReinforceEquipment : GuideBase
    {
        public const int GUIDE_ID = 28;

        public Guide_ReinforceEquipment()
            : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            Step_Login2Home login2Home = new Step_Login2Home();
            stepMgr.AppendStep(login2Home);

            // Group for the home formation button prompt.
            stepMgr.AppendGroup();
            // 1.klik formation
            // open home
            Step_FrameOpenListener openHomeFrame = new Step_FrameOpenListener();
            openHomeFrame.destFrameId = GUIFrameID.eStageHomeFrame;
            openHomeFrame.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openHomeFrame);
            //enable home btn formation collider
            Step_EnableColliders enableHomeFormCollider = new Step_EnableColliders();
            enableHomeFormCollider._colliderID = ENewbieColliderID.eHomeFrameFormation;
            stepMgr.AppendStep(enableHomeFormCollider);
            Step_ShowAssistantNHand step1_0_0_0_0_0 = new Step_ShowAssistantNHand();
            step1_0_0_0_0_0.langTextId = 21059;
            // mClickToDeactive is false on every assistant prompt in this guide.
            step1_0_0_0_0_0.mClickToDeactive = false;
            step1_0_0_0_0_0.frameEventId = GUIFrameEventID.eHome2Form;
            step1_0_0_0_0_0._frameID = GUIFrameID.eStageHomeFrame;
            step1_0_0_0_0_0.hand_root = StepCommon.HOME_BTN_FORM;
            stepMgr.AppendStep(step1_0_0_0_0_0);

            // 2.klik hero1 to open attribute frame
            stepMgr.AppendGroup();
            Step_FrameOpenListener openEditBattleFormFrame = new Step_FrameOpenListener();
            openEditBattleFormFrame.destFrameId = GUIFrameID.eFormFrame;
            openEditBattleFormFrame.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openEditBattleFormFrame);
            // A delay of 1000 sits between the formation frame opening and enabling the first hero
            // card.
            stepMgr.AppendStep(new Step_DelayTime() { delayTime = 1000 });
            // only enable hero1 card
            Step_EnableColliders enableEditBattleFormColliders = new Step_EnableColliders();
            enableEditBattleFormColliders._colliderID = ENewbieColliderID.eEditBattleFormChangeHeroBig1;
            stepMgr.AppendStep(enableEditBattleFormColliders);
            Step_ShowAssistantNHand step1_0_0_0_1 = new Step_ShowAssistantNHand();
            step1_0_0_0_1.show_mode = false;
            step1_0_0_0_1.langTextId = 21060;
            step1_0_0_0_1.mClickToDeactive = false;
            step1_0_0_0_1.frameEventId = GUIFrameEventID.eFormFrameShowCardAttr;
            // The listener above waits for eFormFrame, while this prompt names eChangeFormArmy as
            // its frame together with the eFormFrameShowCardAttr event.
            step1_0_0_0_1._frameID = GUIFrameID.eChangeFormArmy;
            step1_0_0_0_1.hand_root = StepCommon.EDIT_BATTLE_FORM_CHANGEHERO1;
            stepMgr.AppendStep(step1_0_0_0_1);

            // 3.click equip icon & then click slot tab
            stepMgr.AppendGroup();
            // Opens the equipment group; this listener is built with an object initializer and
            // sets the same two fields as the separate assignments above.
            stepMgr.AppendStep(new Step_FrameOpenListener { destFrameId = GUIFrameID.eCardAttrWithEquipFrame, onDestFrameAfterActived = null });

            // connect coliders
            Step_EnableColliders enableCardAttrColliders = new Step_EnableColliders();
            // Collider, then delay, then prompt: each later control in this guide follows the same
            // order.
            enableCardAttrColliders._colliderID = ENewbieColliderID.eCardEquip;
            stepMgr.AppendStep(enableCardAttrColliders);
            stepMgr.AppendStep(new Step_DelayTime() { delayTime = 1000 });
            // only guide weapon
            Step_ShowAssistantNHand step2 = new Step_ShowAssistantNHand();
            step2.right = true;
            step2.show_mode = false;
            step2.langTextId = 21061;
            step2.mClickToDeactive = false;
            // eOnQuickEquip is the event tied to this prompt on eCardAttrWithEquip.
            step2.frameEventId = GUIFrameEventID.eOnQuickEquip;
            step2._frameID = GUIFrameID.eCardAttrWithEquip;
            step2.hand_root = StepCommon.CARD_EQUIP;
            stepMgr.AppendStep(step2);

            // 4.unlock weapon slot
            Step_EnableColliders enableSlotTabColliders = new Step_EnableColliders();
            // Enables slot 1 only; CARD_EQUIPMENT_SLOT1 is the hand root of the prompt below.
            enableSlotTabColliders._colliderID = ENewbieColliderID.eCardEquipmentSlot1;
            stepMgr.AppendStep(enableSlotTabColliders);
            // This delay and the two after the strengthen steps are 100, a tenth of the two
            // earlier delays of 1000.
            stepMgr.AppendStep(new Step_DelayTime() { delayTime = 100 });
            Step_ShowAssistantNHand step3 = new Step_ShowAssistantNHand();
            step3.right = true;
            step3.langTextId = 21062;
            step3.mClickToDeactive = false;
            step3.frameEventId = GUIFrameEventID.eOnClickAttrFrameEquip;
            step3._frameID = GUIFrameID.eCardAttrWithEquip;
            step3.hand_root = StepCommon.CARD_EQUIPMENT_SLOT1;
            stepMgr.AppendStep(step3);

            // 5.enable 升级强化
            stepMgr.AppendStep(new Step_FrameOpenListener { destFrameId = GUIFrameID.eWeaponLevelup, onDestFrameAfterActived = null });
            Step_EnableColliders enableStrengthenColliders = new Step_EnableColliders();
            enableStrengthenColliders._colliderID = ENewbieColliderID.eControlEquipStrengthen;
            stepMgr.AppendStep(enableStrengthenColliders);
            stepMgr.AppendStep(new Step_DelayTime() { delayTime = 100 });
            Step_ShowAssistantNHand step4 = new Step_ShowAssistantNHand();
            step4.show_mode = false;
            step4.langTextId = 21063;
            step4.mClickToDeactive = false;
            step4.frameEventId = GUIFrameEventID.eEquipControlFrameClickStrengthen;
            // The listener above waits for eWeaponLevelup, while this prompt names
            // eControlEquipFrame with the eEquipControlFrameClickStrengthen event.
            step4._frameID = GUIFrameID.eControlEquipFrame;
            step4.hand_root = StepCommon.EQUIPCONTROL_STRENGTHEN;
            stepMgr.AppendStep(step4);
            // The next prompt is appended after a listener for eEquipStrengthen, which follows the
            // strengthen-control click.
            stepMgr.AppendStep(new Step_FrameOpenListener { destFrameId = GUIFrameID.eEquipStrengthen, onDestFrameAfterActived = null });

            Step_EnableColliders enableConfirmColliders = new Step_EnableColliders();
            enableConfirmColliders._colliderID = ENewbieColliderID.eEquipStrengthenFrameStrengthen;
            stepMgr.AppendStep(enableConfirmColliders);
            stepMgr.AppendStep(new Step_DelayTime() { delayTime = 100 });
            /// 为升级强化做准备
            Step_ShowAssistantNHand step5 = new Step_ShowAssistantNHand();
            step5.right = true;
            step5.show_mode = false;
            step5.langTextId = 21064;
            step5.mClickToDeactive = false;
            // eEquipStrengthenTop is the event tied to this last prompt.
            step5.frameEventId = GUIFrameEventID.eEquipStrengthenTop;
            step5._frameID = GUIFrameID.eEquipStrenthen;
            step5.hand_root = StepCommon.EQUIPSTRENGTHEN_STRENGTHEN;
            stepMgr.AppendStep(step5);

            /// 结束任务
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
            //close colliders
            Step_EnableColliders enableHomeFrameColliders = new Step_EnableColliders();
            // Final step, run after the guide id sync; the eDisable mode sets no collider id.
            enableHomeFrameColliders.type = Step_EnableColliders.EnableType.eDisable;
            stepMgr.AppendStep(enableHomeFrameColliders);
        }
    }
}
