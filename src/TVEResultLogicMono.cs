/*
 * Declares a MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using SimpleJson;
using Welvavex.Base.Util;

public class TVEResultLogicMono : MonoBehaviour {
}
