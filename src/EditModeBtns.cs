/*
 * Holds one static ILogic instance, taken from ILogicFactory.GetInstance and shared by every
 * instance, plus an OnClick handler.
 */
using UnityEngine;

using Welvavex.Base.MLan;

using Welvavex.Base.Util;
using Welvavex.Logic.Audio;

using Welvavex.Logic.Role;
using Welvavex.Logic.Skill;


using Welvavex.Logic;



#region Edit Mode Button Classes

public class EditModeBtns{

	static ILogic logic = ILogicFactory.GetInstance ();

	public void OnClick () {

	}
}
#endregion
