/*
 * Builds the request body that submits an activation code string on the activationHandler route.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  使用激活码
    /// Entity CTSuseActivationCode
    /// </summary>
    public class CTSuseActivationCode : CTSObject
    {
        /// <summary>
        /// 用户输入的激活码
        /// </summary>
        private string activationCode;


        public CTSuseActivationCode() : base("backend.activationHandler.useActivationCode")
        {
        }

        /// <summary>
        /// The code is sent exactly as stored, with no trimming or case change here. An unset code
        /// goes out as null.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("activationCode", activationCode);
            
            return jo;
        }

        public string ActivationCode
        {
            get { return activationCode; }
            set { activationCode = value; }
        }
    } // end CTSuseActivationCode

}
