/*
 * Turns error codes, arriving through the "nethint" event or by direct calls to Process, into
 * reactions the user sees. Each ErrorCode is mapped to a handler delegate in codeCBs, and Process
 * looks up and runs the handler for a code. The constructor calls Init, which subscribes
 * ErrorCodeCallEvent to "nethint" and fills the map; ShutDown removes that subscription and
 * empties the map. Callers that need to pass extra data call SetLastErrorCodeParam first, because
 * Process hands lastErrorParam to whichever handler runs, and three handlers cast it back to a
 * specific subclass. Most handlers show a localized MessageBox; the others open a purchase flow,
 * open the equipment popup on a given tab, return to login, or do nothing.
 */
using System.Collections.Generic;
using Welvavex.Base;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Base.MLan;
using Welvavex.Base.Util;

using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.NetWork.Common;
using Welvavex.Logic.NetWork;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Implements IErrorCodeMgr with one dictionary of multicast delegates; a code gets a reaction
    /// only if Init or a later Register call put it in codeCBs, and otherwise Process shows its
    /// unknown-code warning.
    /// </summary>
    public class ErrorCodeMgrImpl : IErrorCodeMgr
    {
        /// <summary>
        /// Holds one ErrorCodeCB per code, which becomes a multicast chain when several callbacks
        /// are registered for the same code. Init fills it from the constructor and ShutDown
        /// empties it.
        /// </summary>
        private Dictionary<ErrorCode, ErrorCodeCB> codeCBs = new Dictionary<ErrorCode, ErrorCodeCB>();
        /// <summary>
        /// Extra data for the handler about to run. It changes only through SetLastErrorCodeParam,
        /// starts as null and is never reset by Process, so a handler sees whatever was stored
        /// last, even if it was stored for a different code.
        /// </summary>
        private ErrorCodeParam lastErrorParam = null;

        public ErrorCodeMgrImpl()
        {
            // Init runs from the constructor, so the "nethint" subscription and the full code map
            // are in place before any caller can reach Process.
            Init();
        }

        /// <summary>
        /// Adds cbfunc to the chain for errorCode. A second callback for the same code is combined
        /// with +=, so Process then calls both in the order they were registered; registering the
        /// same method twice makes it run twice per Process call.
        /// </summary>
        public void Register(ErrorCode errorCode, ErrorCodeCB cbfunc)
        {
            if (this.codeCBs.ContainsKey(errorCode))
            {
                this.codeCBs[errorCode] += cbfunc;
            }
            else
            {
                // Add is used for the first callback because reading a missing key for += would
                // throw KeyNotFoundException.
                this.codeCBs.Add(errorCode, cbfunc);
            }
        }

        /// <summary>
        /// Removes cbfunc with -=, which drops its last occurrence in the chain; a callback that is
        /// not in the chain leaves it unchanged, and a code that was never registered is ignored.
        /// The key is never removed, even when the chain becomes null.
        /// </summary>
        public void Unregister(ErrorCode errorCode, ErrorCodeCB cbfunc)
        {
            if (this.codeCBs.ContainsKey(errorCode))
            {
                this.codeCBs[errorCode] -= cbfunc;
            }
        }

        /// <summary>
        /// Undoes Init: the listener is removed by passing a new delegate for the same method on
        /// this instance, which compares equal to the registered one under delegate equality, and
        /// then the map is cleared. After this every code takes the unknown-code branch in Process
        /// until Register is called again.
        /// </summary>
        public void ShutDown()
        {
            EventSystem.Instance().UnregistEventListener("nethint", (EventSystem.EventCallback)this.ErrorCodeCallEvent);
            codeCBs.Clear();
        }

        /// <summary>
        /// Runs the chain registered for errorCode, passing lastErrorParam rather than a value from
        /// the caller, and returns the same errorCode in both branches, so the return value does
        /// not tell a caller whether a handler ran.
        /// </summary>
        public ErrorCode Process(ErrorCode errorCode)
        {
            if (!this.codeCBs.ContainsKey(errorCode))
            {
                // Unmapped code: no handler runs, a warning box shows the code through the enum's
                // ToString (its name, or its number when the value has no name), and Logger.Assert
                // is called with a failing condition.
                MessageBox.Show("warning! unknown net errorCode["+errorCode+"]", EMsgBoxType.eOkBtn);
                Logger.Assert(false, "warning! not callback func found with errorCode["+errorCode+"] !");
                return errorCode;
            }
            // Handlers receive this.lastErrorParam, so for codes whose handlers cast it, such as
            // ARENA_RANK_FIGHT_TIMES_USE_UP and MAP_PVP_NO_PVP_COUNT, SetLastErrorCodeParam must
            // be called before Process.
            this.codeCBs[errorCode](this.lastErrorParam);
            return errorCode;
        }

        /// <summary>
        /// Stores the extra data for the next Process call; passing null clears it. The value stays
        /// until it is replaced.
        /// </summary>
        public void SetLastErrorCodeParam(ErrorCodeParam param)
        {
            this.lastErrorParam = param;
        }
        /// <summary>
        /// Returns the stored value unchanged; the two fight-count handlers cast it directly, so
        /// the stored type decides whether they can run.
        /// </summary>
        public ErrorCodeParam GetLastErrorCodeParam()
        {
            return this.lastErrorParam;
        }

        /// <summary>
        /// Listener for the "nethint" event, subscribed in Init and removed in ShutDown.
        /// </summary>
        public void ErrorCodeCallEvent(EventBase eb)
        {
            // The event value is converted to int and then to ErrorCode. The enum conversion
            // accepts any int, so a number with no registered code still reaches Process and ends
            // in the unknown-code warning with that number shown in brackets.
            this.Process((ErrorCode)(int)eb.eventValue);
        }

        /// <summary>
        /// Subscribes to "nethint", then registers one callback per code. Several codes share a
        /// handler, so editing a shared handler changes the reaction to all of its codes; a code
        /// listed twice here would get both callbacks, since Register chains them.
        /// </summary>
        private void Init()
        {
            EventSystem.Instance().RegistEventListener("nethint", (EventSystem.EventCallback)this.ErrorCodeCallEvent);

            // OK is mapped to an empty handler so that a success code dispatched through "nethint"
            // takes the found branch in Process and does not raise the unknown-code warning; the
            // other empty handlers below do the same for their codes.
            Register(ErrorCode.OK, this.ON_OK);
            Register(ErrorCode.TIMEOUT, this.ON_TIMEOUT);
            Register(ErrorCode.FAILED, this.ON_FAILED);
            Register(ErrorCode.TOOBUSY, this.ON_TOOBUSY);
            Register(ErrorCode.VERSION_NEED_UPDATE, this.ON_VERSION_NEED_UPDATE);
            Register(ErrorCode.VERSION_SERVER_MAINTAIN, this.ON_VERSION_SERVER_MAINTAIN);
            Register(ErrorCode.ACCOUNT_LOGIN_TOKEN_FAILED, this.ON_ACCOUNT_LOGIN_TOKEN_FAILED);
            Register(ErrorCode.ACCOUNT_LOGIN_MULTI_LOGIN, this.ON_ACCOUNT_LOGIN_MULTI_LOGIN);
            Register(ErrorCode.ACCOUNT_LOGIN_ACCOUNT_FAILED, this.ON_ACCOUNT_LOGIN_ACCOUNT_FAILED);
            Register(ErrorCode.ACCOUNT_LOGIN_REQUIRED, this.ON_ACCOUNT_LOGIN_REQUIRED);
            Register(ErrorCode.ACCOUNT_LOGIN_FREEZED, this.ON_ACCOUNT_LOGIN_FREEZED);
            Register(ErrorCode.ACCOUNT_LOGIN_ACCOUNT_NOT_EXISTED, this.ON_ACCOUNT_LOGIN_ACCOUNT_NOT_EXISTED);
            Register(ErrorCode.ACCOUNT_LOGIN_ACCOUNT_UNMATCH, this.ON_ACCOUNT_LOGIN_ACCOUNT_UNMATCH);
            Register(ErrorCode.ACCOUNT_REGISTER_ACCOUNT_EXIST, this.ON_ACCOUNT_REGISTER_ACCOUNT_EXIST);
            Register(ErrorCode.ACCOUNT_REGISTER_ACCOUNT_VALIDATOR_FAILED, this.ON_ACCOUNT_REGISTER_ACCOUNT_VALIDATOR_FAILED);
            Register(ErrorCode.ACCOUNT_REGISTER_PASSWORD_VALIDATOR_FAILED, this.ON_ACCOUNT_REGISTER_PASSWORD_VALIDATOR_FAILED);
            Register(ErrorCode.ACCOUNT_REGISTER_NAME_EXISTED, this.ON_ACCOUNT_REGISTER_NAME_EXISTED);
            // These six token and server-status codes reuse ON_ACCOUNT_LOGIN_TOKEN_FAILED, as
            // ACCOUNT_LOGIN_TOKEN_FAILED itself does above; its body is empty, so all seven codes
            // pass through with no dialog.
            Register(ErrorCode.ACCOUNT_ENTER_NO_TOKEN, this.ON_ACCOUNT_LOGIN_TOKEN_FAILED);
            Register(ErrorCode.ACCOUNT_ENTER_TOKEN_UNMATCH, this.ON_ACCOUNT_LOGIN_TOKEN_FAILED);
            Register(ErrorCode.ACCOUNT_ENTER_TOKEN_INVALID, this.ON_ACCOUNT_LOGIN_TOKEN_FAILED);
            Register(ErrorCode.ACCOUNT_ENTER_TOKEN_EXPIRED, this.ON_ACCOUNT_LOGIN_TOKEN_FAILED);
            Register(ErrorCode.ACCOUNT_SERVER_STATUS_NOT_AVAILABLE, this.ON_ACCOUNT_LOGIN_TOKEN_FAILED);
            Register(ErrorCode.ACCOUNT_ENTER_TOKEN_NONEXISTENT, this.ON_ACCOUNT_LOGIN_TOKEN_FAILED);
            Register(ErrorCode.SERVER_PLAYER_NAME_EXISTED, this.ON_SERVER_PLAYER_NAME_EXISTED);
            Register(ErrorCode.SERVER_PLAYER_NAME_INVALID, this.ON_SERVER_PLAYER_NAME_INVALID);
            Register(ErrorCode.SERVER_PLAYER_NAME_EMPTY, this.ON_SERVER_PLAYER_NAME_EMPTY);
            Register(ErrorCode.SERVER_PLAYER_NAME_TOO_LONG, this.ON_SERVER_PLAYER_NAME_TOO_LONG);
            Register(ErrorCode.MAP_PVE_BLOCK_STAGE, this.ON_MAP_PVE_BLOCK_STAGE);
            Register(ErrorCode.MAP_PVE_OVER_TIMES, this.ON_MAP_PVE_OVER_TIMES);
            Register(ErrorCode.MAP_PVE_NOT_ENOUGH_ENERGY, this.ON_MAP_PVE_NOT_ENOUGH_ENERGY);
            Register(ErrorCode.MAP_PVP_BLOCK_STAGE, this.ON_MAP_PVP_BLOCK_STAGE);
            Register(ErrorCode.MAP_PVP_STAGE_BELONG_TO_SELF, this.ON_MAP_PVP_STAGE_BELONG_TO_SELF);
            Register(ErrorCode.MAP_PVP_NO_PVP_COUNT, this.ON_MAP_PVP_NO_PVP_COUNT);
            Register(ErrorCode.MAP_PVP_UNDER_PROTECT, this.ON_MAP_PVP_UNDER_PROTECT);
            Register(ErrorCode.MAP_PVP_BUY_TIMES_UP, this.ON_MAP_PVP_BUY_TIMES_UP);
            Register(ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND, this.ON_MAP_PVP_BUY_TIMES_NO_DIAMOND);
            Register(ErrorCode.MAP_PVP_GATHER_RESOURCE_NOT_SELF, this.ON_MAP_PVP_GATHER_RESOURCE_NOT_SELF);
            Register(ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD, this.ON_MAP_PVP_REFRESH_NOT_ENOUGH_GOLD);
            Register(ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_DIAMOND, this.ON_MAP_PVP_REFRESH_NOT_ENOUGH_DIAMOND);
            Register(ErrorCode.MAP_PVP_REFRESH_REFRESH_TIME_LIMIT, this.ON_MAP_PVP_REFRESH_REFRESH_TIME_LIMIT);
            Register(ErrorCode.GACHA_FREE_NOT_ENOUGH_CHANCE, this.ON_GACHA_FREE_NOT_ENOUGH_CHANCE);
            Register(ErrorCode.GACHA_PAID_NOT_ENOUGH_DIAMOND, this.ON_GACHA_PAID_NOT_ENOUGH_DIAMOND);
            Register(ErrorCode.GACHA_HIGH_PAID_NOT_ENOUGH_DIAMOND, this.ON_GACHA_HIGH_PAID_NOT_ENOUGH_DIAMOND);
            Register(ErrorCode.GACHA_CREDIT_NOT_ENOUGH_CREDIT, this.ON_GACHA_CREDIT_NOT_ENOUGH_CREDIT);
            Register(ErrorCode.CHARGE_IOS_FAILED, this.ON_CHARGE_IOS_FAILED);
            Register(ErrorCode.CARD_UPGRADE_LEVEL_NOT_MATCH, this.ON_CARD_UPGRADE_LEVEL_NOT_MATCH);
            Register(ErrorCode.CARD_UPGRADE_NOT_ENOUGH_GOLD, this.ON_CARD_UPGRADE_NOT_ENOUGH_GOLD);
            Register(ErrorCode.CARD_UPGRADE_LEVEL_LIMIT_REACH, this.ON_CARD_UPGRADE_LEVEL_LIMIT_REACH);
            Register(ErrorCode.CARD_PROMOTION_NOT_ENOUGH_GOLD, this.ON_CARD_PROMOTION_NOT_ENOUGH_GOLD);
            Register(ErrorCode.CARD_PROMOTION_NOT_ENOUGH_RUNE, this.ON_CARD_PROMOTION_NOT_ENOUGH_RUNE);
            Register(ErrorCode.CARD_PROMOTION_LEVEL_LIMIT_REACH, this.ON_CARD_PROMOTION_LEVEL_LIMIT_REACH);
            Register(ErrorCode.CARD_PROMOTION_TOP_QUALITY, this.ON_CARD_PROMOTION_TOP_QUALITY);
            Register(ErrorCode.CARD_UNITE_OWNED_CARD, this.ON_CARD_UNITE_OWNED_CARD);
            Register(ErrorCode.CARD_UNITE_NOT_ENOUGH_GOLD, this.ON_CARD_UNITE_NOT_ENOUGH_GOLD);
            Register(ErrorCode.CARD_RAISE_ARMY_NOT_ENOUGH_ARMY, this.ON_CARD_RAISE_ARMY_NOT_ENOUGH_ARMY);
            Register(ErrorCode.CARD_RAISE_ARMY_NOT_ENOUGH_GOLD, this.ON_CARD_RAISE_ARMY_NOT_ENOUGH_GOLD);
            Register(ErrorCode.CARD_RAISE_ARMY_QUALITY_LIMIT_OVER, this.ON_CARD_RAISE_ARMY_QUALITY_LIMIT_OVER);
            Register(ErrorCode.CARD_GROW_STAR_LIMIT_REACH, this.ON_CARD_GROW_STAR_LIMIT_REACH);
            Register(ErrorCode.CARD_GROW_STAR_NOT_ENOUGH_SOUL, this.ON_CARD_GROW_STAR_NOT_ENOUGH_SOUL);
            Register(ErrorCode.CARD_GROW_STAR_NOT_ENOUGH_GOLD, this.ON_CARD_GROW_STAR_NOT_ENOUGH_GOLD);
            Register(ErrorCode.CARD_EXCHANGE_IN_FORM_CARD_USED, this.ON_CARD_EXCHANGE_IN_FORM_CARD_USED);
            Register(ErrorCode.FRIEND_PLAYER_NOT_EXISTS, this.ON_FRIEND_PLAYER_NOT_EXISTS);
            Register(ErrorCode.FRIEND_PARAMETER_MISSING, this.ON_FRIEND_PARAMETER_MISSING);
            Register(ErrorCode.FRIEND_CARD_NOT_EXISTS, this.ON_FRIEND_CARD_NOT_EXISTS);
            Register(ErrorCode.FRIEND_PERMISSION_DENIED, this.ON_FRIEND_PERMISSION_DENIED);
            Register(ErrorCode.FRIEND_ALREADY_BE_FRIENDS, this.ON_FRIEND_ALREADY_BE_FRIENDS);
            Register(ErrorCode.FRIEND_ALREADY_APPLIED, this.ON_FRIEND_ALREADY_APPLIED);
            Register(ErrorCode.FRIEND_ENERGY_SEND_COUNT_LIMIT, this.ON_FRIEND_ENERGY_SEND_COUNT_LIMIT);
            Register(ErrorCode.FRIEND_ENERGY_ALREADY_SENT, this.ON_FRIEND_ENERGY_ALREADY_SENT);
            Register(ErrorCode.FRIEND_CANNOT_ADD_SELF, this.ON_FRIEND_CANNOT_ADD_SELF);
            Register(ErrorCode.FRIEND_ENERGY_NO_MORE_RECEIVE, this.ON_FRIEND_ENERGY_NO_MORE_RECEIVE);
            Register(ErrorCode.FRIEND_ENERGY_RECEIVE_LIMITED, this.ON_FRIEND_ENERGY_RECEIVE_LIMITED);
            Register(ErrorCode.FRIEND_HAD_ADDED, this.ON_FRIEND_HAD_ADDED);
            Register(ErrorCode.MAIL_ALREADY_GOT, this.ON_MAIL_ALREADY_GOT);
            Register(ErrorCode.HOME_SIGN_MONTHLY_NOT_OPEN, this.ON_HOME_SIGN_MONTHLY_NOT_OPEN);
            Register(ErrorCode.HOME_SIGN_MONTHLY_SIGNED, this.ON_HOME_SIGN_MONTHLY_SIGNED);
            Register(ErrorCode.HOME_SHOP_GOLD_NOT_ENOUGH_DIAMOND, this.ON_HOME_SHOP_GOLD_NOT_ENOUGH_DIAMOND);
            Register(ErrorCode.HOME_SHOP_GOLD_NO_CHANCE, this.ON_HOME_SHOP_GOLD_NO_CHANCE);
            Register(ErrorCode.HOME_SHOP_ENERGY_NOT_ENOUGH_DIAMOND, this.ON_HOME_SHOP_ENERGY_NOT_ENOUGH_DIAMOND);
            Register(ErrorCode.HOME_DAILY_REWARD_HAVE_GOT, this.ON_HOME_DAILY_REWARD_HAVE_GOT);
            Register(ErrorCode.HOME_DAILY_REWARD_CANT_GET, this.ON_HOME_DAILY_REWARD_CANT_GET);
            Register(ErrorCode.HOME_DAILY_REWARD_LEVEL_LIMIT, this.ON_HOME_DAILY_REWARD_LEVEL_LIMIT);
            Register(ErrorCode.HOME_QUEST_LEVEL_LIMIT, this.ON_HOME_QUEST_LEVEL_LIMIT);
            Register(ErrorCode.HOME_QUEST_OBJECT_NOT_REACH, this.ON_HOME_QUEST_OBJECT_NOT_REACH);
            Register(ErrorCode.EQPT_UPGRADE_NOT_ENOUGH_GOLD, this.ON_EQPT_UPGRADE_NOT_ENOUGH_GOLD);
            Register(ErrorCode.EQPT_UPGRADE_LEVEL_LIMITED, this.ON_EQPT_UPGRADE_LEVEL_LIMITED);
            Register(ErrorCode.EQPT_SELL_USED_BY_CARD, this.ON_EQPT_SELL_USED_BY_CARD);
            Register(ErrorCode.ACTIVATION_CODE_TYPE_ERR, this.ON_ACTIVATION_CODE_TYPE_ERR);
            Register(ErrorCode.ACTIVATION_CODE_INVALID, this.On_ACTIVATION_CODE_INVALID);
            Register(ErrorCode.ACTIVATION_CODE_TIMES_LIMIT, this.ON_ACTIVATION_CODE_TIMES_LIMIT);
            Register(ErrorCode.ACTIVATION_CODE_USED, this.ON_ACTIVATION_CODE_USED); 
            Register(ErrorCode.ARENA_RANK_ATTACKER_IN_PROTECTED, this.ON_ARENA_RANK_ATTACKER_IN_PROTECTED);
            Register(ErrorCode.ARENA_RANK_DEFENDER_IN_PROTECTED, this.ON_ARENA_RANK_DEFENDER_IN_PROTECTED);
            Register(ErrorCode.ARENA_RANK_LEVEL_LIMITED, this.ON_ARENA_RANK_LEVEL_LIMITED);
            Register(ErrorCode.ARENA_RANK_NIL_TARGET, this.ON_ARENA_RANK_NIL_TARGET);
            Register(ErrorCode.ARENA_RANK_FIGHT_TIMES_USE_UP, this.ON_ARENA_RANK_FIGHT_TIMES_USE_UP);
            Register(ErrorCode.ARENA_RANK_FIGHT_NOT_EXISTS, this.ON_ARENA_RANK_FIGHT_NOT_EXISTS);
            Register(ErrorCode.ARENA_RANK_TARGET_UNMATCH,this.ON_ARENA_RANK_TARGET_UNMATCH);
            Register(ErrorCode.ARENA_RANK_FIGHT_TIME_OUT, this.ON_ARENA_RANK_FIGHT_TIME_OUT);
            Register(ErrorCode.ARENA_RANK_RANK_BEYOND, this.ON_ARENA_RANK_RANK_BEYOND);
            Register(ErrorCode.ARENA_RANK_ATTACK_COOLING, this.ON_ARENA_RANK_ATTACK_COOLING);
            Register(ErrorCode.ARENA_RANK_RESET_FIGHT_TIME_NO_COOLING, this.ON_ARENA_RANK_RESET_FIGHT_TIME_NO_COOLING);
            Register(ErrorCode.ARENA_RANK_SHOP_REFRESH_NO_DIAMOND, this.ON_ARENA_RANK_SHOP_REFRESH_NO_DIAMOND);
            Register(ErrorCode.ARENA_RANK_SHOP_BUY_NO_DIAMOND, this.ON_ARENA_RANK_SHOP_BUY_NO_DIAMOND);
            Register(ErrorCode.ARENA_RANK_RESET_FIGHT_TIMES_NO_DIAMOND, this.ON_ARENA_RANK_RESET_FIGHT_TIMES_NO_DIAMOND);
            Register(ErrorCode.ARENA_RANK_BUY_FIGHT_TIMES_NO_DIAMOND, this.ON_ARENA_RANK_BUY_FIGHT_TIMES_NO_DIAMOND);
            Register(ErrorCode.ARENA_SHOP_REFRESH_TIMES_UP, this.ON_ARENA_SHOP_REFRESH_TIMES_UP);
            Register(ErrorCode.ARENA_SHOP_REFRESH_NO_COST, this.ON_ARENA_SHOP_REFRESH_NO_COST);
            Register(ErrorCode.ARENA_SHOP_BUY_NO_COST, this.ON_ARENA_SHOP_BUY_NO_COST);
            Register(ErrorCode.ARENA_SHOP_BOUGHT, this.ON_ARENA_SHOP_BOUGHT);
            Register(ErrorCode.SHOP_BUY_NO_DIAMOND, this.ON_SHOP_BUY_NO_DIAMOND);
            Register(ErrorCode.SHOP_BUY_NO_GOLD, this.ON_SHOP_BUY_NO_GOLD);
            Register(ErrorCode.SHOP_BUY_NO_ARENA_COIN, this.ON_SHOP_BUY_NO_ARENA_COIN);
            Register(ErrorCode.SHOP_BUY_NO_TOWER_POINT, this.ON_SHOP_BUY_NO_TOWER_POINT);
            Register(ErrorCode.ERROR_UNKNOW, this.ON_ERROR_UNKNOW);            
            Register(ErrorCode.ADVISE_TOO_LONG, this.ON_ADVISE_TOO_LONG);
            // Shares its reaction with MAP_PVE_NOT_ENOUGH_ENERGY: both handlers call
            // UICommonUtil.OnBuyPower.
            Register(ErrorCode.MAP_PVE_PASS_ONE_KEY_NO_ENERGY, this.ON_MAP_PVE_PASS_ONE_KEY_NO_ENERGY);
            Register(ErrorCode.CHILDREN_PROTECT_TIME, this.ON_CHLDREN_PROTECT_TIME);
            // The handlers for these entries carry the code names without the ON_ prefix; they are
            // methods of this class declared further down.
            Register(ErrorCode.MAP_PVE_PASS_ONE_KEY_TIMES_NO_VIP, this.MAP_PVE_PASS_ONE_KEY_TIMES_NO_VIP);
            Register(ErrorCode.MAP_PVE_PASS_ONE_KEY_NO_TIMES, this.MAP_PVE_PASS_ONE_KEY_NO_TIMES);
            Register(ErrorCode.MAP_PVE_ELITE_RESET_NO_DIAMONDS, this.MAP_PVE_ELITE_RESET_NO_DIAMONDS);
            // These two codes reuse handlers named after other codes: ON_CHARGE_IOS_FAILED shows
            // the eUnknowError tip, and MAP_PVE_ELITE_RESET_NO_DIAMONDS shows the eNotEnoughGem
            // tip.
            Register(ErrorCode.MAP_PVE_ELITE_RESET_NOT_DIFFICULT, this.ON_CHARGE_IOS_FAILED);
            Register(ErrorCode.MAP_PVE_PASS_ONE_KEY_NO_DIAMOND, this.MAP_PVE_ELITE_RESET_NO_DIAMONDS);
            Register(ErrorCode.ARENA_RESET_NO_VIP_LEVEL, this.ARENA_RESET_NO_VIP_LEVEL);
            Register(ErrorCode.FRIEND_NUM_TARGET_MAX, this.FRIEND_NUM_TARGET_MAX);
            Register(ErrorCode.FRIEND_NUM_SELF_MAX, this.FRIEND_NUM_SELF_MAX);
            Register(ErrorCode.TOWER_FORM_USED_CARD, this.ON_TOWER_FORM_USED_CARD);
            Register(ErrorCode.EQPT_TREASURE_CHIP_NOT_OWN_OTHER_CHIP, this.ON_EQPT_TREASURE_CHIP_NOT_OWN_OTHER_CHIP);
            Register(ErrorCode.EQPT_TREASURE_CHIP_HAVE_OWNED, this.ON_EQPT_TREASURE_CHIP_HAVE_OWNED);
            Register(ErrorCode.EQPT_TREASURE_CHIP_ROB_CHIP_NOT_EXISTED, this.ON_EQPT_TREASURE_CHIP_ROB_CHIP_NOT_EXISTED);
            Register(ErrorCode.EQPT_TREASURE_CHIP_ROB_NOT_ENOUGH_STAMINA, this.ON_EQPT_TREASURE_CHIP_ROB_NOT_ENOUGH_STAMINA);
            Register(ErrorCode.EQPT_TREASURE_CHIP_ROB_NOT_OPEN, this.ON_EQPT_TREASURE_CHIP_ROB_NOT_OPEN);
            Register(ErrorCode.EQPT_TREASURE_CHIP_COMBINE_NOT_ENOUGH_CHIPS, this.ON_EQPT_TREASURE_CHIP_COMBINE_NOT_ENOUGH_CHIPS);
            Register(ErrorCode.EQPT_TREASURE_CHIP_ROB_NOT_ENOUGH_CHIPS, this.ON_EQPT_TREASURE_CHIP_ROB_NOT_ENOUGH_CHIPS);
            Register(ErrorCode.EQPT_TREASURE_CHIP_ROB_UNDER_ATTACK, this.ON_EQPT_TREASURE_CHIP_ROB_UNDER_ATTACK);
            Register(ErrorCode.EQPT_TREASURE_CHIP_ROB_TIME_OUT, this.ON_EQPT_TREASURE_CHIP_ROB_TIME_OUT);
            // The four package-full codes each open the equipment popup on a different tab instead
            // of showing a text.
            Register(ErrorCode.TREA_PACKAGE_FULL, this.ON_TREA_PACKAGE_FULL);
            Register(ErrorCode.PROP_PACKAGE_FULL, this.ON_PROP_PACKAGE_FULL);
            Register(ErrorCode.EQPT_CHIP_PACKAGE_FULL, this.ON_EQPT_CHIP_PACKAGE_FULL);
            Register(ErrorCode.EQPT_PACKAGE_FULL, this.ON_EQPT_PACKAGE_FULL);
            Register(ErrorCode.HOME_PLAYER_SELF_STATUS_INVALID, this.On_HOME_PLAYER_SELF_STATUS_INVALID);
            Register(ErrorCode.EQPT_CHIP_SELL_NOT_ENOUGH, this.ON_EQPT_CHIP_SELL_NOT_ENOUGH);
            Register(ErrorCode.EQPT_SELL_1KEY_NO_AVAILABLE_EQPT, this.ON_EQPT_SELL_1KEY_NO_AVAILABLE_EQPT);
			Register(ErrorCode.MAP_PVP_UNDER_ATTACK, this.ON_MAP_PVP_UNDER_ATTACK);
        }

        private void ON_OK(ErrorCodeParam param)
        {

        }

        /// <summary>
        /// Handlers of this shape read a text by numeric id from MLangMgr each time they run and
        /// show it; the EMsgBoxType picks the box style, eTips here and eOkBtn in the handler
        /// below.
        /// </summary>
        private void ON_EQPT_SELL_1KEY_NO_AVAILABLE_EQPT(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(70219), EMsgBoxType.eTips);
        }

        public void ON_MAP_PVP_UNDER_ATTACK(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(70185), EMsgBoxType.eOkBtn);
        }

        public void ON_EQPT_CHIP_SELL_NOT_ENOUGH(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(101233), EMsgBoxType.eTips);
        }

        /// <summary>
        /// Opens the popup through EquipTools on the treasure tab; the EPackType value is the only
        /// difference between this handler and the next three.
        /// </summary>
        private void ON_TREA_PACKAGE_FULL(ErrorCodeParam param)
        {
			EquipTools.GetInstance().ShowEquipPop(EPackType.etreasureTabIndex);
        }

        private void ON_PROP_PACKAGE_FULL(ErrorCodeParam param)
        {
			EquipTools.GetInstance().ShowEquipPop(EPackType.epropsTabIndex);
        }

        private void ON_EQPT_CHIP_PACKAGE_FULL(ErrorCodeParam param)
        {
			EquipTools.GetInstance().ShowEquipPop(EPackType.eFragmetnTabIndex);
        }

        private void ON_EQPT_PACKAGE_FULL(ErrorCodeParam param)
        {
			EquipTools.GetInstance().ShowEquipPop(EPackType.eEquipmentTabIndex);
        }

        /// <summary>
        /// Shares text id 101223 with ON_EQPT_TREASURE_CHIP_COMBINE_NOT_ENOUGH_CHIPS, so editing
        /// that text changes both messages.
        /// </summary>
        private void ON_EQPT_TREASURE_CHIP_ROB_NOT_ENOUGH_CHIPS(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(101223), EMsgBoxType.eTips);
        }

        private void ON_EQPT_TREASURE_CHIP_ROB_TIME_OUT(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(101229), EMsgBoxType.eTips);
        }

        private void ON_EQPT_TREASURE_CHIP_ROB_UNDER_ATTACK(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(70247), EMsgBoxType.eTips);
        }

        private void ON_EQPT_TREASURE_CHIP_COMBINE_NOT_ENOUGH_CHIPS(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(101223), EMsgBoxType.eTips);
        }

        private void ON_EQPT_TREASURE_CHIP_ROB_NOT_OPEN(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(101218), EMsgBoxType.eTips);
        }

        private void ON_EQPT_TREASURE_CHIP_ROB_NOT_ENOUGH_STAMINA(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(101228), EMsgBoxType.eTips);
        }

        private void ON_EQPT_TREASURE_CHIP_ROB_CHIP_NOT_EXISTED(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(101227), EMsgBoxType.eTips);
        }

        private void ON_EQPT_TREASURE_CHIP_HAVE_OWNED(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(101226), EMsgBoxType.eTips);
        }

        private void ON_EQPT_TREASURE_CHIP_NOT_OWN_OTHER_CHIP(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(101220), EMsgBoxType.eTips);
        }

        private void ON_TOWER_FORM_USED_CARD(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(70232), EMsgBoxType.eTips);
        }

        /// <summary>
        /// The text comes from Formula_cs keyed by an ELogicErrorCode rather than from a numeric
        /// id, and it is shown in an eOkBtn box instead of a tip.
        /// </summary>
        private void ON_CHLDREN_PROTECT_TIME(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eChildrenProtectTime), EMsgBoxType.eOkBtn);
        }

        /// <summary>
        /// Handles FRIEND_NUM_SELF_MAX; FRIEND_NUM_TARGET_MAX is handled just below with a
        /// different text id.
        /// </summary>
        private void FRIEND_NUM_SELF_MAX(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(50027), EMsgBoxType.eTips);
        }
        private void FRIEND_NUM_TARGET_MAX(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(50046), EMsgBoxType.eTips);
        }

        /// <summary>
        /// Builds a VIP hint for the fixed column "arena_cd". VIPLevelLimit fills timesMax and
        /// returns a bool; only when it returns true is text 101167 read as the function name and
        /// text 101160 formatted with timesMax and that name. When it returns false nothing is
        /// shown. Example: true with timesMax "5" shows text 101160 filled with "5" and the 101167
        /// text.
        /// </summary>
        private void ARENA_RESET_NO_VIP_LEVEL(ErrorCodeParam param)
        {
            string timesMax = string.Empty;
            if (VIPData.GetInstance().VIPLevelLimit("arena_cd", ref timesMax))
            {
                string funName = MLangMgr.Inst().GetText(101167);
                string vipConent = MLangMgr.Inst().GetTextById(101160, timesMax, funName);
                MessageBox.Show(vipConent, EMsgBoxType.eTips);
            }
        }

        /// <summary>
        /// Also handles MAP_PVE_PASS_ONE_KEY_NO_DIAMOND; both codes show the eNotEnoughGem text as
        /// a tip, without the shop prompt that the eBuyNoDiamond handlers offer.
        /// </summary>
        private void MAP_PVE_ELITE_RESET_NO_DIAMONDS(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNotEnoughGem), EMsgBoxType.eTips);
        }

        /// <summary>
        /// Shares the ePveOverTimes text with ON_MAP_PVE_OVER_TIMES and with one branch of
        /// ON_ARENA_RANK_FIGHT_TIMES_USE_UP.
        /// </summary>
        private void MAP_PVE_PASS_ONE_KEY_NO_TIMES(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePveOverTimes), EMsgBoxType.eTips);
        }


        /// <summary>
        /// Same text pattern as ARENA_RESET_NO_VIP_LEVEL, but the column name and the function-name
        /// text id come from lastErrorParam, not from the param argument. The as cast yields null
        /// for null or any other parameter type, and the &amp;&amp; then skips VIPLevelLimit, so no
        /// box appears.
        /// </summary>
        private void MAP_PVE_PASS_ONE_KEY_TIMES_NO_VIP(ErrorCodeParam param)
        {
            VIPErrorCodeParam vipErrorParam = this.lastErrorParam as VIPErrorCodeParam;
            string timesMax = string.Empty;
            if (vipErrorParam!= null && VIPData.GetInstance().VIPLevelLimit(vipErrorParam.FunColName, ref timesMax))
            {
                string funName = MLangMgr.Inst().GetText(vipErrorParam.FunNameID);
                string vipConent = MLangMgr.Inst().GetTextById(101160, timesMax, funName);
                MessageBox.Show(vipConent, EMsgBoxType.eTips);
            }
        }

        private void ON_MAP_PVE_PASS_ONE_KEY_NO_ENERGY(ErrorCodeParam param)
        {
            // Hands off to UICommonUtil.OnBuyPower instead of showing a text, as
            // ON_MAP_PVE_NOT_ENOUGH_ENERGY does.
            UICommonUtil.OnBuyPower();
        }

        private void ON_TIMEOUT(ErrorCodeParam param)
        {
            // Shows a literal text that is not looked up in MLangMgr, then moves the socket client
            // to the login state through SocketClientEventHelper; the box is shown before the
            // state change.
            MessageBox.Show("TIMEOUT 408", EMsgBoxType.eTips);
            SocketClientEventHelper.GetInstance().SetToLogin();
        }

        private void ON_FAILED(ErrorCodeParam param)
        {
            // Same state change as ON_TIMEOUT, but with no message.
            SocketClientEventHelper.GetInstance().SetToLogin();
        }

        private void ON_TOOBUSY(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNetDisconnectr_FATALERROR), EMsgBoxType.eTips);
        }

        private void ON_VERSION_NEED_UPDATE(ErrorCodeParam param)
        {
        }

        private void ON_VERSION_SERVER_MAINTAIN(ErrorCodeParam param)
        {
            // The maintenance and multi-login texts come from GetInterErrStr keyed by
            // InterErrStrId rather than from numeric ids, and both use eOkBtn boxes.
            MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.SERVER_MAINTAIN), EMsgBoxType.eOkBtn);
        }

        private void ON_ACCOUNT_LOGIN_MULTI_LOGIN(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.MULTI_LOGIN), EMsgBoxType.eOkBtn);
        }

        private void ON_ACCOUNT_LOGIN_ACCOUNT_FAILED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eLoginAccountFailed), EMsgBoxType.eTips);
        }

        private void ON_ACCOUNT_LOGIN_REQUIRED(ErrorCodeParam param)
        {
            // Shows a text, then calls DisConnect on the IGameNetFactory instance, in that order.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eRankNilTarget), EMsgBoxType.eTips);
            IGameNetFactory.GetInstance().DisConnect();
        }

        private void ON_ACCOUNT_LOGIN_FREEZED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eLoginFreezed), EMsgBoxType.eTips);
        }

        private void ON_ACCOUNT_LOGIN_ACCOUNT_NOT_EXISTED(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(70122), EMsgBoxType.eTips);
        }

        private void ON_ACCOUNT_LOGIN_ACCOUNT_UNMATCH(ErrorCodeParam param)
        {
            // ePlayerNameOrPlayerPasswordInvaild is shared by this handler and the two
            // register-validator handlers below; the account-exist handler between them uses
            // ePlayerNameRepeat.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNameOrPlayerPasswordInvaild), EMsgBoxType.eTips);
        }

        private void ON_ACCOUNT_REGISTER_ACCOUNT_EXIST(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNameRepeat), EMsgBoxType.eTips);
        }

        private void ON_ACCOUNT_REGISTER_ACCOUNT_VALIDATOR_FAILED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNameOrPlayerPasswordInvaild), EMsgBoxType.eTips);
        }

        private void ON_ACCOUNT_REGISTER_PASSWORD_VALIDATOR_FAILED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNameOrPlayerPasswordInvaild), EMsgBoxType.eTips);
        }

        private void ON_ACCOUNT_REGISTER_NAME_EXISTED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eThereNotPlayerName), EMsgBoxType.eTips);
        }

        private void ON_ACCOUNT_LOGIN_TOKEN_FAILED(ErrorCodeParam param)
        {
        }

        private void ON_SERVER_PLAYER_NAME_EXISTED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNameExisting), EMsgBoxType.eTips);
        }

        private void ON_SERVER_PLAYER_NAME_INVALID(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNameInvalid), EMsgBoxType.eTips);
        }

        private void ON_SERVER_PLAYER_NAME_EMPTY(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNameEmpty), EMsgBoxType.eTips);
        }

        private void ON_SERVER_PLAYER_NAME_TOO_LONG(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNameTooLong), EMsgBoxType.eTips);
        }

        private void ON_MAP_PVE_BLOCK_STAGE(ErrorCodeParam param)
        {
        }

        private void ON_MAP_PVE_OVER_TIMES(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePveOverTimes), EMsgBoxType.eTips);
        }

        private void ON_ARENA_RANK_FIGHT_TIMES_USE_UP(ErrorCodeParam param)
        {
            // Requires lastErrorParam to be an ErrorCodeOverTime: the direct cast throws
            // InvalidCastException for any other type, and a null value fails when its fields are
            // read.
            ErrorCodeOverTime timeParam = (ErrorCodeOverTime)this.GetLastErrorCodeParam();
            // Only a strictly greater buy_cnt shows the over-times tip. Example: buy_cnt 3 with
            // totalTimes 3 is not greater, so the purchase prompt appears; buy_cnt 4 with
            // totalTimes 3 shows the tip.
            if (timeParam.buy_cnt > timeParam.totalTimes)
            {
                MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePveOverTimes), EMsgBoxType.eTips);
            } 
            else
            {
                // Text 70186 is formatted with costMn and offered with OK and Cancel; OK runs
                // timeParam.cb and Cancel gets null, so it runs nothing.
                MessageBox.Show(MLangMgr.Inst().GetTextById(70186, timeParam.costMn.ToString()), EMsgBoxType.eOkAndCancelBtn,
                    timeParam.cb, null);
            }
        }

        private void ON_MAP_PVP_NO_PVP_COUNT(ErrorCodeParam param)
        {
            // The cast runs before either branch, so lastErrorParam must be an ErrorCodeOverTime
            // or null; only the true branch reads timeParam.cb, which needs a non-null value
            // there.
            ErrorCodeOverTime timeParam = (ErrorCodeOverTime)this.GetLastErrorCodeParam();
            string buyHint = string.Empty;
            // GetBuyPvpTimeMes fills buyHint and returns a bool; on true the hint is offered with
            // OK running timeParam.cb, on false the same hint is shown as a tip with no callback.
            if (Formula_cs.GetBuyPvpTimeMes(ref buyHint))
            {
                MessageBox.Show(buyHint, EMsgBoxType.eOkAndCancelBtn,
                timeParam.cb, null);
            }
            else
            {
                MessageBox.Show(buyHint, EMsgBoxType.eTips);
            }
            
        }

        private void ON_MAP_PVE_NOT_ENOUGH_ENERGY(ErrorCodeParam param)
        {
            UICommonUtil.OnBuyPower();
        }

        private void ON_MAP_PVP_BLOCK_STAGE(ErrorCodeParam param)
        {
        }

        private void ON_MAP_PVP_STAGE_BELONG_TO_SELF(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePvpStageBelongToSelf), EMsgBoxType.eTips);
        }

        private void ON_MAP_PVP_UNDER_PROTECT(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePvpUnderProtect), EMsgBoxType.eTips);
        }

        private void ON_MAP_PVP_BUY_TIMES_UP(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eMAP_PVP_BUY_TIMES_UP), EMsgBoxType.eTips);
        }

        private void ON_MAP_PVP_BUY_TIMES_NO_DIAMOND(ErrorCodeParam param)
        {
            // The diamond-shortage handlers share this shape: eBuyNoDiamond text in an OK/Cancel
            // box, where OK runs OnNotEnoughGemYes to dispatch "openshop" and Cancel runs the
            // empty OnNotEnoughGemNo.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
                this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_MAP_PVP_GATHER_RESOURCE_NOT_SELF(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePvpGatherResourceNotSele), EMsgBoxType.eTips);
        }

        private void ON_MAP_PVP_REFRESH_NOT_ENOUGH_GOLD(ErrorCodeParam param)
        {
            // Gold shortages here and in the card, equipment and shop handlers all defer to
            // UICommonUtil.OnBuyGoldByMode instead of showing a text.
            UICommonUtil.OnBuyGoldByMode();
        }

        private void ON_MAP_PVP_REFRESH_NOT_ENOUGH_DIAMOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
               this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_MAP_PVP_REFRESH_REFRESH_TIME_LIMIT(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePvpRefreshTimeLimit), EMsgBoxType.eTips);
        }

        private void ON_GACHA_FREE_NOT_ENOUGH_CHANCE(ErrorCodeParam param)
        {
            // eFreeNotEnoughChance is also shown for FRIEND_ENERGY_SEND_COUNT_LIMIT,
            // FRIEND_ENERGY_NO_MORE_RECEIVE and ARENA_SHOP_REFRESH_TIMES_UP, so editing it changes
            // all four messages.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eFreeNotEnoughChance), EMsgBoxType.eTips);
        }

        private void ON_GACHA_PAID_NOT_ENOUGH_DIAMOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
                this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_GACHA_HIGH_PAID_NOT_ENOUGH_DIAMOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
                this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_GACHA_HIGH_PAID_NOT_ENOUGH_DIAMONDMAINTAIN(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
                this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_GACHA_CREDIT_NOT_ENOUGH_CREDIT(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNotEnoughCreditForGacha), EMsgBoxType.eTips);
        }

        private void ON_CHARGE_IOS_FAILED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eUnknowError), EMsgBoxType.eTips);
        }

        private void ON_CARD_UPGRADE_LEVEL_NOT_MATCH(ErrorCodeParam param)
        {
        }
        private void ON_CARD_UPGRADE_NOT_ENOUGH_GOLD(ErrorCodeParam param)
        {
            UICommonUtil.OnBuyGoldByMode();
        }

        private void ON_CARD_UPGRADE_CARD_UNEXIST(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eCardUpgradeCardUnexist), EMsgBoxType.eTips);
        }

        private void ON_CARD_UPGRADE_LEVEL_LIMIT_REACH(ErrorCodeParam param)
        {
            // Shows the ePlayerLevelMax text for a card upgrade that has hit its level limit.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerLevelMax), EMsgBoxType.eTips);
        }

        private void ON_CARD_PROMOTION_NOT_ENOUGH_GOLD(ErrorCodeParam param)
        {
            UICommonUtil.OnBuyGoldByMode();
        }

        private void ON_CARD_PROMOTION_NOT_ENOUGH_RUNE(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNotEnoughRune), EMsgBoxType.eTips);
        }

        private void ON_CARD_PROMOTION_LEVEL_LIMIT_REACH(ErrorCodeParam param)
        {
            // eLevelLimited is shared with ON_ARENA_RANK_LEVEL_LIMITED.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eLevelLimited), EMsgBoxType.eTips);
        }

        private void ON_CARD_PROMOTION_TOP_QUALITY(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eCardQualityMax), EMsgBoxType.eTips);
        }

        private void ON_CARD_UNITE_OWNED_CARD(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eCardUniteOwned), EMsgBoxType.eTips);
        }

        private void ON_CARD_UNITE_NOT_ENOUGH_GOLD(ErrorCodeParam param)
        {
            UICommonUtil.OnBuyGoldByMode();
        }

        private void ON_CARD_RAISE_ARMY_NOT_ENOUGH_ARMY(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNotEnoughSoldierCardForAddSouldier), EMsgBoxType.eTips);
        }
        private void ON_CARD_RAISE_ARMY_NOT_ENOUGH_GOLD(ErrorCodeParam param)
        {
            UICommonUtil.OnBuyGoldByMode();
        }

        private void ON_CARD_RAISE_ARMY_QUALITY_LIMIT_OVER(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eSoldierCountMaxThisQuality), EMsgBoxType.eTips);
        }

        private void ON_CARD_GROW_STAR_LIMIT_REACH(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eGrowStarLimitReach), EMsgBoxType.eTips);
        }

        private void ON_CARD_GROW_STAR_NOT_ENOUGH_SOUL(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNotEnoughSoul), EMsgBoxType.eTips);
        }

        private void ON_CARD_GROW_STAR_NOT_ENOUGH_GOLD(ErrorCodeParam param)
        {
            UICommonUtil.OnBuyGoldByMode();
        }

        private void ON_CARD_EXCHANGE_IN_FORM_CARD_USED(ErrorCodeParam param)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(70231), EMsgBoxType.eTips);
        }

        private void ON_FRIEND_PLAYER_NOT_EXISTS(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists), EMsgBoxType.eTips);
        }

        private void ON_FRIEND_PARAMETER_MISSING(ErrorCodeParam param)
        {
        }

        private void ON_FRIEND_CARD_NOT_EXISTS(ErrorCodeParam param)
        {
            // Reuses the eCardUpgradeCardUnexist text for a missing friend card.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eCardUpgradeCardUnexist), EMsgBoxType.eTips);
        }

        private void ON_FRIEND_PERMISSION_DENIED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePermissionDenied), EMsgBoxType.eTips);
        }

        private void ON_FRIEND_ALREADY_BE_FRIENDS(ErrorCodeParam param)
        {
            // eFriendAlreadyBeFriends is also shown by ON_FRIEND_HAD_ADDED.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eFriendAlreadyBeFriends), EMsgBoxType.eTips);
        }

        private void ON_FRIEND_ALREADY_APPLIED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eAlreadyApplied), EMsgBoxType.eTips);
        }

        private void ON_FRIEND_ENERGY_SEND_COUNT_LIMIT(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eFreeNotEnoughChance), EMsgBoxType.eTips);
        }

        private void ON_FRIEND_ENERGY_ALREADY_SENT(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eEnergyAlreadySent), EMsgBoxType.eTips);
        }

        private void ON_FRIEND_CANNOT_ADD_SELF(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eCannotAddSelf), EMsgBoxType.eTips);
        }

        private void ON_FRIEND_ENERGY_NO_MORE_RECEIVE(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eFreeNotEnoughChance), EMsgBoxType.eTips);
        }

        private void ON_FRIEND_ENERGY_RECEIVE_LIMITED(ErrorCodeParam param)
        {
        }

        private void ON_FRIEND_HAD_ADDED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eFriendAlreadyBeFriends), EMsgBoxType.eTips);
        }

        private void ON_MAIL_ALREADY_GOT(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eMailAlreadyGot), EMsgBoxType.eTips);
        }

        private void On_HOME_PLAYER_SELF_STATUS_INVALID(ErrorCodeParam param)
        {
            // Shown in an eOkBtn box, like the maintenance and multi-login messages, rather than
            // as a tip.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerSelfStatusInvalid), EMsgBoxType.eOkBtn);
        }

        private void ON_HOME_SIGN_MONTHLY_NOT_OPEN(ErrorCodeParam param)
        {
            // Neither monthly-sign code shows a message; each only calls
            // UIUtil.BlockScreenForWaiting with false.
            UIUtil.BlockScreenForWaiting(false);
        }

        private void ON_HOME_SIGN_MONTHLY_SIGNED(ErrorCodeParam param)
        {
            UIUtil.BlockScreenForWaiting(false);
        }

        private void ON_HOME_SHOP_GOLD_NOT_ENOUGH_DIAMOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
              this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_HOME_SHOP_GOLD_NO_CHANCE(ErrorCodeParam param)
        {
            // Shares the eMAP_PVP_BUY_TIMES_UP text with ON_MAP_PVP_BUY_TIMES_UP.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eMAP_PVP_BUY_TIMES_UP), EMsgBoxType.eTips);
        }

        private void ON_HOME_SHOP_ENERGY_NO_CHANGE(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eMAP_PVP_BUY_TIMES_UP), EMsgBoxType.eTips);
        }

        private void ON_HOME_SHOP_ENERGY_NOT_ENOUGH_DIAMOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
              this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_HOME_DAILY_REWARD_HAVE_GOT(ErrorCodeParam param)
        {
            // Uses the eSignMonthlySigned text for a daily reward that has already been taken.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eSignMonthlySigned), EMsgBoxType.eTips);
        }

        private void ON_HOME_DAILY_REWARD_CANT_GET(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eRewardCantGet), EMsgBoxType.eTips);
        }

        private void ON_HOME_DAILY_REWARD_LEVEL_LIMIT(ErrorCodeParam param)
        {
            // eQuestLevelLimit covers this handler and ON_HOME_QUEST_LEVEL_LIMIT; likewise
            // eRewardCantGet is shared by ON_HOME_DAILY_REWARD_CANT_GET and
            // ON_HOME_QUEST_OBJECT_NOT_REACH.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eQuestLevelLimit), EMsgBoxType.eTips);
        }

        private void ON_HOME_QUEST_LEVEL_LIMIT(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eQuestLevelLimit), EMsgBoxType.eTips);
        }

        private void ON_HOME_QUEST_OBJECT_NOT_REACH(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eRewardCantGet), EMsgBoxType.eTips);
        }

        private void ON_EQPT_UPGRADE_NOT_ENOUGH_GOLD(ErrorCodeParam param)
        {
            UICommonUtil.OnBuyGoldByMode();
        }

        private void ON_EQPT_UPGRADE_LEVEL_LIMITED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eEquipmentUpLeve), EMsgBoxType.eTips);
        }

        private void ON_EQPT_PACKAGE_SIZE_LIMIT(ErrorCodeParam param)
        {
        }

        private void ON_EQPT_SELL_USED_BY_CARD(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eSellUsedByCard), EMsgBoxType.eTips);
        }

        private void ON_EQPT_SELL_1KEY_NO_AVAILABLE_CARD(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eSellKtyNotAvailableCard), EMsgBoxType.eTips);
        }

        private void ON_EQPT_EXTEND_PACKAGE_NOT_ENOUGH_DIAMOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
              this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }


        private void ON_ACTIVATION_CODE_TYPE_ERR(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eCodeTypeErr), EMsgBoxType.eTips);
        }

        private void On_ACTIVATION_CODE_INVALID(ErrorCodeParam param)
        {
            // Shows the same eCodeTypeErr text as ON_ACTIVATION_CODE_TYPE_ERR.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eCodeTypeErr), EMsgBoxType.eTips);
        }

        private void ON_ACTIVATION_CODE_TIMES_LIMIT(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eCodeTimesLimit), EMsgBoxType.eTips);
        }

        private void ON_ACTIVATION_CODE_USED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eCOdeUsed), EMsgBoxType.eTips);
        }

        private void ON_ARENA_RANK_ATTACKER_IN_PROTECTED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eRankAttackInProtected), EMsgBoxType.eTips);
        }

        private void ON_ARENA_RANK_DEFENDER_IN_PROTECTED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eDefenderInProtectedAndDouble), EMsgBoxType.eTips);
        }

        private void ON_ARENA_RANK_LEVEL_LIMITED(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eLevelLimited), EMsgBoxType.eTips);
        }

        private void ON_ARENA_RANK_NIL_TARGET(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eRankNilTarget), EMsgBoxType.eTips);
        }

        /// <summary>
        /// The five arena codes for fight-not-exists, target-unmatch, fight-time-out,
        /// attack-cooling and reset-no-cooling map to empty handlers, so they pass through Process
        /// without a dialog.
        /// </summary>
        private void ON_ARENA_RANK_FIGHT_NOT_EXISTS(ErrorCodeParam param)
        {
        }

        private void ON_ARENA_RANK_TARGET_UNMATCH(ErrorCodeParam param)
        {
        }

        private void ON_ARENA_RANK_FIGHT_TIME_OUT(ErrorCodeParam param)
        {
        }

        private void ON_ARENA_RANK_RANK_BEYOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eRankBeyond), EMsgBoxType.eTips);
        }

        private void ON_ARENA_RANK_ATTACK_COOLING(ErrorCodeParam param)
        {
        }

        private void ON_ARENA_RANK_RESET_FIGHT_TIME_NO_COOLING(ErrorCodeParam param)
        {
        }

        private void ON_ARENA_RANK_SHOP_REFRESH_NO_DIAMOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
              this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_ARENA_RANK_SHOP_BUY_NO_DIAMOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
              this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_ARENA_RANK_RESET_FIGHT_TIMES_NO_DIAMOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
              this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_ARENA_RANK_BUY_FIGHT_TIMES_NO_DIAMOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
              this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_ARENA_SHOP_REFRESH_TIMES_UP(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eFreeNotEnoughChance), EMsgBoxType.eTips);
        }

        private void ON_ARENA_SHOP_REFRESH_NO_COST(ErrorCodeParam param)
        {
            // ARENA_SHOP_REFRESH_NO_COST, ARENA_SHOP_BUY_NO_COST and SHOP_BUY_NO_ARENA_COIN all
            // show eShopBuyNoArenaCoin.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eShopBuyNoArenaCoin), EMsgBoxType.eTips);
        }

        private void ON_ARENA_SHOP_BUY_NO_COST(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eShopBuyNoArenaCoin), EMsgBoxType.eTips);
        }

        private void ON_ARENA_SHOP_BOUGHT(ErrorCodeParam param)
        {
        }

        private void ON_SHOP_BUY_NO_DIAMOND(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn,
              this.OnNotEnoughGemYes, this.OnNotEnoughGemNo);
        }

        private void ON_SHOP_BUY_NO_GOLD(ErrorCodeParam param)
        {
            UICommonUtil.OnBuyGoldByMode();
        }

        private void ON_SHOP_BUY_NO_ARENA_COIN(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eShopBuyNoArenaCoin), EMsgBoxType.eTips);
        }

        private void ON_SHOP_BUY_NO_TOWER_POINT(ErrorCodeParam param)
        {
        }

        private void ON_ERROR_UNKNOW(ErrorCodeParam param)
        {
            // Shares the eRankNilTarget text with ON_ARENA_RANK_NIL_TARGET and
            // ON_ACCOUNT_LOGIN_REQUIRED, so editing that entry changes all three messages.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eRankNilTarget), EMsgBoxType.eTips);
        }
        private void ON_UP_DATA_IS_ERROR(ErrorCodeParam param)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eQuestLevelLimit), EMsgBoxType.eTips);
			MessageBox.Show("UP_DATA_ADDVER_IS_NULL", EMsgBoxType.eTips);
        }

        private void ON_ADVISE_TOO_LONG(ErrorCodeParam param)
        {
        }

        public void OnNotEnoughGemYes()
        {
            // OK callback for every eBuyNoDiamond prompt in this class: it dispatches "openshop"
            // with a boxed 0 through EventSystem, so the listeners for that event decide what
            // opens.
            EventSystem.Instance().DispatchEvent("openshop", (object)0);
        }

        // 取消事件接口
        public void OnNotEnoughGemNo()
        {

        }
    }
}
