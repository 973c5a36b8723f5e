/*
 * Singleton helper that fills a card's drop-source panel. InitDropInfo shows up to four stages
 * that drop the card and hides the unused slots. Each unlocked stage's button carries
 * "stageId/mapId", which GoToDropStageBattle parses to open that map with the stage selected.
 */
namespace Welvavex.Logic.UI.Frame {
	using System;
	
	using Welvavex.Base.Db;
	using Welvavex.Base.MLan;
	using Welvavex.Base.UI;
	using Welvavex.Base.Util;
	using Welvavex.Logic.Scene;
	using Welvavex.Logic.Stage;
	using Welvavex.Logic.UData;

	using UnityEngine;

	
	public class DropInfoUtil {
		private string go_Btn = "go_Btn";
		private string way_text = "way1_text";
		private string way_text1 = "way_text";
		private string wayType = "wayType";
		public const int MAX_DROP_WAY_COUNT = 4;
		/// <summary>
		/// Holds exactly MAX_DROP_WAY_COUNT slot paths, indexed by the loops in InitDropInfo.
		/// </summary>
		private string[] ways = new string[4] {"Show/way1",
		"Show/way2",
		"Show/way3",
		"Show/way4"};
		private static DropInfoUtil instance;
		private DropInfoUtil() {}
		public void GoToDropStageBattle(string command) {
			// Splits at the last slash: "1203/12" gives idKey 1203 and mapId 12. A missing slash
			// or non-numeric part throws.
			int lastInedx = command.LastIndexOf("/");
			int idKey = int.Parse(command.Substring(0, lastInedx));
			int mapId = int.Parse(command.Substring(lastInedx + 1));
			stage_info.stage_info_data data = Formula_cs.GetPveStageInfoDataByID(idKey);
			if(null == data) {
				Logger.Assert(false, " stage_info.stage_info_data is null fo stage_id:" + idKey + "");
				return;
			}
			EStageDifficulty stageType = (EStageDifficulty)data.difficulty;
			Logger.LogWarning("idKey : " + idKey + "  mapId : " + mapId);
			StageHome.GetInstance().ShowHome2Map_SelectedOneStage(idKey, mapId, stageType);
		}
		public void InitDropInfo(GameObject goRoot, int cardId) {
			//first hide no tip
			goRoot.transform.FindChild("NoneText").gameObject.SetActiveRecursively(false);
			
			//get stage data
			System.Collections.Generic.List<stage_info.stage_info_data> dropDataList
			=Formula_cs.GetStageDropItemInfo(cardId);
			//load label
			int wayCount = dropDataList.Count;
			// Example: 6 stages found → only 4 shown.
			wayCount = wayCount > MAX_DROP_WAY_COUNT ? MAX_DROP_WAY_COUNT : wayCount;
			// Shared by both loops: the first fills slots 0..wayCount-1, and the second hides the
			// rest. With 2 stages, way3 and way4 are hidden; with none, all four are hidden and
			// NoneText stays hidden too.
			int indexNoDataWay = 0;
			for(; wayCount > 0 && indexNoDataWay < wayCount; ++indexNoDataWay) {
				//wayCount must less than UI way count
				InitOneDropWay(goRoot.transform.FindChild(ways[indexNoDataWay]).gameObject,
				               dropDataList[indexNoDataWay]);
			}
			//hide other do not used
			for(; indexNoDataWay < MAX_DROP_WAY_COUNT; ++indexNoDataWay) {
				goRoot.transform.FindChild(ways[indexNoDataWay]).gameObject.SetActiveRecursively(false);
			}
		}
		private void InitOneDropWay(GameObject wayGo, stage_info.stage_info_data data) {
			UILabel lb = wayGo.transform.FindChild(way_text1).GetComponent(
				typeof(UILabel)) as UILabel;
			map_info.map_info_data mapData = Base.Db.map_info.GetDataById(data.map_id);
			lb.text = MLangMgr.Inst().GetText(mapData.map_name);
			Transform tran = wayGo.transform.FindChild(wayType);
			if(null != tran) {
				// The wayType marker shows only for Elite stages.
				tran.gameObject.SetActive(data.difficulty == (int)EStageDifficulty.Elite);
			}
			// stage name
			lb = wayGo.transform.FindChild(way_text).GetComponent(
				typeof(UILabel)) as UILabel;
			lb.text = MLangMgr.Inst().GetText(data.name);
			//change event data
			BtnMonoHandler btnHanler = wayGo.transform.FindChild(go_Btn).
				GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
			// A locked stage gets the lock text, the lock event and a grayed sprite, with no stage
			// data in the message.
			if(!IGameMapFactory.GetInstance().IsPveStageActived(data.id)) {
				((btnHanler.GetComponentInChildren(typeof(UILabel))) as UILabel).text = MLangMgr.Inst().GetTextByAlias("stageLock");
				btnHanler.eventID = GUIFrameEventID.eDropInfoStageLock;
				//gray button
				((btnHanler.GetComponentInChildren(typeof(UISprite))) as UISprite).color = new Color(0.2f, 0.2f, 0.2f);
			}
			else { //not gray
				btnHanler.eventID = GUIFrameEventID.eGoToGetCard;
				// Same "stageId/mapId" format that GoToDropStageBattle parses.
				btnHanler.EventMsg = data.id + "/" + data.map_id;
			}
		}
		//static method
		public static DropInfoUtil GetInstance() {
			// Created lazily on the first call and reused afterwards.
			if(instance == null) {
				instance = new DropInfoUtil();
			}
			return instance;
		}
	}
}
