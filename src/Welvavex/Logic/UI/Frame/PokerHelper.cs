/*
 * Help frame for suit patterns. It only sets the prefab path for CommonFrame to load, and its
 * activate and deactivate overrides pass straight to the base class.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.UData;
using UnityEngine;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
    public class PokerHelper : CommonFrame
    {
        public PokerHelper(int id)
            :base(id)
        {
            prefabPath = "UI/Prefab/Layer_Background/SuitPatternsHelp.prefab";
        }
        public override void OnActive()
        {
            base.OnActive();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }
    }
}
