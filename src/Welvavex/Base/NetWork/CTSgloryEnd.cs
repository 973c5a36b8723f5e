/*
 * Reports the end of a glory stage: stage id, win or loss result, energy spent, per-card and
 * per-enemy update lists, and tower progress. SerializeObject writes the scalars first, then turns
 * each list entry into a JSON object through toJsonObject and stores each list as an array, and
 * last nests the tower object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgloryEnd:CTSObject
	{
		private int gloryStageID;  //关卡Id
		private int result;  //结果,0失败 1胜利
		private System.Collections.Generic.List<gloryFormUpdate> cards=new System.Collections.Generic.List<gloryFormUpdate> ();  //卡牌的更新数据
		private System.Collections.Generic.List<gloryFormUpdate> npcs=new System.Collections.Generic.List<gloryFormUpdate> ();  //敌人更新的数据
		private int energy;  //消耗的能量值
		private gloryTower towerInfo=new gloryTower ();  //英雄试炼进度
		public CTSgloryEnd():base("backend.gloryHandler.gloryEnd"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("gloryStageID", gloryStageID);
			data.Add("result", result);
			data.Add("energy", energy);
			// A null list is skipped and its key left out, while an empty list still gives an
			// empty array; both lists start non-null, so a key is only dropped after Cards or Npcs
			// is set to null.
			if(cards != null){
				System.Collections.Generic.List<object> arr = new System.Collections.Generic.List<object>();
				foreach(gloryFormUpdate card in cards)
				{
					arr.Add(card.toJsonObject());
				}
				data.Add("cards", arr);
			}
			if(npcs != null){
				System.Collections.Generic.List<object> arr = new System.Collections.Generic.List<object>();
				foreach(gloryFormUpdate npc in npcs)
				{
					arr.Add(npc.toJsonObject());
				}
				data.Add("npcs", arr);
			}
			// Unlike the lists, towerInfo is nested without a null test; the field starts as a new
			// gloryTower instance.
			data.Add("towerInfo", towerInfo.toJsonObject());
			return data;
		}
		
		public int GloryStageID {
			get { return gloryStageID; }
			set { gloryStageID = value; }
		}
		
		public int Result {
			get { return result; }
			set { result = value; }
		}
		
		public System.Collections.Generic.List<gloryFormUpdate> Cards {
			get { return cards; }
			set { cards = value; }
		}
		
		public System.Collections.Generic.List<gloryFormUpdate> Npcs {
			get { return npcs; }
			set { npcs = value; }
		}
		
		public int Energy {
			get { return energy; }
			set { energy = value; }
		}

		public gloryTower TowerInfo {
			get { return towerInfo; }
			set { towerInfo = value; }
		}
	}
}
