/*
 * Parses the large reply that loads a player's state, covering meta data, stages, formations,
 * cards, mail, army, runes, missions, arena data, rewards, activity, features, purchase, glory,
 * config and time-limited event info. Parse reads the result code first and, only on OK, checks
 * each key with ContainsKey, so an absent section leaves its field null or its list empty. Single
 * objects go through their type's Parse; arrays are looped and each element is parsed and
 * appended. The getters hand back the stored objects and lists themselves, not copies.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCentry:STCObject
	{
		
		private playerMeta meta;
		/// <summary>
		/// Every list field starts empty at construction and is only appended to, so calling Parse
		/// twice on one instance doubles the entries.
		/// </summary>
		private List<playerPveStage> pve_stage = new List<playerPveStage> ();
		private List<playerPvpStage> pvp_stage = new List<playerPvpStage> ();
		private List<playerForm> form = new List<playerForm> ();
		private List<playerCard> card = new List<playerCard> ();
		private playerBuilding building;
		private List<playerMail> mail = new List<playerMail> ();
		private List<playerArmyCard> army = new List<playerArmyCard> ();
		private List<pvpHistory> pvp_history = new List<pvpHistory> ();
		private List<playerRune> rune = new List<playerRune> ();
		private playerPackage player_pkg;
		private playerSign sign;//玩家签到
		private shopStatus shop;//玩家商店购买状态
		/// <summary>
		/// mission, daily and act_quest share the playerMission type and parser; only the JSON key
		/// tells them apart.
		/// </summary>
		private List<playerMission> mission=new List<playerMission>();//每日任务
		private List<playerMission> daily=new List<playerMission>();//每日活跃度任务
		/// <summary>
		/// Kept as the raw string from the reply; no time conversion happens here.
		/// </summary>
		private string serverTime;//该协议返回的服务器时间
		private playerPvpCount pvpCount;//每日竞技场计数
		private arenaRank arenaInfo;//竞技场信息
		private List<mapReward> mapRewards=new List<mapReward>();//地图宝箱奖励
		private towerFormInfo towerForm;//塔的阵型
		private activityStage activity_stage;
		/// <summary>
		/// Plain integer ids, converted one by one with Convert.ToInt32.
		/// </summary>
		private List<int> features = new List<int>();
		/// <summary>
		/// Raw integer from the reply, 0 when the key is missing.
		/// </summary>
		private int isActivityCodeClosed;
		private purchaseInfo purchase;
		private playerGlory glory;//玩家荣誉
		private gameConfig gameConfig;
		private List<playerMission> act_quest=new List<playerMission>();
		private entryInfo entryInfo;//限时活动
		
		
		public STCentry ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				// If the code key is missing or not convertible, the exception is logged and code
				// is returned without being set here.
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
					// Sections are parsed in this fixed order inside one try block. A failure in
					// any section leaves all later ones unset while earlier ones stay filled, and
					// Parse still returns OK.
					if (jo.ContainsKey ("meta")) {
						JsonObject m = jo ["meta"] as JsonObject;
						this.meta = playerMeta.Parse (m);
					}
					if (jo.ContainsKey ("pve_stage")) {
						// A value under the key that is not an array makes ls null, and the
						// foreach then throws. The general handler logs it, and the remaining
						// sections are skipped.
						List<object> ls = jo ["pve_stage"] as List<object>;
						foreach (JsonObject j in ls) {
							pve_stage.Add (playerPveStage.Parse (j));				
						}
					}
					if (jo.ContainsKey ("pvp_stage")) {
						List<object> ls = jo ["pvp_stage"] as List<object>;
						foreach (JsonObject j in ls) {
							pvp_stage.Add (playerPvpStage.Parse (j));
						}
					}
					if (jo.ContainsKey ("form")) {
						List<object> ls = jo ["form"] as List<object>;
						foreach (JsonObject j in ls) {
							form.Add (playerForm.Parse (j));
						}
					}
					if (jo.ContainsKey ("card")) {
						List<object> ls = jo ["card"] as List<object>;
						foreach (JsonObject j in ls) {
							card.Add (playerCard.Parse (j));
						}
					}
					if (jo.ContainsKey ("building")) {
						JsonObject b = jo ["building"] as JsonObject;
						this.building = playerBuilding.Parse (b);
					}
					if (jo.ContainsKey ("mail")) {
						List<object> ls = jo ["mail"] as List<object>;
						foreach (JsonObject j in ls) {
							mail.Add (playerMail.Parse (j));
						}
					}
					if (jo.ContainsKey ("army")) {
						List<object> ls = jo ["army"] as List<object>;
						foreach (JsonObject j in ls) {
							army.Add (playerArmyCard.Parse (j));
						}
					}
					if (jo.ContainsKey ("pvp_history")) {
						List<object> ls = jo ["pvp_history"] as List<object>;
						foreach (JsonObject j in ls) {
							pvp_history.Add (pvpHistory.Parse (j));
						}
					}
					if (jo.ContainsKey ("rune")) {
						List<object> ls = jo ["rune"] as List<object>;
						foreach (JsonObject j in ls) {
							rune.Add (playerRune.Parse (j));
						}
					}
					if (jo.ContainsKey ("player_pkg")) {
						JsonObject je = jo ["player_pkg"] as JsonObject;
						this.player_pkg = playerPackage.Parse (je);
					}
					if (jo.ContainsKey("sign")) {
						JsonObject je = jo["sign"] as JsonObject;
						this.sign = playerSign.Parse(je);
					}
					if (jo.ContainsKey("shop")) {
						JsonObject je = jo["shop"] as JsonObject;
						this.shop = shopStatus.Parse(je);
					}
					if (jo.ContainsKey("mission")) {
						List<object> ls = jo["mission"] as List<object>;
						foreach (JsonObject j in ls) {
							mission.Add(playerMission.Parse(j));				
						}
					}
					if (jo.ContainsKey("daily")) {
						List<object> ls = jo["daily"] as List<object>;
						foreach (JsonObject j in ls) {
							daily.Add(playerMission.Parse(j));				
						}
					}
					if (jo.ContainsKey("serverTime")) {
							// The as cast yields null if the server sends the time as a number
							// rather than a string.
							this.serverTime = jo["serverTime"] as string;
					}
					if (jo.ContainsKey("pvpCount")) {
						JsonObject pC = jo["pvpCount"] as JsonObject;
						this.pvpCount = playerPvpCount.Parse(pC);
					}
					if (jo.ContainsKey("arenaInfo")) {
						JsonObject aI = jo["arenaInfo"] as JsonObject;
						this.arenaInfo = arenaRank.Parse(aI);
					}
					if (jo.ContainsKey("mapRewards")) {
						List<object> ls = jo["mapRewards"] as List<object>;
						foreach (JsonObject j in ls) {
							mapRewards.Add(mapReward.Parse(j));				
						}
					}
					if (jo.ContainsKey("towerForm")) {
						JsonObject je = jo["towerForm"] as JsonObject;
						this.towerForm = towerFormInfo.Parse(je);
					}
					
					if (jo.ContainsKey("activity_stage")) {
						JsonObject je = jo["activity_stage"] as JsonObject;
						this.activity_stage = activityStage.Parse(je);
					}
					if (jo.ContainsKey("features")) {
						List<object> ls = jo ["features"] as List<object>;
						// Elements are taken as plain objects, not JsonObject, because the array
						// holds numbers. Convert.ToInt32 accepts a JSON long or double, so 3.0
						// becomes 3; a non-numeric string throws and ends parsing.
						foreach (object j in ls) {
							features.Add(Convert.ToInt32(j));
						}
					}
					if (jo.ContainsKey("isActivityCodeClosed")) {
						this.isActivityCodeClosed = Convert.ToInt32(jo["isActivityCodeClosed"]);
					}
					if (jo.ContainsKey("purchase")) {
						JsonObject je = jo["purchase"] as JsonObject;
						this.purchase = purchaseInfo.Parse(je);
					}
					if (jo.ContainsKey("glory")) {
						JsonObject je = jo["glory"] as JsonObject;
						this.glory = playerGlory.Parse(je);
					}
					if (jo.ContainsKey("gameConfig")) {
						JsonObject je = jo["gameConfig"] as JsonObject;
						this.gameConfig = gameConfig.Parse(je);
					}
					if (jo.ContainsKey("act_quest")) {
						List<object> ls = jo["act_quest"] as List<object>;
						foreach (JsonObject j in ls) {
							act_quest.Add(playerMission.Parse(j));				
						}
					}
					if (jo.ContainsKey("entryInfo")) {
						JsonObject je = jo["entryInfo"] as JsonObject;
						this.entryInfo = entryInfo.Parse(je);
					}

				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
		
		public playerMeta Meta {
			get { return this.meta; }
		}
		
		/// <summary>
		/// Returns the live list; a caller that edits it changes what later readers of this object
		/// see.
		/// </summary>
		public List<playerPveStage> Pve_stage {
			get { return this.pve_stage; }
		}
		
		public List<playerPvpStage> Pvp_stage {
			get { return this.pvp_stage; }
		}
		
		public List<playerForm> Form {
			get { return this.form; }
		}
		
		public List<playerCard> Card {
			get { return this.card; }
		}
		
		public playerBuilding Building {
			get { return this.building; }
		}
		
		public List<playerMail> Mail {
			get { return this.mail; }
		}
		
		public List<playerArmyCard> Army {
			get { return this.army; }
		}
		
		public List<pvpHistory> Pvp_history {
			get { return this.pvp_history; }
		}
		
		public List<playerRune> Rune {
			get { return this.rune; }
		}
		
		public playerPackage Player_pkg {
			get { return this.player_pkg; }
		}
		
		public playerSign Sign {
			get { return this.sign; }
		}
		
		public shopStatus Shop {
			get { return this.shop; }
		}
		
		public List<playerMission> Mission {
			get { return this.mission; }
		}
		
		public List<playerMission> Daily {
			get { return this.daily; }
		}
		
		public string ServerTime {
			get { return this.serverTime; }
		}
		
		public playerPvpCount PvpCount {
			get { return this.pvpCount; }
		}
		
		public arenaRank ArenaInfo {
			get { return this.arenaInfo; }
		}
		
		public List<mapReward> MapRewards {
			get { return this.mapRewards; }
		}
		
		public towerFormInfo TowerForm {
			get { return this.towerForm; }
		}
		
		public activityStage Activity_stage {
			get { return this.activity_stage; }
		}
		
		public List<int> Features {
			get { return this.features; }
		}
		
		public int IsActivityCodeClosed {
			get { return this.isActivityCodeClosed; }
		}
		
		public purchaseInfo Purchase {
			get { return this.purchase; }
		}
		
		public playerGlory Glory {
			get { return this.glory; }
		}
		
		public gameConfig GameConfig {
			get { return this.gameConfig; }
		}
		
		public List<playerMission> Act_quest{
			get { return this.act_quest; }
		}
		
		public entryInfo EntryInfo {
			get { return this.entryInfo; }
		}
	}
}
