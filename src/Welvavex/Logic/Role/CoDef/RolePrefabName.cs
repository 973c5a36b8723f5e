/*
 * Static strings for role prefab names, with the shared "CH_" prefix and "_2D" suffix held
 * separately.
 */
using LipCollections = System.Collections;

namespace Welvavex.Logic.Role.CoDef
{
    public static class RolePrefabName
    {
        /// <summary>
        /// All fields here are non-readonly statics, so any code can reassign them. This one starts
        /// empty.
        /// </summary>
        static public string tempPrefabName = string.Empty;

        static public string prefix = "CH_";
        static public string suffix = "_2D";

        static public string ch_c2 = "CH_C2_2D";
        static public string ch_s2 = "CH_S2_2D";
        static public string ch_s3 = "CH_S3_2D";
        static public string ch_c3 = "CH_C3_2D";
        static public string ch_d3 = "CH_D3_2D";
        /// <summary>
        /// This name and ch_c7 end in "_3D", so they can't be built from prefix plus suffix.
        /// </summary>
        static public string ch_d5 = "CH_D5_3D";
        static public string ch_h3 = "CH_H3_2D";
        static public string ch_s4 = "CH_S4_2D";
        static public string ch_d6 = "CH_D6_2D";
        static public string ch_s6 = "CH_S6_2D";
        static public string ch_c6 = "CH_C6_2D";
        static public string ch_c7 = "CH_S7_3D";
        static public string giant = "";
    }
}
