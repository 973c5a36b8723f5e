/*
 * Gives the equipment frames that ControlEqiupFrame opens public names, each equal to its
 * GUIFrameID value, so casting either way keeps the number.
 */
namespace Welvavex.Base.UI
{
    public partial interface GUIFrameMgr
    {
        /// <summary>
        /// The equipment frames ControlEqiupFrame opens.
        /// </summary>
        public enum PublicFormId
        {
            Control_Equip = GUIFrameID.eControlEquipFrame,
            Control_Trea_Strengthen = GUIFrameID.eTreaStrengthenFrame,
            Control_Strengthen = GUIFrameID.eEquipStrenthen,
            Frame_Trick_Card = GUIFrameID.eChangeFormArmy,
            Frame_Card_EquipAttr = GUIFrameID.eCardAttrWithEquip,
        }
    }
}
