/*
 * Describes a sub-frame: its path under the frame root, its GameObject once found, and an active
 * flag that starts true.
 */
using UnityEngine;

namespace Welvavex.Base.UI
{
    public class SubFrameData
    {
        public string path;
        public GameObject go;
        public bool IsActive;

        public SubFrameData(string aPath, GameObject aGo = null)
        {
            path = aPath;
            go = aGo;
            IsActive = true;
        }
    }
}
