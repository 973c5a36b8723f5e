/*
 * Defines the JSON records and server responses the client exchanges over the network, built on
 * SimpleJson JsonObject trees. The lower-case record types write themselves with toJsonObject, and
 * each has a static Parse that creates a fresh instance and reads keys in declaration order with
 * Convert.ToInt32 or as-string casts. On any exception, Parse logs it and returns the instance as
 * filled so far. Nested values are handled by the child type's own Parse, so a response such as
 * STCbuyEnergy hands its "shop" object to shopStatus.Parse. Each STC class first reads "code" into
 * the field inherited from STCObject, reads its payload only when that equals ErrorCode.OK, and
 * returns the code. Callers then read the payload through read-only properties.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
/// <summary>
/// toJsonObject uses keys identical to the field names, and Parse reads the same keys, so a fully
/// populated instance survives Parse(x.toJsonObject()) unchanged.
/// </summary>
public class rankInfo 
{
	public int rank;
	public string player_id;
	public int show_force;
	public string player_name;
	public int level;
	public int show_card_id;
	public int arg1;

	public rankInfo(){}
	
	public JsonObject toJsonObject()
	{
		var jo = new JsonObject ();
		jo.Add ("rank", rank);
		jo.Add ("player_id", player_id);
		jo.Add ("show_force", show_force);
		jo.Add ("player_name", player_name);
		jo.Add ("level", level);
		jo.Add ("show_card_id", show_card_id);
		jo.Add ("arg1", arg1);
		return jo;
	}
	
	/// <summary>
	/// The first six keys are required. A missing one makes the indexer throw KeyNotFoundException,
	/// which is caught, leaving that field and every later one at its default. For example, with
	/// "level" absent, rank, player_id, show_force and player_name are set while level,
	/// show_card_id and arg1 stay 0. The object is returned either way, so a caller cannot tell a
	/// partial parse from a complete one.
	/// </summary>
	public static rankInfo Parse(JsonObject jo)
	{
		rankInfo info = new rankInfo();
		try{
			// Convert.ToInt32 takes the boxed JSON number. A null value gives 0, a fractional
			// value rounds to the nearest even integer (2.5 becomes 2), and a value outside int
			// range throws OverflowException.
			info.rank = Convert.ToInt32(jo["rank"]);
			// The as cast yields null instead of throwing when the value is not a string, for
			// example a numeric id.
			info.player_id = jo["player_id"] as string;
			info.show_force = Convert.ToInt32(jo["show_force"]);
			info.player_name = jo["player_name"] as string;
			info.level = Convert.ToInt32(jo["level"]);
			info.show_card_id = Convert.ToInt32(jo["show_card_id"]);

            // arg1 is optional, so its absence leaves the field at 0 rather than raising.
            if (jo.ContainsKey("arg1"))
            {
                info.arg1 = Convert.ToInt32(jo["arg1"]);
            }
		}catch(Exception e){
			// Catching every Exception keeps one bad field from aborting the enclosing message
			// parse; this log line is the only trace.
			Logger.LogError("TOC Parse exception  "+ e.ToString());
		}
		return info;	
	}
}

public class serverStatus 
{
	public int server_id;
	public string server_name;
	public int status;

	public serverStatus(){}
	
	public JsonObject toJsonObject()
	{
		var jo = new JsonObject ();
		jo.Add ("server_id", server_id);
		jo.Add ("server_name", server_name);
		jo.Add ("status", status);
		return jo;
	}
	
	/// <summary>
	/// All three keys are required; a missing server_name still leaves server_id set but status at
	/// 0.
	/// </summary>
	public static serverStatus Parse(JsonObject jo)
	{
		serverStatus info = new serverStatus();
		try{
			info.server_id = Convert.ToInt32(jo["server_id"]);
			info.server_name = jo["server_name"] as string;
			info.status = Convert.ToInt32(jo["status"]);
		}catch(Exception e){
			Logger.LogError("TOC Parse exception  "+ e.ToString());
		}
		return info;	
	}
}

public class shopList 
{
	public int item_id;
	public int item_num;
	public int money_type;
	public int price;
	public int pos;
	public int leftBuy;

	public shopList(){}
	
	public JsonObject toJsonObject()
	{
		var jo = new JsonObject ();
		jo.Add ("item_id", item_id);
		jo.Add ("item_num", item_num);
		jo.Add ("money_type", money_type);
		jo.Add ("price", price);
		jo.Add ("pos", pos);
		jo.Add ("leftBuy", leftBuy);
		return jo;
	}
	
	/// <summary>
	/// Every key is guarded by ContainsKey, so an absent key just leaves 0. Only a value
	/// Convert.ToInt32 rejects, such as a non-numeric string (FormatException), reaches the catch
	/// and stops the remaining fields.
	/// </summary>
	public static shopList Parse(JsonObject jo)
	{
		shopList info = new shopList();
		try{
            if (jo.ContainsKey("item_id"))
            {
                info.item_id = Convert.ToInt32(jo["item_id"]);
            }
            if (jo.ContainsKey("item_num"))
            {
			    info.item_num = Convert.ToInt32(jo["item_num"]);
            }
            if (jo.ContainsKey("money_type"))
            {
			    info.money_type = Convert.ToInt32(jo["money_type"]);
            }
            if (jo.ContainsKey("price"))
            {
			    info.price = Convert.ToInt32(jo["price"]);
            }
            if (jo.ContainsKey("pos"))
            {
			info.pos = Convert.ToInt32(jo["pos"]);
            }
            if (jo.ContainsKey("leftBuy"))
            {
			info.leftBuy = Convert.ToInt32(jo["leftBuy"]);
            }
		}catch(Exception e){
			Logger.LogError("TOC Parse exception  "+ e.ToString());
		}
		return info;	
	}
}

/// <summary>
/// Gold and energy purchase figures, filled by the STCbuyGold and STCbuyEnergy responses below.
/// </summary>
public class shopStatus 
{
	public int gold_price;
	public int gold_quantity;
	public int gold_available;
	public int gold_total;
	public int energy_price;
	public int energy_quantity;
	public int energy_available;
	public int energy_total;

	public shopStatus(){}
	
	public JsonObject toJsonObject()
	{
		var jo = new JsonObject ();
		jo.Add ("gold_price", gold_price);
		jo.Add ("gold_quantity", gold_quantity);
		jo.Add ("gold_available", gold_available);
		jo.Add ("gold_total", gold_total);
		jo.Add ("energy_price", energy_price);
		jo.Add ("energy_quantity", energy_quantity);
		jo.Add ("energy_available", energy_available);
		jo.Add ("energy_total", energy_total);
		return jo;
	}
	
	/// <summary>
	/// Unlike shopList, all eight keys are required. Without energy_price, for example, the four
	/// gold fields are kept and all four energy fields stay 0.
	/// </summary>
	public static shopStatus Parse(JsonObject jo)
	{
		shopStatus info = new shopStatus();
		try{
			info.gold_price = Convert.ToInt32(jo["gold_price"]);
			info.gold_quantity = Convert.ToInt32(jo["gold_quantity"]);
			info.gold_available = Convert.ToInt32(jo["gold_available"]);
			info.gold_total = Convert.ToInt32(jo["gold_total"]);
			info.energy_price = Convert.ToInt32(jo["energy_price"]);
			info.energy_quantity = Convert.ToInt32(jo["energy_quantity"]);
			info.energy_available = Convert.ToInt32(jo["energy_available"]);
			info.energy_total = Convert.ToInt32(jo["energy_total"]);
		}catch(Exception e){
			Logger.LogError("TOC Parse exception  "+ e.ToString());
		}
		return info;	
	}
}

public class soulInfo 
{
	public int card_index;
	public int number;

	public soulInfo(){}
	
	public JsonObject toJsonObject()
	{
		var jo = new JsonObject ();
		jo.Add ("card_index", card_index);
		jo.Add ("number", number);
		return jo;
	}
	
	/// <summary>
	/// Both keys are required; a missing number still leaves card_index set.
	/// </summary>
	public static soulInfo Parse(JsonObject jo)
	{
		soulInfo info = new soulInfo();
		try{
			info.card_index = Convert.ToInt32(jo["card_index"]);
			info.number = Convert.ToInt32(jo["number"]);
		}catch(Exception e){
			Logger.LogError("TOC Parse exception  "+ e.ToString());
		}
		return info;	
	}
}

public class towerFormInfo 
{
	public int formula;
	public List<int> cards = new List<int>();
	public bufInfo suitBuffer;
	public bufInfo forceBuffer;

	public towerFormInfo(){}
	
	/// <summary>
	/// Only formula is a plain number. cards and the two bufInfo values are added as the List and
	/// object references themselves, not through any toJsonObject, so the tree shares them with
	/// this instance.
	/// </summary>
	public JsonObject toJsonObject()
	{
		var jo = new JsonObject ();
		jo.Add ("formula", formula);
		jo.Add ("cards", cards);
		jo.Add ("suitBuffer", suitBuffer);
		jo.Add ("forceBuffer", forceBuffer);
		return jo;
	}
	
	/// <summary>
	/// formula, suitBuffer and forceBuffer are required keys; cards is optional.
	/// </summary>
	public static towerFormInfo Parse(JsonObject jo)
	{
		towerFormInfo info = new towerFormInfo();
		try{
			info.formula = Convert.ToInt32(jo["formula"]);

            if (jo.ContainsKey("cards"))
            {
                // If cards holds anything other than a List<Object>, the cast yields null and the
                // foreach throws; the catch then logs and both buffers stay null.
                var jaTmp = jo["cards"] as List<Object>;
				foreach(object itmp in jaTmp)
				{
					// Each element is converted on its own, so [3, 7] appends 3 then 7. The list
					// is only appended to, which is why Parse always fills a fresh instance.
					info.cards.Add(Convert.ToInt32(itmp));
				
				}
            }
			// When the value is not a JSON object, the as cast hands null to bufInfo.Parse.
			var jaTmp8 = jo["suitBuffer"] as JsonObject;
			info.suitBuffer = bufInfo.Parse(jaTmp8);
			var jaTmp9 = jo["forceBuffer"] as JsonObject;
			info.forceBuffer = bufInfo.Parse(jaTmp9);
		}catch(Exception e){
			Logger.LogError("TOC Parse exception  "+ e.ToString());
		}
		return info;	
	}
}

public class unitMap 
{
	public int id;

	public unitMap(){}
	
	public JsonObject toJsonObject()
	{
		var jo = new JsonObject ();
		jo.Add ("id", id);
		return jo;
	}
	
	/// <summary>
	/// id is optional and stays 0 when the key is absent.
	/// </summary>
	public static unitMap Parse(JsonObject jo)
	{
		unitMap info = new unitMap();
		try{
            if (jo.ContainsKey("id"))
            {
                info.id = Convert.ToInt32(jo["id"]);
            }
		}catch(Exception e){
			Logger.LogError("TOC Parse exception  "+ e.ToString());
		}
		return info;	
	}
}

public class useActivationCode 
{
	public string activationCode;

	public useActivationCode(){}
	
	public JsonObject toJsonObject()
	{
		var jo = new JsonObject ();
		jo.Add ("activationCode", activationCode);
		return jo;
	}
	
	/// <summary>
	/// A missing key is caught and logged, leaving activationCode null. A non-string value gives
	/// null through the as cast without any log.
	/// </summary>
	public static useActivationCode Parse(JsonObject jo)
	{
		useActivationCode info = new useActivationCode();
		try{
			info.activationCode = jo["activationCode"] as string;
		}catch(Exception e){
			Logger.LogError("TOC Parse exception  "+ e.ToString());
		}
		return info;	
	}
}

public class vipChange 
{
	public int gold_total;
	public int energy_total;
	public int arenaBuyCount;
	public int maxFriend;
	public int gloryMaxTime;

	public vipChange(){}
	
	public JsonObject toJsonObject()
	{
		var jo = new JsonObject ();
		jo.Add ("gold_total", gold_total);
		jo.Add ("energy_total", energy_total);
		jo.Add ("arenaBuyCount", arenaBuyCount);
		jo.Add ("maxFriend", maxFriend);
		jo.Add ("gloryMaxTime", gloryMaxTime);
		return jo;
	}
	
	/// <summary>
	/// All five limits are required and read in order; the first failure leaves it and the rest at
	/// 0.
	/// </summary>
	public static vipChange Parse(JsonObject jo)
	{
		vipChange info = new vipChange();
		try{
			info.gold_total = Convert.ToInt32(jo["gold_total"]);
			info.energy_total = Convert.ToInt32(jo["energy_total"]);
			info.arenaBuyCount = Convert.ToInt32(jo["arenaBuyCount"]);
			info.maxFriend = Convert.ToInt32(jo["maxFriend"]);
			info.gloryMaxTime = Convert.ToInt32(jo["gloryMaxTime"]);
		}catch(Exception e){
			Logger.LogError("TOC Parse exception  "+ e.ToString());
		}
		return info;	
	}
}

public class wipeItem 
{
	public int index;
	public List<itemInfo> items = new List<itemInfo>();
	public int reward_gold;
	public int reward_exp;

	public wipeItem(){}
	
	public JsonObject toJsonObject()
	{
		var jo = new JsonObject ();
		jo.Add ("index", index);
		// items goes in as the List<itemInfo> itself, not as converted JsonObjects.
		jo.Add ("items", items);
		jo.Add ("reward_gold", reward_gold);
		jo.Add ("reward_exp", reward_exp);
		return jo;
	}
	
	/// <summary>
	/// index is required; items, reward_gold and reward_exp are optional.
	/// </summary>
	public static wipeItem Parse(JsonObject jo)
	{
		wipeItem info = new wipeItem();
		try{
			info.index = Convert.ToInt32(jo["index"]);
            if (jo.ContainsKey("items"))
            {
                var jaTmp = jo["items"] as List<Object>;
				// The foreach casts each element to JsonObject, so a non-object element throws
				// InvalidCastException. Entries parsed before it stay in items, and both reward
				// fields stay 0.
				foreach(JsonObject jotmp in jaTmp)
				{
					info.items.Add(itemInfo.Parse(jotmp));
				
				}
            }
            if (jo.ContainsKey("reward_gold"))
            {
			    info.reward_gold = Convert.ToInt32(jo["reward_gold"]);
            }
            if (jo.ContainsKey("reward_exp"))
            {
			    info.reward_exp = Convert.ToInt32(jo["reward_exp"]);
            }
		}catch(Exception e){
			Logger.LogError("TOC Parse exception  "+ e.ToString());
		}
		return info;	
	}
}


/// <summary>
/// Carries only the status code; the OK branch is empty, so nothing else is read.
/// </summary>
public class STCacceptAllEnergy : STCObject
{

	public STCacceptAllEnergy():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		// The enum cast accepts any int, so a value with no named ErrorCode member passes through
		// unchanged. If "code" is missing, code keeps whatever value it had before the call.
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
            }
		}catch(KeyNotFoundException ex){
			// This clause must come before the general Exception clause, since C# rejects a
			// specific catch placed after one that already covers it.
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		// Callers branch on this value; payload properties in the richer responses are only filled
		// when it is ErrorCode.OK.
		return code;
	}
}

public class STCacceptEnergyAndGiveBack : STCObject
{

	public STCacceptEnergyAndGiveBack():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
}

public class STCacceptFriendRequest : STCObject
{

	public STCacceptFriendRequest():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
}

public class STCaccount : STCObject
{

	public STCaccount():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                // Each credential is optional, and none is read unless code is OK, so a failed or
                // partial reply leaves these null.
                if (jo.ContainsKey("userid"))
                {
				   userid = jo["userid"] as string;
                }
                if (jo.ContainsKey("token"))
                {
				   token = jo["token"] as string;
                }
                if (jo.ContainsKey("username"))
                {
				   username = jo["username"] as string;
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	/// <summary>
	/// Assigned only by Parse; the properties below expose these read-only.
	/// </summary>
	string userid;
	
	public string Userid 
	{
		get 
		{
		return userid;
        }
	}
	
	string token;
	
	public string Token 
	{
		get 
		{
		return token;
        }
	}
	
	string username;
	
	public string Username 
	{
		get 
		{
		return username;
        }
	}
	
}

public class STCactivityStageEnd : STCObject
{

	public STCactivityStageEnd():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                if (jo.ContainsKey("rewardGold"))
                {
				rewardGold = Convert.ToInt32(jo["rewardGold"]);
                }
                if (jo.ContainsKey("rewardExp"))
                {
				rewardExp = Convert.ToInt32(jo["rewardExp"]);
                }
                if (jo.ContainsKey("items"))
                {
					// As in wipeItem, every element must be a JsonObject. A non-object element
					// stops parsing, so "times" stays 0 even if present.
					var jaTmp = jo["items"] as List<Object>;
				foreach(JsonObject jotmp in jaTmp)
				{
					items.Add(itemInfo.Parse(jotmp));
				
				}
                }
                if (jo.ContainsKey("times"))
                {
				times = Convert.ToInt32(jo["times"]);
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	int rewardGold;
	
	public int RewardGold 
	{
		get
		{
		return rewardGold;
}
	}
	
	int rewardExp;
	
	public int RewardExp 
	{
		get
		{
		return rewardExp;
}
	}
	
	/// <summary>
	/// Created once per instance and only appended to, so parsing the same object twice accumulates
	/// items from both calls.
	/// </summary>
	List<itemInfo> items = new List<itemInfo>();
	
	/// <summary>
	/// Returns the internal list itself, so a caller's changes show up in this response.
	/// </summary>
	public List<itemInfo> Items 
	{
		get 
		{
		return items;
	}
	}
	
	int times;
	
	public int Times 
	{
		get
		{
		return times;
}
	}
	
}

public class STCactivityStageStart : STCObject
{

	public STCactivityStageStart():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                // Each entry goes through formInfo.Parse, keeping server order.
                if (jo.ContainsKey("forms"))
                {
					var jaTmp = jo["forms"] as List<Object>;
				foreach(JsonObject jotmp in jaTmp)
				{
					forms.Add(formInfo.Parse(jotmp));
				
				}
                }
                // reinforceCard stays null unless code is OK and the key exists.
                if (jo.ContainsKey("reinforceCard"))
                {
				var jaTmp2 = jo["reinforceCard"] as JsonObject;
				reinforceCard = playerCard.Parse(jaTmp2);
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	List<formInfo> forms = new List<formInfo>();
	
	public List<formInfo> Forms 
	{
		get 
		{
		return forms;
	}
	}
	
	playerCard reinforceCard;
	
	public playerCard ReinforceCard 
	{
		get
		{
		return reinforceCard;
}
	}
	
}

public class STCaddFriend : STCObject
{

	public STCaddFriend():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                {
						// Unlike the guarded keys elsewhere, "friend" is read without ContainsKey.
						// If it is absent on an OK reply, the KeyNotFoundException is logged and
						// Parse still returns OK with an empty Friend list.
						var jaTmp = jo["friend"] as List<Object>;
					foreach(JsonObject jotmp in jaTmp)
					{
						friend.Add(playerFriend.Parse(jotmp));
					
					}
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	/// <summary>
	/// Appended to by Parse and never cleared, so reusing an instance keeps earlier friends.
	/// </summary>
	List<playerFriend> friend = new List<playerFriend>();
	
	public List<playerFriend> Friend 
	{
		get 
		{
		return friend;
	}
	}
	
}

/// <summary>
/// Status-only response, like STCacceptAllEnergy.
/// </summary>
public class STCapply4Friend : STCObject
{

	public STCapply4Friend():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
}

public class STCapplyFriend : STCObject
{

	public STCapplyFriend():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                {
						// Same unguarded read as STCaddFriend: a missing "friend" key still
						// returns OK with an empty list.
						var jaTmp = jo["friend"] as List<Object>;
					foreach(JsonObject jotmp in jaTmp)
					{
						friend.Add(playerFriend.Parse(jotmp));
					
					}
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	List<playerFriend> friend = new List<playerFriend>();
	
	public List<playerFriend> Friend 
	{
		get 
		{
		return friend;
	}
	}
	
}

public class STCapplyNewOrderForSelf : STCObject
{

	public STCapplyNewOrderForSelf():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                if (jo.ContainsKey("orderID"))
                {
				   // orderID stays null when the key is absent or its value is not a string.
				   orderID = jo["orderID"] as string;
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	string orderID;
	
	public string OrderID 
	{
		get 
		{
		return orderID;
        }
	}
	
}

public class STCarenaEnd : STCObject
{

	public STCarenaEnd():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                // All four values are optional and default to 0, so an absent newRank cannot be
                // told apart from a rank of 0.
                if (jo.ContainsKey("newRank"))
                {
				newRank = Convert.ToInt32(jo["newRank"]);
                }
                if (jo.ContainsKey("newMr"))
                {
				newMr = Convert.ToInt32(jo["newMr"]);
                }
                if (jo.ContainsKey("awardNum"))
                {
				awardNum = Convert.ToInt32(jo["awardNum"]);
                }
                if (jo.ContainsKey("mrc"))
                {
				mrc = Convert.ToInt32(jo["mrc"]);
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	int newRank;
	
	public int NewRank 
	{
		get
		{
		return newRank;
}
	}
	
	int newMr;
	
	public int NewMr 
	{
		get
		{
		return newMr;
}
	}
	
	int awardNum;
	
	public int AwardNum 
	{
		get
		{
		return awardNum;
}
	}
	
	int mrc;
	
	public int Mrc 
	{
		get
		{
		return mrc;
}
	}
	
}

/// <summary>
/// Status-only; the empty OK branch reads no payload.
/// </summary>
public class STCarenaStart : STCObject
{

	public STCarenaStart():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
}

public class STCarrangeForm : STCObject
{

	public STCarrangeForm():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
}

public class STCarrangeGloryForm : STCObject
{

	public STCarrangeGloryForm():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
}

public class STCbindAccount : STCObject
{

	public STCbindAccount():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
}

public class STCbuyArenaTimes : STCObject
{

	public STCbuyArenaTimes():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                // Each counter is optional and stays 0 when its key is missing.
                if (jo.ContainsKey("addTimes"))
                {
				addTimes = Convert.ToInt32(jo["addTimes"]);
                }
                if (jo.ContainsKey("usedTimes"))
                {
				usedTimes = Convert.ToInt32(jo["usedTimes"]);
                }
                if (jo.ContainsKey("totalTimes"))
                {
				totalTimes = Convert.ToInt32(jo["totalTimes"]);
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	int addTimes;
	
	public int AddTimes 
	{
		get
		{
		return addTimes;
}
	}
	
	int usedTimes;
	
	public int UsedTimes 
	{
		get
		{
		return usedTimes;
}
	}
	
	int totalTimes;
	
	public int TotalTimes 
	{
		get
		{
		return totalTimes;
}
	}
	
}

public class STCbuyEnergy : STCObject
{

	public STCbuyEnergy():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                // A malformed shop value still yields a non-null Shop. The as cast hands null to
                // shopStatus.Parse, whose own catch returns an all-zero instance. Shop is null
                // only when code is not OK or the key is absent.
                if (jo.ContainsKey("shop"))
                {
				var jaTmp = jo["shop"] as JsonObject;
				shop = shopStatus.Parse(jaTmp);
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	shopStatus shop;
	
	public shopStatus Shop 
	{
		get
		{
		return shop;
}
	}
	
}

public class STCbuyGold : STCObject
{

	public STCbuyGold():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                // Handled exactly like STCbuyEnergy, including the all-zero Shop for a non-object
                // value.
                if (jo.ContainsKey("shop"))
                {
				var jaTmp = jo["shop"] as JsonObject;
				shop = shopStatus.Parse(jaTmp);
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	shopStatus shop;
	
	public shopStatus Shop 
	{
		get
		{
		return shop;
}
	}
	
}

public class STCbuyItem : STCObject
{

	public STCbuyItem():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                // All three values are optional; leftBuy mirrors the shopList field of the same
                // name.
                if (jo.ContainsKey("item_id"))
                {
				item_id = Convert.ToInt32(jo["item_id"]);
                }
                if (jo.ContainsKey("item_num"))
                {
				item_num = Convert.ToInt32(jo["item_num"]);
                }
                if (jo.ContainsKey("leftBuy"))
                {
				leftBuy = Convert.ToInt32(jo["leftBuy"]);
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	int item_id;
	
	public int Item_id 
	{
		get
		{
		return item_id;
}
	}
	
	int item_num;
	
	public int Item_num 
	{
		get
		{
		return item_num;
}
	}
	
	int leftBuy;
	
	public int LeftBuy 
	{
		get
		{
		return leftBuy;
}
	}
	
}

public class STCbuyPvpTimes : STCObject
{

	public STCbuyPvpTimes():base()
	{}
	public override ErrorCode Parse (JsonObject jo)
	{
		try{
		code = (ErrorCode)Convert.ToInt32(jo["code"]);
			if (code == ErrorCode.OK)
			{
                if (jo.ContainsKey("pvpCount"))
                {
				// The nested object is delegated to playerPvpCount.Parse; PvpCount stays null when
				// the key is absent or code is not OK.
				var jaTmp = jo["pvpCount"] as JsonObject;
				pvpCount = playerPvpCount.Parse(jaTmp);
                }
            }
		}catch(KeyNotFoundException ex){
			Logger.LogError("STC Parse KeyNotFoundException  "+ ex.ToString());
		}catch(Exception e){
			Logger.LogError("STC Parse exception  "+ e.ToString());
		}
		return code;
	}
	
	playerPvpCount pvpCount;
	
	public playerPvpCount PvpCount 
	{
		get
		{
		return pvpCount;
}
	}
	
}


}
