using System;
using SimpleJson;

namespace Welvavex.Base.NetWork {
	// Network route names
	public delegate void SocketClientCB(System.Object obj);
	
	/// <summary>
	/// Route names the server pushes to the client; the strings must match the server exactly, and
	/// each is passed to RegisterBroadcastEvent.
	/// </summary>
	public static class RouteListener
	{
		// request friends
		public const string TOC_addFriend = "addFriend";
		public const string TOC_applyFriend = "applyFriend";
		
		// request remove friend
		public const string TOC_updateRemoveFriend = "updateRemoveFriend";
		
		// request update cards
		public const string TOC_updateCard = "updateCard";
		
		// request update shop
		public const string TOC_updateShop = "updateShop";
		
		// request update eqpt-chip
		public const string TOC_updateEqptChip = "updateEqptChip";
		
		// request update Arena
		// 当玩家达到了最低可加入军衔的等级时推送此协议（空）
		public const string TOC_joinArena = "joinArena";
		
		// request update meata
		public const string TOC_updateMeta = "updateMeta";
		
		// request update rune
		public const string TOC_updateRune = "updateRune";
		// request update army
		public const string TOC_updateArmy = "updateArmy";

		// request update treasure
		public const string TOC_updateTreasure = "updateTreasure";
		
		// request update treasure fragment
		public const string TOC_updateTreasureChip = "updateTreasureChip";
		// request update building
		public const string TOC_updateBuilding = "updateBuilding";
		// request update equipment
		public const string TOC_updateEquipment = "updateEquipment";
		
		// request update mission
		public const string TOC_updateMission = "updateMission";
		
		// request update daily
		public const string TOC_updateDaily = "updateDaily";
		
		// request pushNewMail
		public const string TOC_pushNewMail = "pushNewMail";
		public const string TOC_newPvpHistory = "newPvpHistory";
		
		// request updatePvpStage
		public const string TOC_updatePvpStage = "updatePvpStage";
		
		// request updateEnergyGoldShop
		public const string TOC_updateEnergyGoldShop = "updateEnergyGoldShop";
		
		// request updatePvpCount
		public const string TOC_updatePvpCount = "updatePvpCount";
		
		// request update time change
		public const string TOC_dateChangeUpdate = "dateChangeUpdate";
		
		// request pushNotify
		public const string TOC_pushNotify = "pushNotify";
		public const string TOC_pushLiveMessage = "pushLiveMessage";
        /// <summary>
        /// Differs in case from the other constants, but the route string itself is what matters.
        /// </summary>
        public const string Toc_updateProp = "updateProp";

		//purchase
		public const string TOC_updatePurchase = "updatePurchase";

		public const string TOC_updatePlayerGlory = "updatePlayerGlory";
	}
	
	/// <summary>
	/// Routes the client sends as notifications with no reply, in the server handler path form.
	/// </summary>
	public static class RouteNotify
	{
		// notify read mail, to server mark mail as read
		public const string TOS_readMail = "connector.mailHandler.readMail";
		
		// notify read pvp history, to server mark mail as read
		public const string TOS_readPvpHistory = "connector.mailHandler.readPvpHistory";
	}
}
