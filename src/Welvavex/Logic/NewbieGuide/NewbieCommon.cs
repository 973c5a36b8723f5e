/*
 * Holds one process-wide table from guide collider ID to BoxCollider, filled and emptied by
 * NewbieGuideMonoHandler.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;


namespace Welvavex.Logic.NewbieGuide
{
    
    public class NewbieCommon
    {
        public NewbieCommon()
        {   
        }

        /// <summary>
        /// Static and never reset here, so entries outlive scene changes until their owner removes
        /// them.
        /// </summary>
        public static Dictionary<ENewbieColliderID, BoxCollider> boxColliderDic = new Dictionary<ENewbieColliderID, BoxCollider>();
        
    }

}
