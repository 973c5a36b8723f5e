/*
 * Request to take a supply in a glory stage: the stage id and an enemy position index are set
 * through properties and serialized as two integer keys.
 */
using System;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgainSupply:CTSObject
	{
		private int gloryStageID;  //关卡Id
		private int index;  //敌人位置索引
		public CTSgainSupply():base("backend.gloryHandler.gainSupply"){
			
			
		}
		
		/// <summary>
		/// Both keys are added on every call, so an unset Index is sent as position 0 rather than
		/// left out.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("gloryStageID", gloryStageID);
			data.Add("index", index);
			return data;
		}
		
		public int GloryStageID {
			get { return gloryStageID; }
			set { gloryStageID = value; }
		}
		
		public int Index {
			get { return index; }
			set { index = value; }
		}
	}
}
