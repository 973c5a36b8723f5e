/*
 * Defines one request class per client-to-server call; each packs its own fields into a SimpleJson
 * JsonObject for sending. Each constructor hands a fixed route string to the CTSObject base.
 * SocketClientImplWithPomelo sends to that route and files the reply callback under it.
 * SerializeObject reads the private fields that the matching properties set, so a caller sets the
 * properties first and serializes last. Int32 fields are always written, and 0 is written if never
 * set. String fields are either always written or written only when non-empty, depending on the
 * class.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
//以下代码为自动生成代码
namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Cts:acceptAllEnergy
    /// </summary>
    public class CTSacceptAllEnergy:CTSObject
    {
        /// <summary>
        /// The route goes to the CTSObject base and is the only thing the server receives that
        /// identifies this action. SocketClientImplWithPomelo keys pending callbacks by route, so
        /// only one request of this class can await a reply at a time.
        /// </summary>
        public CTSacceptAllEnergy():base("backend.friendHandler.acceptAllEnergy") { }
        public override JsonObject SerializeObject()
        {
            // The call takes no arguments, so the body is an empty JSON object.
            JsonObject jo = new JsonObject();
            return jo;
        }
    }
    /// <summary>
    /// Cts:acceptEnergyAndGiveBack
    /// </summary>
    public class CTSacceptEnergyAndGiveBack:CTSObject
    {
        public CTSacceptEnergyAndGiveBack():base("backend.friendHandler.acceptEnergyAndGiveBack") { }
        /// <summary>
        /// The caller sets this through PlayerId. SerializeObject adds it whether or not it was
        /// set.
        /// </summary>
        private String playerId;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("playerId",playerId);
            return jo;
        }
        public String PlayerId
        {
            set { playerId = value;}
            get {return playerId;}
        }
    }
    /// <summary>
    /// Cts:acceptFriendRequest
    /// </summary>
    public class CTSacceptFriendRequest:CTSObject
    {
        /// <summary>
        /// Same payload shape as CTSacceptEnergyAndGiveBack: only the route differs, so the server
        /// tells the two apart by route alone.
        /// </summary>
        public CTSacceptFriendRequest():base("backend.friendHandler.acceptFriendRequest") { }
        private String playerId;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("playerId",playerId);
            return jo;
        }
        public String PlayerId
        {
            set { playerId = value;}
            get {return playerId;}
        }
    }
    /// <summary>
    /// Cts:account
    /// </summary>
    public class CTSaccount:CTSObject
    {
        /// <summary>
        /// The route sits under the connector rather than the backend prefix, like the other
        /// registration and login calls here.
        /// </summary>
        public CTSaccount():base("connector.registerHandler.account") { }
        private String uuid;
        private String os;
        private String platform;
        private String account;
        private String password;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // All five keys are added unconditionally, with no empty-string filtering. An unset
            // field still appears under its key.
            jo.Add("uuid",uuid);
            jo.Add("os",os);
            jo.Add("platform",platform);
            jo.Add("account",account);
            jo.Add("password",password);
            return jo;
        }
        public String Uuid
        {
            set { uuid = value;}
            get {return uuid;}
        }
        public String Os
        {
            set { os = value;}
            get {return os;}
        }
        public String Platform
        {
            set { platform = value;}
            get {return platform;}
        }
        public String Account
        {
            set { account = value;}
            get {return account;}
        }
        public String Password
        {
            set { password = value;}
            get {return password;}
        }
    }
    /// <summary>
    /// Cts:activityStageEnd
    /// </summary>
    public class CTSactivityStageEnd:CTSObject
    {
        public CTSactivityStageEnd():base("backend.mapHandler.activityStageEnd") { }
        /// <summary>
        /// Both ints default to 0, so a request built without setting them still carries stageID 0
        /// and stars 0.
        /// </summary>
        private Int32 stageID;
        private Int32 stars;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // For example, StageID = 3 and Stars = 2 serialize to {"stageID":3,"stars":2}.
            jo.Add("stageID",stageID);
            jo.Add("stars",stars);
            return jo;
        }
        public Int32 StageID
        {
            set { stageID = value;}
            get {return stageID;}
        }
        public Int32 Stars
        {
            set { stars = value;}
            get {return stars;}
        }
    }
    /// <summary>
    /// Cts:activityStageStart
    /// </summary>
    public class CTSactivityStageStart:CTSObject
    {
        public CTSactivityStageStart():base("backend.mapHandler.activityStageStart") { }
        private Int32 stageID;
        /// <summary>
        /// This is the only optional field of this request. It is left out of the payload when null
        /// or empty.
        /// </summary>
        private String reinforceID;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("stageID",stageID);
            // For example, StageID = 5 with ReinforceID unset or "" gives {"stageID":5}. With
            // ReinforceID = "r1" it gives {"stageID":5,"reinforceID":"r1"}.
            if(!string.IsNullOrEmpty(reinforceID))
            {
            jo.Add("reinforceID",reinforceID);
            }
            return jo;
        }
        public Int32 StageID
        {
            set { stageID = value;}
            get {return stageID;}
        }
        public String ReinforceID
        {
            set { reinforceID = value;}
            get {return reinforceID;}
        }
    }
    /// <summary>
    /// Cts:apply4Friend
    /// </summary>
    public class CTSapply4Friend:CTSObject
    {
        public CTSapply4Friend():base("backend.friendHandler.apply4Friend") { }
        private String playerId;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("playerId",playerId);
            return jo;
        }
        public String PlayerId
        {
            set { playerId = value;}
            get {return playerId;}
        }
    }
    /// <summary>
    /// Cts:applyNewOrderForSelf
    /// </summary>
    public class CTSapplyNewOrderForSelf:CTSObject
    {
        public CTSapplyNewOrderForSelf():base("backend.orderHandler.applyNewOrderForSelf") { }
        /// <summary>
        /// pf and shopID are optional and are omitted when null or empty. amount is always sent.
        /// </summary>
        private String pf;
        private Int32 amount;
        private String shopID;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // For example, Amount = 10, Pf = null and ShopID = "s1" serialize to
            // {"amount":10,"shopID":"s1"}. Keys are added in field order, skipping the empty ones.
            if(!string.IsNullOrEmpty(pf))
            {
            jo.Add("pf",pf);
            }
            jo.Add("amount",amount);
            if(!string.IsNullOrEmpty(shopID))
            {
            jo.Add("shopID",shopID);
            }
            return jo;
        }
        public String Pf
        {
            set { pf = value;}
            get {return pf;}
        }
        public Int32 Amount
        {
            set { amount = value;}
            get {return amount;}
        }
        public String ShopID
        {
            set { shopID = value;}
            get {return shopID;}
        }
    }
    /// <summary>
    /// Cts:arenaEnd
    /// </summary>
    public class CTSarenaEnd:CTSObject
    {
        public CTSarenaEnd():base("backend.arenaHandler.arenaEnd") { }
        private String targetID;
        private Int32 result;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // targetID is added even when null. result is a plain int, sent as set or as 0.
            jo.Add("targetID",targetID);
            jo.Add("result",result);
            return jo;
        }
        public String TargetID
        {
            set { targetID = value;}
            get {return targetID;}
        }
        public Int32 Result
        {
            set { result = value;}
            get {return result;}
        }
    }
    /// <summary>
    /// Cts:arenaStart
    /// </summary>
    public class CTSarenaStart:CTSObject
    {
        public CTSarenaStart():base("backend.arenaHandler.arenaStart") { }
        private String targetID;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("targetID",targetID);
            return jo;
        }
        public String TargetID
        {
            set { targetID = value;}
            get {return targetID;}
        }
    }
    /// <summary>
    /// Cts:arrangeForm
    /// </summary>
    public class CTSarrangeForm:CTSObject
    {
        public CTSarrangeForm():base("backend.cardHandler.arrangeForm") { }
        private Int32 form_id;
        /// <summary>
        /// Starts as an empty list rather than null, so a fresh request serializes "form" as an
        /// empty array.
        /// </summary>
        private List<playerForm> form = new List<playerForm>();
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("form_id",form_id);
            // Setting Form to null drops the "form" key entirely, while an empty list still sends
            // "form": []. The server therefore sees two different shapes.
            if (form != null)
            {
            List<object> form_lst = new List<object>();
            // Each element's toJsonObject result becomes one array entry, in list order. A null
            // element in the list makes this loop throw.
            foreach(playerForm child in form)
            {
            form_lst.Add(child.toJsonObject());
            }
            jo.Add("form",form_lst);
            }
            return jo;
        }
        public Int32 Form_id
        {
            set { form_id = value;}
            get {return form_id;}
        }
        public List<playerForm> Form
        {
            // The setter stores the caller's list reference. Later changes to that list before
            // SerializeObject is called show up in the payload.
            set { form = value;}
            get {return form;}
        }
    }
    /// <summary>
    /// Cts:arrangeGloryForm
    /// </summary>
    public class CTSarrangeGloryForm:CTSObject
    {
        /// <summary>
        /// Identical to CTSarrangeForm in fields and serialization; only the route under the glory
        /// handler differs.
        /// </summary>
        public CTSarrangeGloryForm():base("backend.gloryHandler.arrangeGloryForm") { }
        private Int32 form_id;
        private List<playerForm> form = new List<playerForm>();
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("form_id",form_id);
            if (form != null)
            {
            List<object> form_lst = new List<object>();
            foreach(playerForm child in form)
            {
            form_lst.Add(child.toJsonObject());
            }
            jo.Add("form",form_lst);
            }
            return jo;
        }
        public Int32 Form_id
        {
            set { form_id = value;}
            get {return form_id;}
        }
        public List<playerForm> Form
        {
            set { form = value;}
            get {return form;}
        }
    }
    /// <summary>
    /// Cts:bindAccount
    /// </summary>
    public class CTSbindAccount:CTSObject
    {
        public CTSbindAccount():base("connector.registerHandler.bindAccount") { }
        private String userid;
        private String token;
        private String account;
        private String password;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // All four strings are added whether set or not. userid and token are expected
            // alongside the new account and password.
            jo.Add("userid",userid);
            jo.Add("token",token);
            jo.Add("account",account);
            jo.Add("password",password);
            return jo;
        }
        public String Userid
        {
            set { userid = value;}
            get {return userid;}
        }
        public String Token
        {
            set { token = value;}
            get {return token;}
        }
        public String Account
        {
            set { account = value;}
            get {return account;}
        }
        public String Password
        {
            set { password = value;}
            get {return password;}
        }
    }
    /// <summary>
    /// Cts:buyArenaTimes
    /// </summary>
    public class CTSbuyArenaTimes:CTSObject
    {
        public CTSbuyArenaTimes():base("backend.arenaHandler.buyArenaTimes") { }
        /// <summary>
        /// Empty payload: the route alone requests the purchase.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            return jo;
        }
    }
    /// <summary>
    /// Cts:buyEnergy
    /// </summary>
    public class CTSbuyEnergy:CTSObject
    {
        public CTSbuyEnergy():base("backend.homeHandler.buyEnergy") { }
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            return jo;
        }
    }
    /// <summary>
    /// Cts:buyGold
    /// </summary>
    public class CTSbuyGold:CTSObject
    {
        public CTSbuyGold():base("backend.homeHandler.buyGold") { }
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            return jo;
        }
    }
    /// <summary>
    /// Cts:buyItem
    /// </summary>
    public class CTSbuyItem:CTSObject
    {
        public CTSbuyItem():base("backend.shopHandler.buyItem") { }
        /// <summary>
        /// Three independent ints, each defaulting to 0 when not set.
        /// </summary>
        private Int32 type;
        private Int32 pos;
        private Int32 num;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // For example, setting only Type = 2 yields {"type":2,"pos":0,"num":0}, because unset
            // ints are still written.
            jo.Add("type",type);
            jo.Add("pos",pos);
            jo.Add("num",num);
            return jo;
        }
        public Int32 Type
        {
            set { type = value;}
            get {return type;}
        }
        public Int32 Pos
        {
            set { pos = value;}
            get {return pos;}
        }
        public Int32 Num
        {
            set { num = value;}
            get {return num;}
        }
    }
    /// <summary>
    /// Cts:buyPvpTimes
    /// </summary>
    public class CTSbuyPvpTimes:CTSObject
    {
        /// <summary>
        /// Route uses the map handler, unlike the arena purchase above.
        /// </summary>
        public CTSbuyPvpTimes():base("backend.mapHandler.buyPvpTimes") { }
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            return jo;
        }
    }
    /// <summary>
    /// Cts:buyShopItem
    /// </summary>
    public class CTSbuyShopItem:CTSObject
    {
        /// <summary>
        /// Unlike CTSbuyItem there is no type field: only pos and num are sent, to the arena
        /// handler.
        /// </summary>
        public CTSbuyShopItem():base("backend.arenaHandler.buyShopItem") { }
        private Int32 pos;
        private Int32 num;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("pos",pos);
            jo.Add("num",num);
            return jo;
        }
        public Int32 Pos
        {
            set { pos = value;}
            get {return pos;}
        }
        public Int32 Num
        {
            set { num = value;}
            get {return num;}
        }
    }
    /// <summary>
    /// Cts:changeEqpt
    /// </summary>
    public class CTSchangeEqpt:CTSObject
    {
        public CTSchangeEqpt():base("backend.equipmentHandler.changeEqpt") { }
        private Int32 eqpt_id;
        private Int32 card_id;
        private Int32 pos;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // Three ints are always sent together. An unset one goes out as 0.
            jo.Add("eqpt_id",eqpt_id);
            jo.Add("card_id",card_id);
            jo.Add("pos",pos);
            return jo;
        }
        public Int32 Eqpt_id
        {
            set { eqpt_id = value;}
            get {return eqpt_id;}
        }
        public Int32 Card_id
        {
            set { card_id = value;}
            get {return card_id;}
        }
        public Int32 Pos
        {
            set { pos = value;}
            get {return pos;}
        }
    }
    /// <summary>
    /// Cts:checkVer
    /// </summary>
    public class CTScheckVer:CTSObject
    {
        /// <summary>
        /// Sent through the connector init handler, with two required and two optional strings.
        /// </summary>
        public CTScheckVer():base("connector.initHandler.checkVer") { }
        private String os;
        private String platform;
        private String resourceVer;
        private String appVer;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // os and platform are always included, even when null.
            jo.Add("os",os);
            jo.Add("platform",platform);
            // resourceVer and appVer are each skipped when null or empty. Setting only AppVer =
            // "1" gives {"os":..,"platform":..,"appVer":"1"}.
            if(!string.IsNullOrEmpty(resourceVer))
            {
            jo.Add("resourceVer",resourceVer);
            }
            if(!string.IsNullOrEmpty(appVer))
            {
            jo.Add("appVer",appVer);
            }
            return jo;
        }
        public String Os
        {
            set { os = value;}
            get {return os;}
        }
        public String Platform
        {
            set { platform = value;}
            get {return platform;}
        }
        public String ResourceVer
        {
            set { resourceVer = value;}
            get {return resourceVer;}
        }
        public String AppVer
        {
            set { appVer = value;}
            get {return appVer;}
        }
    }
    /// <summary>
    /// Cts:combineEqptChip
    /// </summary>
    public class CTScombineEqptChip:CTSObject
    {
        public CTScombineEqptChip():base("backend.equipmentHandler.combineEqptChip") { }
        private Int32 eqptChipID;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // A single int payload; 0 is sent if EqptChipID was never assigned.
            jo.Add("eqptChipID",eqptChipID);
            return jo;
        }
        public Int32 EqptChipID
        {
            set { eqptChipID = value;}
            get {return eqptChipID;}
        }
    }
    /// <summary>
    /// Cts:combineTreasureChip
    /// </summary>
    public class CTScombineTreasureChip:CTSObject
    {
        public CTScombineTreasureChip():base("backend.equipmentHandler.combineTreasureChip") { }
        private Int32 treasureID;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("treasureID",treasureID);
            return jo;
        }
        public Int32 TreasureID
        {
            set { treasureID = value;}
            get {return treasureID;}
        }
    }
    /// <summary>
    /// Cts:deleteFriend
    /// </summary>
    public class CTSdeleteFriend:CTSObject
    {
        public CTSdeleteFriend():base("backend.friendHandler.deleteFriend") { }
        private String playerId;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("playerId",playerId);
            return jo;
        }
        public String PlayerId
        {
            set { playerId = value;}
            get {return playerId;}
        }
    }
    /// <summary>
    /// Cts:entry
    /// </summary>
    public class CTSentry:CTSObject
    {
        /// <summary>
        /// Route under the connector login handler, carrying only a numeric server id.
        /// </summary>
        public CTSentry():base("connector.loginHandler.entry") { }
        private Int32 serverid;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // serverid defaults to 0 when unset, and 0 is sent as a real value.
            jo.Add("serverid",serverid);
            return jo;
        }
        public Int32 Serverid
        {
            set { serverid = value;}
            get {return serverid;}
        }
    }
    /// <summary>
    /// Cts:equip1Key
    /// </summary>
    public class CTSequip1Key:CTSObject
    {
        public CTSequip1Key():base("backend.equipmentHandler.equip1Key") { }
        private Int32 card_id;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // Only the card id is sent; the route names the action.
            jo.Add("card_id",card_id);
            return jo;
        }
        public Int32 Card_id
        {
            set { card_id = value;}
            get {return card_id;}
        }
    }
    /// <summary>
    /// Cts:evolution
    /// </summary>
    public class CTSevolution:CTSObject
    {
        public CTSevolution():base("backend.cardHandler.evolution") { }
        private Int32 target_id;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // target_id is sent as an int, defaulting to 0.
            jo.Add("target_id",target_id);
            return jo;
        }
        public Int32 Target_id
        {
            set { target_id = value;}
            get {return target_id;}
        }
    }
    /// <summary>
    /// Cts:exchangeCardInForm
    /// </summary>
    public class CTSexchangeCardInForm:CTSObject
    {
        public CTSexchangeCardInForm():base("backend.cardHandler.exchangeCardInForm") { }
        private Int32 formPos;
        private Int32 cardIndex;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // Both ints are always sent, formPos first then cardIndex.
            jo.Add("formPos",formPos);
            jo.Add("cardIndex",cardIndex);
            return jo;
        }
        public Int32 FormPos
        {
            set { formPos = value;}
            get {return formPos;}
        }
        public Int32 CardIndex
        {
            set { cardIndex = value;}
            get {return cardIndex;}
        }
    }
    /// <summary>
    /// Cts:extendEqptPackage
    /// </summary>
    public class CTSextendEqptPackage:CTSObject
    {
        public CTSextendEqptPackage():base("backend.equipmentHandler.extendEqptPackage") { }
        public override JsonObject SerializeObject()
        {
            // Empty payload: the route alone carries the request.
            JsonObject jo = new JsonObject();
            return jo;
        }
    }
    /// <summary>
    /// Cts:extendPackage
    /// </summary>
    public class CTSextendPackage:CTSObject
    {
        public CTSextendPackage():base("backend.equipmentHandler.extendPackage") { }
        private Int32 packageType;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // packageType is the only field; unlike CTSextendEqptPackage above, this request
            // carries a value.
            jo.Add("packageType",packageType);
            return jo;
        }
        public Int32 PackageType
        {
            set { packageType = value;}
            get {return packageType;}
        }
    }
    /// <summary>
    /// Cts:featureOpen
    /// </summary>
    public class CTSfeatureOpen:CTSObject
    {
        public CTSfeatureOpen():base("backend.homeHandler.featureOpen") { }
        private Int32 id;
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // A single int under key "id", sent as 0 if unset.
            jo.Add("id",id);
            return jo;
        }
        public Int32 Id
        {
            set { id = value;}
            get {return id;}
        }
    }
}
