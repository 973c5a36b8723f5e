/*
 * Parses the setTowerForm reply. On an OK code the "towerForm" object, if present, is handed to
 * towerFormInfo.Parse and kept for the TowerForm property.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to setTowerForm: the tower's form.
    /// </summary>
    public class STCsetTowerForm : STCObject
    {
        /// <summary>
        /// Stays null when the code is not OK or the key is absent, so callers must check it before
        /// use.
        /// </summary>
        private towerFormInfo towerForm;

        public STCsetTowerForm()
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
                    if (jo.ContainsKey("towerForm"))
                    {
                        // A value that is not a JSON object reaches towerFormInfo.Parse as null
                        // through the as-cast.
                        this.towerForm = towerFormInfo.Parse(jo["towerForm"] as JsonObject);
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

        public towerFormInfo TowerForm
        {
            get { return this.towerForm; }
        }
    }
}
