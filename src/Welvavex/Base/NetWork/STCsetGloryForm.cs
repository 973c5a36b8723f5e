/*
 * Parses the setGloryForm reply. When the code is OK and "gloryForm" is present, each element
 * becomes a playerForm appended to the GloryForm list, in the order the server sent them.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to setGloryForm: the glory road forms.
    /// </summary>
    public class STCsetGloryForm : STCObject
    {
        /// <summary>
        /// Never null. It is empty when the code is not OK or the key is missing, and callers
        /// cannot tell either case from an empty form set.
        /// </summary>
        private List<playerForm> gloryForm = new List<playerForm>();

        public STCsetGloryForm()
        {
        }

        /// <summary>
        /// The fields are read only on an OK code, and each is optional.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("gloryForm"))
                    {
                        // If the value is not an array, the as-cast yields null and the foreach
                        // throws. The general catch logs it and the list stays empty.
                        List<object> ls = jo["gloryForm"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            gloryForm.Add(playerForm.Parse(j));
                        }
                    }
                }
            }
            catch (KeyNotFoundException e)
            {
                Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (System.Exception ex)
            {
                Logger.LogError("STC Parse exception  " + ex.ToString());
            }
            return this.code;
        }

        public List<playerForm> GloryForm
        {
            get { return this.gloryForm; }
        }
    }
}
