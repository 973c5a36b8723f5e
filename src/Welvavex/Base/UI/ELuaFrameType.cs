/*
 * Numbers five stage frame types consecutively from 21 to 25.
 */
namespace Welvavex.Base.UI {
public enum ELuaFrameType {
    eLuaStageLogin = 21,
    eLuaStageHome = 22,
    eLuaStageMap = 23,
    eLuaStageForm = 24,
    eLuaStageBattle = 25,
}
}
