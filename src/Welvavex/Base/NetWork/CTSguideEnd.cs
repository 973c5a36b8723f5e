/*
 * Marks a tutorial step as done by sending the completed step count as guideStep, the only key in
 * the payload.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSguideEnd:CTSObject
	{
		private int guideStep;  //防止重复提交, 当前完成的引导步骤数
		public CTSguideEnd():base("backend.homeHandler.guideEnd"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("guideStep", guideStep);
			return data;
		}
		
		public int GuideStep {
			get { return guideStep; }
			set { guideStep = value; }
		}
	}
}
