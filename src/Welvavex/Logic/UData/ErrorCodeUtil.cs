/*
 * Turns a server error code into the text shown to the player. A switch maps known server codes to
 * client error codes, several of them sharing one client code. The client code is then looked up
 * in Formula_cs for its display string. eMaxCount marks a code with no mapping, and such codes
 * come back as the enum member's name. A full equipment package returns null instead of any text.
 */
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData
{
    public class ErrorCodeUtil
    {
        public static string GetErrorString(ErrorCode code)
        {
            ErrorCode serverErrorCode = code;
            // This is the sentinel for an unmapped code. Any server code that has no assigning
            // case, including codes missing from the switch, keeps this value.
            ELogicErrorCode clientErrorCode = ELogicErrorCode.eMaxCount;
            switch (serverErrorCode)
            {
                // The mappings are many to one. For example, ARENA_RANK_DEFENDER_IN_PROTECTED,
                // ARENA_RANK_FIGHT_DOUBLE and MAP_PVP_UNDER_ATTACK all give
                // eDefenderInProtectedAndDouble and so show the same text.
                case ErrorCode.ACCOUNT_LOGIN_ACCOUNT_NOT_EXISTED:
                    clientErrorCode = ELogicErrorCode.eThereNotPlayerName;
                    break;
                case ErrorCode.ACCOUNT_LOGIN_ACCOUNT_UNMATCH:
                    clientErrorCode = ELogicErrorCode.ePlayerNameOrPlayerPasswordInvaild;
                    break;
                case ErrorCode.ACCOUNT_REGISTER_ACCOUNT_EXIST:
                    clientErrorCode = ELogicErrorCode.ePlayerNameRepeat;
                    break;
                case ErrorCode.ACCOUNT_LOGIN_MULTI_LOGIN:
                    clientErrorCode = ELogicErrorCode.eThereNotPlayerName;
                    break;
                case ErrorCode.VERSION_NEED_UPDATE:
                    clientErrorCode = ELogicErrorCode.eGameVersionNeedUpdate;
                    break;
                case ErrorCode.MAP_PVP_TIME_OUT:
                    clientErrorCode = ELogicErrorCode.ePvpTimeOut;
                    break;
                case ErrorCode.ACCOUNT_REGISTER_ACCOUNT_VALIDATOR_FAILED:
                    clientErrorCode = ELogicErrorCode.ePlayerNameOrPlayerPasswordInvaild;
                    break;
                case ErrorCode.ACCOUNT_REGISTER_PASSWORD_VALIDATOR_FAILED:
                    clientErrorCode = ELogicErrorCode.ePlayerNameOrPlayerPasswordInvaild;
                    break;
                // This case assigns nothing, so CARD_GROW_STAR_LIMIT_REACH stays on eMaxCount and
                // falls through to the enum-name result.
                case ErrorCode.CARD_GROW_STAR_LIMIT_REACH:
                    break;
                case ErrorCode.EQPT_UPGRADE_LEVEL_LIMITED:
                    clientErrorCode = ELogicErrorCode.eEquipmentUpLeve;
                    break;
                case ErrorCode.SERVER_PLAYER_NAME_EXISTED:
                    clientErrorCode = ELogicErrorCode.eNameExisting;
                    break;
                case ErrorCode.ACCOUNT_LOGIN_PLATFORM_UNMATCH:
                    clientErrorCode = ELogicErrorCode.eUnableLog;
                    break;
				case ErrorCode.ARENA_RANK_LEVEL_LIMITED:
					clientErrorCode = ELogicErrorCode.eLevelLimited;
					break;
				case ErrorCode.ARENA_RANK_ATTACK_COOLING:
					clientErrorCode = ELogicErrorCode.eAttackCooling;
					break;
				case ErrorCode.ARENA_RANK_RANK_BEYOND:
					clientErrorCode = ELogicErrorCode.eRankBeyond;
					break;
				case ErrorCode.ARENA_RANK_DEFENDER_IN_PROTECTED:
					clientErrorCode = ELogicErrorCode.eDefenderInProtectedAndDouble;
					break;
				case ErrorCode.ARENA_RANK_FIGHT_TIMES_USE_UP:
					clientErrorCode = ELogicErrorCode.eFichtTimesuseUp;
					break;
				case ErrorCode.ARENA_RANK_NIL_TARGET:
					clientErrorCode = ELogicErrorCode.eRankNilTarget;
					break;
				case ErrorCode.ARENA_RANK_FIGHT_DOUBLE:
					clientErrorCode = ELogicErrorCode.eDefenderInProtectedAndDouble;
					break;
				case ErrorCode.ARENA_RANK_TARGET_UNMATCH:
					clientErrorCode = ELogicErrorCode.eRankNilTarget;
					break;
				case ErrorCode.ARENA_RANK_BUY_FIGHT_TIMES_NO_DIAMOND:
					clientErrorCode = ELogicErrorCode.eNotEnoughGem;
					break;
				case ErrorCode.MAP_PVE_OVER_TIMES:
					clientErrorCode = ELogicErrorCode.ePveOverTimes;
					break;
				case ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_DIAMOND:
					clientErrorCode = ELogicErrorCode.eNotEnoughGem;
					break;
				case ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD:
					clientErrorCode = ELogicErrorCode.eNotEnoughGold;
					break;
				case ErrorCode.HOME_SIGN_MONTHLY_SIGNED:
					clientErrorCode = ELogicErrorCode.eHomeSignMonthlySigned;
					break;
				case ErrorCode.FAILED:
					clientErrorCode = ELogicErrorCode.eUnknowError;
					break;
				case ErrorCode.ARENA_RANK_ATTACKER_IN_PROTECTED:
					clientErrorCode = ELogicErrorCode.eRankAttackInProtected;
					break;
				case ErrorCode.MAP_PVP_BUY_TIMES_UP:
					clientErrorCode = ELogicErrorCode.eMAP_PVP_BUY_TIMES_UP;
					break;
				case ErrorCode.MAP_PVP_UNDER_ATTACK:
					clientErrorCode = ELogicErrorCode.eDefenderInProtectedAndDouble;
					break;
                case ErrorCode.ACCOUNT_LOGIN_REQUIRED:
                    clientErrorCode = ELogicErrorCode.eRankNilTarget;
                    break;
            }
			// This check runs after the switch and ahead of the eMaxCount test, so this code
			// yields null rather than its name. Callers must accept a null string.
			if(ErrorCode.EQPT_PACKAGE_FULL == serverErrorCode)
				return null;

			if (ELogicErrorCode.eMaxCount == clientErrorCode)
			{
				// Enum ToString yields the member name, so the player sees the raw server code
				// name, such as "CARD_GROW_STAR_LIMIT_REACH", rather than localized text.
				return serverErrorCode.ToString();
			}
			return Formula_cs.GetErrorStringByErrorCode(clientErrorCode);
		}
    }
}
