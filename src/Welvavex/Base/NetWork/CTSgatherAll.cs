/*
 * Collect-all request for the map handler: the client reports the gold and diamond amounts it
 * gathered, and SerializeObject copies both counts into the payload as plain integers.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgatherAll:CTSObject
	{
		private int goldQuantity;  //采集的金币数量
		private int diamondQuantity;  //采集的钻石数量
		public CTSgatherAll():base("backend.mapHandler.gatherAll"){
			
			
		}
		
		/// <summary>
		/// No bounds are applied here; whatever counts the caller assigns, including 0 or
		/// negatives, are sent unchanged.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("goldQuantity", goldQuantity);
			data.Add("diamondQuantity", diamondQuantity);
			return data;
		}
		
		public int GoldQuantity {
			get { return goldQuantity; }
			set { goldQuantity = value; }
		}
		
		public int DiamondQuantity {
			get { return diamondQuantity; }
			set { diamondQuantity = value; }
		}
	}
}
