/*
 * Holds only a per-object feature name string, with no behaviour of its own.
 */
using UnityEngine;
using Welvavex.Base.Util ;
using Welvavex.Logic;

public class NewFeatureMono : MonoBehaviour
{
	public string feature_name = string.Empty;
}
