/*
 * Exposes setUILabelText, which finds a GameObject by an id issued by GUIFrameMgrFactory and
 * writes text into its UILabel, along with a debug function that logs a line.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;

using UnityEngine;
using UniLua;

namespace Welvavex.Logic.Lua
{
    public static class UILabelLibForLua
    {
        public const string LIB_NAME = "uilabelforlua.cs";

        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] define_arr = new NameFuncPair[]
			{
                new NameFuncPair("setUILabelText",SetUILabelText),
                new NameFuncPair("uiLabelLibDebug",UILabelLibDebug),
			};
            lua.L_NewLib(define_arr);
            return 1;
        }

        //setUILabelText(goId,"labelText")
        public static int SetUILabelText(ILuaState lua)
        {
            int goID = lua.L_CheckInteger(1);
            string labelText = lua.L_CheckString(2);

            UILabel uiLabel = null;

            GameObject go = null;

            go = GUIFrameMgrFactory.GetInstance().FindGameObject(goID);

            // A missing object, or an object without a UILabel, makes the call a silent no-op; the
            // label is looked for on the object itself and not on its children.
            if (go != null)
            {
                uiLabel = go.GetComponent<UILabel>();
            }

            if (uiLabel != null)
            {
                uiLabel.text = labelText;
            }

            return 0;

        }

        public static int UILabelLibDebug(ILuaState lua)
        {
            Debug.Log("UILabelLibDebug");
            return 0;
        }

    }
}
