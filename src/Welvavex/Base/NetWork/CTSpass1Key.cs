/*
 * Stage sweep request: stage id, number of repeats and stamina cost are set by the caller and sent
 * as three integers.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSpass1Key:CTSObject
	{
		private int stageID;  //关卡Id
		private int times;  //扫荡次数
		private int cost;  //消耗体力
		public CTSpass1Key():base("backend.mapHandler.pass1Key"){
			
			
		}
		
		/// <summary>
		/// Cost is whatever value the caller stores; nothing here derives it from Times or the
		/// stage.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("stageID", stageID);
			data.Add("times", times);
			data.Add("cost", cost);
			return data;
		}
		
		public int StageID {
			get { return stageID; }
			set { stageID = value; }
		}
		
		public int Times {
			get { return times; }
			set { times = value; }
		}
		
		public int Cost {
			get { return cost; }
			set { cost = value; }
		}
	}
}
